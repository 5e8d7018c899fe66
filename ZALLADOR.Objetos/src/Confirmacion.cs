using System;
using System.Collections.Generic;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// The data behind a purchase confirmation and e-ticket e-mail, covering tickets, membership
    /// and display settings.
    /// </summary>
    public class Confirmacion
    {
        #region NombreOrganizacion

        private string _NombreOrganizacion;/// <summary>
        /// Nombre de Organizacion
        /// </summary>
        public string nombreOrganizacion
        {
            get { return _NombreOrganizacion; }
            set { _NombreOrganizacion = value; }
        }
        #endregion

        #region MontoDescuento

        /// <summary>
        /// Null means no consumer discount applies, which is different from a discount of 0.
        /// </summary>
        private decimal? _montoDescuento;
        /// <summary>
        /// Monto del descuento del Consumidor
        /// </summary>
        public decimal? montoDescuento
        {
            get { return _montoDescuento; }
            set { _montoDescuento = value; }
        }
        #endregion

        #region MontoDescuentoSuscripcion

        private decimal? _montoDescuentoSuscripcion;
        /// <summary>
        /// Monto del descuento por suscripcion
        /// </summary>
        public decimal? montoDescuentosuscripcion
        {
            get { return _montoDescuentoSuscripcion; }
            set { _montoDescuentoSuscripcion = value; }
        }
        #endregion

        #region nombreEvento

        private string _nombreEvento;
        /// <summary>
        /// Nombre del evento de la compra
        /// </summary>
        public string nombreEvento
        {
            get { return _nombreEvento; }
            set { _nombreEvento = value; }
        }
        #endregion

        #region FechaHora

        private DateTime _FechaHora;
        /// <summary>
        /// Fecha de la confirmacion
        /// </summary>
        public DateTime FechaHora
        {
            get { return _FechaHora; }
            set { _FechaHora = value; }
        }
        #endregion

        #region RecintoNombre

        public string RecintoNombre
        {
            get;
            set;
        }
        #endregion

        #region FechaHoraCompra

        /// <summary>
        /// The field name differs from the property name, but only the property is used outside
        /// this class.
        /// </summary>
        private DateTime _FechaHoraComra;
        /// <summary>
        /// Fecha de la compra
        /// </summary>
        public DateTime FechaHoraCompra
        {
            get { return _FechaHoraComra; }
            set { _FechaHoraComra = value; }
        }
        #endregion


        #region EventoID
        private int _EventoID;
        /// <summary>
        /// ID del evento
        /// </summary>
        public int EventoID
        {
            get { return this._EventoID; }
            set { this._EventoID = value; }
        }
        #endregion

        #region boletos
        private Boleto[] _boletos;
        /// <summary>
        /// Boletos de la compra
        /// </summary>
        public Boleto[] boletos
        {
            get { return this._boletos; }
            set { this._boletos = value; }
        }
        #endregion

        #region direccion
        private Direccion _direccion;
        /// <summary>
        /// Direccion de la compra
        /// </summary>
        public Direccion direccion
        {
            get { return this._direccion; }
            set { this._direccion = value; }
        }
        #endregion

        #region tarjetahabiente
        public string tarjetahabiente
        {
            get;
            set;
        }
        #endregion

        #region MascaraTarjeta

        public string MascaraTarjeta
        {
            get;
            set;
        }
        #endregion

        #region EticketMensaje

        /// <summary>
        /// Mensaje personalizado para el Eticket
        /// </summary>
        public string EticketMensaje
        {
            get;
            set;
        }
        /// <summary>
        /// The English counterpart of EticketMensaje.
        /// </summary>
        public string EticketMensajeIngles
        {
            get;
            set;
        }
        #endregion

        #region detalleRegistro

        /// <summary>
        /// Detalle del registro
        /// </summary>
        public DetalleRegistro detalleRegistro
        {
            get;
            set;
        }
        #endregion

        #region EticketConPuerta

        /// <summary>
        /// When true, the e-ticket is printed with the gate barcode.
        /// </summary>
        private bool _eticketConPuerta;
        /// <summary>
        /// Flag que indica si se imprimira el eticket con el codigo de barras de Puerta
        /// </summary>
        public bool EticketConPuerta
        {
            get { return _eticketConPuerta; }
            set { _eticketConPuerta = value; }
        }
        #endregion

        #region CoordenadasGoogle

        private string _CoordenadasGoogle;
        /// <summary>
        /// Coordenadas del recinto en google Maps
        /// </summary>
        public string CoordenadasGoogle
        {
            get { return _CoordenadasGoogle; }
            set { _CoordenadasGoogle = value; }
        }
        #endregion

        #region FacturaID

        private int _FacturaID;
        /// <summary>
        /// FacturaID de la Factura
        /// </summary>
        public int FacturaID
        {
            get { return _FacturaID; }
            set { _FacturaID = value; }
        }
        #endregion

        #region FacturaFuncionID

        private int _FacturaFuncionID;
        /// <summary>
        /// FacturaFuncionID de la Factura
        /// </summary>
        public int FacturaFuncionID
        {
            get { return _FacturaFuncionID; }
            set { _FacturaFuncionID = value; }
        }
        #endregion

        #region FuncionID

        private int _FuncionID;
        /// <summary>
        /// FuncionID de la Factura
        /// </summary>
        public int FuncionID
        {
            get { return _FuncionID; }
            set { _FuncionID = value; }
        }
        #endregion

        #region Productora

        private string _Productora;
        /// <summary>
        /// Productora
        /// </summary>
        public string Productora
        {
            get { return _Productora; }
            set { _Productora = value; }
        }
        #endregion

        #region Rut

        private string _Rut;
        /// <summary>
        /// Rut
        /// </summary>
        public string Rut
        {
            get { return _Rut; }
            set { _Rut = value; }
        }
        #endregion

        #region Correo

        private string _Correo;
        /// <summary>
        /// Correo
        /// </summary>
        public string Correo
        {
            get { return _Correo; }
            set { _Correo = value; }
        }
        #endregion

        #region configuration

        private Configuracion _configuration;
        /// <summary>
        /// configuration
        /// </summary>
        public Configuracion configuration
        {
            get { return this._configuration; }
            set { this._configuration = value; }
        }
        #endregion

        #region FuncionAbonada

        /// <summary>
        /// Indica si la funcion es abonada
        /// </summary>
        public bool FuncionAbonada
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Recinto de la compra
        /// </summary>
        public int? RecintoId
        {
            get;
            set;
        }

        #region Membresias

        public int Duracion { get; set; }
        public int MembresiaID { get; set; }
        public string NombreMembresia { get; set; }
        public string DescMembresia { get; set; }
        public decimal PrecioMembresia { get; set; }
        /// <summary>
        /// The amount is kept as a string, apart from the decimal PrecioMembresia.
        /// </summary>
        public string MontoLegacy { get; set; }
        public decimal ComisionMembresia { get; set; }
        public BoletoMembresia[] TicketMembresia { get; set; }
        public AdicionalMembresia MembresiaAdicional { get; set; }
        public int CantidadMembresia { get; set; }
        public caracteristicasMembresia[] CaracteristicasMembresia { get; set; }
        #endregion

        public string SalaNombre
        {
            get;
            set;
        }

        #region Sendgrid
        public string SendgridTicketTemplate { get; set; }

        /// <summary>
        /// The amount paid, with its USD equivalent. Either can be null when it is not known.
        /// </summary>
        public decimal? PagoMonto { get; set; }
        public decimal? PagoMontoUsd { get; set; }
        #endregion
        public bool? TemplateCanje { get; set; }
        #region ForexAPI
        /// <summary>
        /// The currency code used for the ForexAPI conversion.
        /// </summary>
        public string Currency { get; set; }
        #endregion

        #region FuncionAbonada
        public class FuncionAbonadaItem
        {
            public DateTime Fecha { get; set; } = new DateTime();
            public string Extra { get; set; }
        }
        /// <summary>
        /// Show dates for subscription (abonada) shows. This is null until it is set.
        /// </summary>
        public List<FuncionAbonadaItem> FuncionesAbonada { get; set; }
        #endregion

        #region Correo
        /// <summary>
        /// The client's logo and the mail templates of the sale (SgbVenta.CrearCorreo takes the newest
        /// by FechaLocal; an empty text there gives its own default).
        /// </summary>
        public string LogoCliente { get; set; }
        public TemplateMail[] TemplateMails { get; set; }
        #endregion

        #region TipoDesglose 6-11-2024
        /// <summary>
        /// Nullable, so confirmations without a breakdown type keep null.
        /// </summary>
        public int? TipoDesglose { get; set; }
        #endregion
    }
}
