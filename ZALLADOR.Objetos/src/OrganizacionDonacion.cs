namespace ZALLADOR.Objetos
{
	/// <summary>
	/// Donation organisation with bilingual texts, country and fixed amounts.
	/// </summary>
	public class OrganizacionDonacion : Base
	{

        /// <summary>
        /// Nombre de la organizacion
        /// </summary>
		public string Nombre { get; set; }

        /// <summary>
        /// Descripcion de la organizacion en el idioma Español
        /// </summary>
		public string Descripcion { get; set; }

        /// <summary>
        /// Descripcion de la organizacion en el idioma Ingles
        /// </summary>
		public string DescripcionIngles { get; set; }

		/// <summary>
		/// Message shown to donors in Spanish and in English.
		/// </summary>
		public string Mensaje { get; set; }

		public string MensajeIngles { get; set; }

        /// <summary>
        /// PaisID para mostrar la moneda que se usa en ese País
        /// </summary>
		public int PaisID { get; set; }

        /// <summary>
        /// Monto prestablecidos de la donacion
        /// </summary>
		public int[] Montos { get; set; }

		/// <summary>
		/// Title and text for each of three skin blocks.
		/// </summary>
		public string TituloDescriptionSkin1 { get; set; }

		public string TituloDescriptionSkin2 { get; set; }

		public string TituloDescriptionSkin3 { get; set; }

		public string DescripcionSkin1 { get; set; }

		public string DescripcionSkin2 { get; set; }

		public string DescripcionSkin3 { get; set; }

		/// <summary>
		/// Descripcion del Pdf1
		/// </summary>
		public string descripcionPDF1 { get; set; }

		/// <summary>
		/// Descripcion del Pdf2
		/// </summary>       

		public string descripcionPDF2 { get; set; }

		/// <summary>
		/// Descripcion del Pdf3
		/// </summary>

		public string descripcionPDF3 { get; set; }


		/// <summary>
		/// Descripcion del Pdf1
		/// </summary>
		public string descripcionPDF1_en { get; set; }

		/// <summary>
		/// Descripcion del Pdf2
		/// </summary>       
		public string descripcionPDF2_en { get; set; }

		/// <summary>
		/// Descripcion del Pdf3
		/// </summary>
		public string descripcionPDF3_en { get; set; }
	}
	/// <summary>
	/// One page of donation organisations plus the total page count.
	/// </summary>
	public class OrganizacionDonacionPaginado
	{
		public OrganizacionDonacion[] OrganizacionDonacion { get; set; }
		public int CantidadPaginas { get; set; }
	}

	/// <summary>
	/// Links a donation organisation to a subdomain.
	/// </summary>
	public class SkinOrganizacionDonacion
	{
		public int iD { get; set; }

		public int OrganizacionID { get; set; }

		public int statuID { get; set; }

		public int subdominioID { get; set; }

		public Subdominio[] subdominiosObjeto { get; set; }
	}
}
