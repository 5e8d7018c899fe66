namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Clase para el manejo de los datos de Pdf por endpoint
    /// </summary>
    public class OrganizacionDonacionPdfValues

    {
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

        /// <summary>
        /// Label for the amount choices, Spanish and English.
        /// </summary>
        public string labelMontos { get; set; }

        public string labelMontos_en { get; set; }

        /// <summary>
        /// Null means the option was not sent.
        /// </summary>
        public bool? allowMultipleSelection { get; set; }

    }
}
