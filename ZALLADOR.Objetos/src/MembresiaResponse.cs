using System;


namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Objeto para el manejo de la informacion de la clase tb_membresia
    /// </summary>
	public class membresia
	{
		/// <summary>
		/// Membership with its dates, sales counts, commissions, price and features.
		/// </summary>
		public int ID { get; set; }
		public string  Descripcion { get; set; }
		public int EmpresaID { get; set; }
		public int ProductoraID { get; set; }
		public int TemporadaTeatroID { get; set; }
		public int statusid { get; set; }
		/// <summary>
		/// Box office and web sales each have their own start and end dates, read with TimeZoneID.
		/// </summary>
		public DateTime FechaInicioTaquilla { get; set; }
		public DateTime FechaInicioWeb { get; set; }
		public DateTime FechaFinTaquilla { get; set; }
		public DateTime FechaFinWeb { get; set; }
		/// <summary>
		/// Vendidos counts memberships sold; CantidadVender is the amount offered for sale.
		/// </summary>
		public int Vendidos { get; set; }
		public int CantidadVender { get; set; }
		public string TimeZoneID { get; set; }
		public int comisionID { get; set; }
		public int ComisionWebID { get; set; }
		public string Membresia { get; set; }
		public int MembresiaAgrupacionID { get; set; }
		public decimal ComionsPortal { get; set; }
		public decimal Precio { get; set; }
		public caracteristicasMembresia[] caractristicas { get; set; }
		/// <summary>
		/// Groupings this membership belongs to.
		/// </summary>
		public MembersiaAgrupacion[] magrupacion { get; set; }

	}
    /// <summary>
    /// Objeto para el manejo de la informacion de la clase tb_caracteristicas
    /// </summary>
	public class caracteristicasMembresia
	{
		/// <summary>
		/// Feature of a membership, linked to a membership and to a grouping.
		/// </summary>
		public int ID { get; set; }
		public string descripcion { get; set; }
		public int membresiaID { get; set; }
		public int MembresiaAgrupacionID { get; set; }
	}
    /// <summary>
    /// Objeto para el manejo de la informacion de la clase tb_membersiaagrupacion
    /// </summary>
	public class MembersiaAgrupacion
	{
		/// <summary>
		/// Grouping of memberships with its features and its memberships.
		/// </summary>
		public int ID { get; set; }
		public string  descripcion { get; set; }
		public string name { get; set; }
		public caracteristicasMembresia[] caractristicas { get; set; }
		/// <summary>
		/// Groupings and memberships can hold each other, so a full graph can loop back.
		/// </summary>
		public membresia[] Membresias { get; set; }
		public int StatusID { get; set; }
	}
    /// <summary>
    /// Objeto para el manejo de la informacion de la clase tb_temporadaTeatro
    /// </summary>
	public class TemporadaTeatro
	{
		public int ID { get; set; }
		public string Descripcion { get; set; }
		public string Nombre { get; set; }
	}
    /// <summary>
    /// Objeto para el manejo de la informacion de la clase MembersiaMembresiaAgrupacion
    /// </summary>
	public class MembersiaMembresiaAgrupacion
	{
		/// <summary>
		/// Link between a membership and a grouping.
		/// </summary>
		public int MembresiaID { get; set; }
		public int Member_MembresiaAgrupacion { get; set; }
		public string name { get; set; }
	}
    /// <summary>
    /// Objeto para el manejo de la informacion de la clase tb_membresiaAdicional
    /// </summary>
	public class AdicionalMembresia
	{
		/// <summary>
		/// Extra item that can be added to a membership, with its amount.
		/// </summary>
		public int ID { get; set; }
		public string descripcion { get; set; }
		public string nombre { get; set; }
		public decimal monto { get; set; }
	}
    /// <summary>
    /// Objeto para el manejo de la informacion de la clase tb_facturaMembresia
    /// </summary>
	public class FacturaMembresia
	{
		/// <summary>
		/// Membership invoice with the tickets it covers.
		/// </summary>
		public int FacturaID { get; set; }
		public int statusID { get; set; }
		public int ID { get; set; }
		public DateTime Fecha { get; set; }
		/// <summary>
		/// ID of the added extra, if any.
		/// </summary>
		public int membresiaAdicionalID { get; set; }
		public decimal monto { get; set; }
		public Boleto[] boleto { get; set; }
	}
    /// <summary>
    /// Clase para manejar la paginacion en la clase de MembersiaAgrupacion
    /// </summary>
	public class ListaGrupoMembresia
	{
		/// <summary>
		/// One page of membership groupings plus the total page count.
		/// </summary>
		public MembersiaAgrupacion[] Agrupacion { get; set; }
		public int cantidadPaginas { get; set; }
	}
    /// <summary>
    /// Clase para manejar la paginacion en la clase de TemporadaTeatro
    /// </summary>
	public class ListaTemporadaTeatro
	{
		/// <summary>
		/// One page of theatre seasons plus the total page count.
		/// </summary>
		public TemporadaTeatro[] TemporadaTeatro { get; set; }
		public int cantidadPaginas { get; set; }
	}
    /// <summary>
    /// Clase para manejar la paginacion en la clase de AdicionalMembresia
    /// </summary>
	public class ListaAdicionalMembresia
	{
		/// <summary>
		/// One page of membership extras plus the total page count.
		/// </summary>
		public AdicionalMembresia[] AdicionalMembresia { get; set; }
		public int cantidadPaginas { get; set; }
	}
    /// <summary>
    /// Clase para manejar la paginacion en la clase de Membresia
    /// </summary>
	public class ListaMembresia
	{
		/// <summary>
		/// One page of memberships plus the total page count.
		/// </summary>
		public membresia[] Membresia { get; set; }
		public int cantidadPaginas { get; set; }
    }
    /// <summary>
    /// Clase para manejar los filtros de ListaMembresia();
    /// </summary>
    public class FiltrosMembresia
    {
        /// <summary>
        /// StatusID and CanalID start at 0.
        /// </summary>
        public FiltrosMembresia()
        {
            StatusID = 0;
            CanalID = 0;
        }
        public int ID { get; set; }
        public string NombreCliente { get; set; }
        public string EmailCliente { get; set; }
        public int MembresiaID { get; set; }
        public int StatusID { get; set; }
        public int CanalID { get; set; }
        /// <summary>
        /// Cantidad is the page size and Pagina the page wanted.
        /// </summary>
        public int Cantidad { get; set; }
        public int Pagina { get; set; }
    }
    /// <summary>
    /// Clase para manejar los FacturaMembresia
    /// </summary>
    public class FacturaMembresiaRetorno
    {
        /// <summary>
        /// Membership invoice row as listed for the user, with refund data.
        /// </summary>
        public int FacturaID { get; set; }
        public int FacturaMembresiaID { get; set; }
        public string NombreCliente { get; set; }
        public string EmailCliente { get; set; }
        public string Telefono { get; set; }
        public string NombreMembresia { get; set; }
        public DateTime FechaCompra { get; set; }
        public decimal MontoTotal { get; set; }
        public int MembresiaAdicionalID { get; set; }
        public int StatusID { get; set; }
        /// <summary>
        /// Any status other than Vendido shows as Devuelta, including unknown values.
        /// </summary>
        public string EstatusFactura { get
            {
                if (StatusID == (int)Enums.Status_Membersia.Vendido)
                    return "Vendido";
                else
                    return "Devuelta";
            }
        }
        public int CanalID { get; set; }
        public decimal MontoAdicional { get; set; }
        public int CantidadTickets { get; set; }
        public int MembresiaID { get; set; }
        /// <summary>
        /// Amount refunded and the reason for it.
        /// </summary>
        public decimal MontoDevolucion { get; set; }
        public string DescripcionDevolucion { get; set; }
    }
    /// <summary>
    /// One page of membership invoices plus the total page count.
    /// </summary>
    public class ListaFacturaMembresia
    {
        public FacturaMembresiaRetorno[] Facturas { get; set; }
        public int cantidadPaginas { get; set; }
    }
}
