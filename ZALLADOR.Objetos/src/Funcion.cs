namespace ZALLADOR.Objetos
{
    using System;
    using System.Linq;

    /// <summary>
    /// Represent the funcion object, inherits of <see cref="BaseUbicacion"/>
    /// </summary>
    public class Funcion : BaseUbicacion
    {
        /// <summary>
        /// Constructor Funcion
        /// </summary>
        public Funcion()
        {
            // An empty array, not null, so code can loop over it without a null check.
            this.Personalizacion = new Personalizacion[0];
            // MerchantID starts at 1; of the defaults set here, only MostrarEnSkin starts as true.
            this.MerchantID = 1;
            this.Paypal = false;
            this.ValidarIdNominal = false;
            this.MostrarEnSkin = true;
            this.PagoMovil = false;
        }

        public bool CiudadConsulta
        {
            get;
            set;
        }

        public bool VentaPorTaquilla
        {
            get;
            set;
        }

        public bool VentaPorCanales
        {
            get;
            set;
        }

        public int EventoID { get; set; }

        public string EventoNombre { get; set; }

        public int Duracion { get; set; }

        public int DistribucionID { get; set; }

        public int TipoVentaID { get; set; }

        public int EmpresaID { get; set; }

        public Direccion direccion { get; set; }

        public int Numero { get; set; }

        public int CantidadMaximaEntradasCanales
        {
            get;
            set;
        }
        /// <summary>
        /// Null when no box-office limit is set, unlike the channel limit, which is a plain int.
        /// </summary>
        public Nullable<int> CantidadMaximaEntradasTaquilla
        {
            get;
            set;
        }

        public DateTime Fecha { get; set; }

        public DateTime InicioVenta { get; set; }

        /// <summary>
        /// Null when the sale has no set end.
        /// </summary>
        public Nullable<DateTime> FinVenta { get; set; }

        public DateTime LastModified { get; set; }

        public string NombreOpcional { get; set; }

        public string Extra { get; set; }

        public string Status { get; set; }

        public decimal PorcentajeImpuestoMunicipal { get; set; }

        public string direccionDisplay { get; set; }

        public string RecintoNombre { get; set; }

        /// <summary>
        /// The new keyword hides the base CiudadNombre, so a read through a BaseUbicacion reference
        /// gets the base value, not this one.
        /// </summary>
        public new string CiudadNombre { get; set; }

        public bool HabilitarCanje { get; set; }

        /// <summary>
        /// El Porcentaje de descuentos
        /// </summary>
        public int porcentajeDescuentos { get; set; }

        /// <summary>
        /// Variable que contiene el ID, nombre del mapa y los Items con la posicion en el mapa de la funcion
        /// </summary>
        public Distribucion distribucion { get; set; }

        /// <summary>
        /// Boleano que indica si en la taquilla se promociona el ETICKET, esto para la interfaz
        /// </summary>
        public bool ETicketTaquilla { get; set; }

        /// <summary>
        /// Lista de funciones abonadas a la esta funcion, si esta funcion no es abonada entonces el tamaño de este arreglo es cero
        /// </summary>
        public int[] FuncionesAbonadas { get; set; }

        /// <summary>
        /// Boolean - indica si esta funcion es parte de alguna abonada
        /// </summary>
        public bool PerteneceFuncionAbonados { get; set; }

        /// <summary>
        /// Precios por etapa, seccion, nombre de localidad y zona
        /// </summary>
        public Precios[] precioPorSeccion { get; set; }

        /// <summary>
        /// Tipo decimal que representa el menor precio de todas las localidades
        /// </summary>
        public decimal MenorPrecio { get; set; }

        /// <summary>
        /// Tipo decimal que representa el mayor precio de todas las localidades
        /// </summary>
        public decimal MayorPrecio { get; set; }

        /// <summary>
        /// Si es null no se implemento el campo CantidadDisponible, sino Si hay disponible devuelve True, no devuelve false
        /// </summary>
        public bool Agotado
        {
            get; set;
        }

        public Int32 ProductoraID
        {
            get; set;
        }

        public int CantidadTicketsVendido
        {
            get; set;
        }

        public int CantidadTicketsAccesados
        {
            get; set;
        }
        public int RecintoID
        {
            get; set;
        }

        public int SalaID
        {
            get; set;
        }

        public string SalaNombre
        {
            get;
            set;
        }

        /// <summary>
        /// Productora nombre.
        /// </summary>
        public string ProductoraNombre
        {
            get;
            set;
        }

        /// <summary>
        /// Indica si la funcion es de tipo "Matriz" o "puestos"
        /// true = Matriz
        /// false = puestos
        /// </summary>
        public bool MatrizPuestos
        {
            get;
            set;
        }

        public string EmpresaNombre { get; set; }

        public int CantidadMaximaTickets { get; set; }

        /// <summary>
        /// Boolean - Devolvera un True si es necesario pagar por transferencia, si es false entonces es por medio de tarjeta
        /// </summary>
        public bool PagoTransaferencia
        {
            get; set;
        }

        /// <summary>
        /// Time zone ID based on .Net id
        /// </summary>
        /// <value>The timeZone id.</value>
        public string TimeZoneID { get; set; }

        /// <summary>
        /// Time zone Name based on .Net Display Name
        /// </summary>
        /// <value>The timeZone name.</value>
        public string TimeZoneNombre { get; set; }

        public string EticketMensaje { get; set; }

        public string EticketMensajeIngles { get; set; }

        /// <summary>
        /// Zona de Configuracion.
        /// </summary>
        public Configuracion configuration { get; set; }

        /// <summary>
        /// Indica si es gratuito (Cortesia) true si, false no
        /// </summary>
        public bool Gratuito { get; set; }

        /// <summary>
        /// variable que indica si cada vez que se clickea reserva se viaja o no a la db para reservar el ticket, esto para evitar saturacion la db. Si es false no se viaja a la db a hacer la reservacion del ticket, si es true si se viaja a la db
        /// </summary>
        public bool Reservaciongratuito { get; set; }

        /// <summary>
        /// Gets or sets the google maps.
        /// </summary>
        /// <value>The google maps.</value>
        public string googleMaps
        {
            get;
            set;
        }

        /// <summary>
        /// Propiedad que contiene la informacion de la organización donación asociada a la función actual.
        /// </summary>
        public OrganizacionDonacion[] OrganizacionDonacion { get; set; }

        public Suscripcion[] Suscripciones { get; set; }

        public bool EsSuscripcion { get; set; }

        /// <summary>
        /// Computed on each read: true only when Suscripciones is not null and holds at least one
        /// item; null counts as false.
        /// </summary>
        public bool AplicaSuscripcionAlConsumidor { get { return this.Suscripciones != null ? this.Suscripciones.Count() > 0 : false; } }

        public int cantTicketsDisponibleSuscripcion { get; set; }

        public int cantTicketsDisponibleDescuento { get; set; }

        /// <summary>
        /// Agrupacion de ciudad (PRO-37).
        /// </summary>
        public int AgrupacionCiudad { get; set; }

        /// <summary>
        /// Null means no minimum commission is set; ComisionMaxima works the same way.
        /// </summary>
        public int? ComisionMinima { get; set; }

        public int? ComisionMaxima { get; set; }

        public DateTime FechaInicioVentaDisponibilidad { get; set; }

        public DateTime FechaFinVentaDisponibilidad { get; set; }

        /// <summary>
        /// Boolean - Indica si la función es abonada.
        /// </summary>
        public bool Abonado { get; set; }

        /// <summary>
        /// String - Descripción del abonado en inglés.
        /// </summary>
        public string DescripcionAbonadoIngles { get; set; }

        /// <summary>
        /// String - Descripción del abonado en español.
        /// </summary>
        public string DescripcionAbonadoEspanol { get; set; }

        /// <summary>
        /// DateTime - Primera fecha del abonado.
        /// </summary>
        public DateTime PrimeraFechaAbonado { get; set; }

        /// <summary>
        /// DateTime - Última fecha del abonado.
        /// </summary>
        public DateTime UltimaFechaAbonado { get; set; }

        /// <summary>
        /// DateTime[] - Fechas del abonado.
        /// </summary>
        public DateTime[] FechasAbonados { get; set; }
        /// <summary>
        /// Texto que se muestra arriba en la bolsa cuando el evento es costes.
        /// </summary>
        public string mensajeSuperiorEspanol { get; set; }

        /// <summary>
        /// Texto que se muestra abajo en la bolsa cuando el evento es costes.
        /// </summary>
        public string mensajeInferiorEspanol { get; set; }

        /// <summary>
        /// Texto que se muestra arriba en la bolsa cuando el evento es costes en ingles
        /// </summary>
        public string mensajeSuperiorIngles { get; set; }

        /// <summary>
        /// Texto que se muestra abajo en la bolsa cuando el evento es costes
        /// </summary>
        public string mensajeInferiorIngles { get; set; }

        public string MensajeInterno { get; set; }
      
        /// <summary>
        /// Indica si debe mostrar o no el mapa en dispositivos responsive.
        /// </summary>
        public bool MostrarMapaResponsive { get; set; }

        /// <summary>
        /// Cantidad de ticket disponibles para las secciones de esta función, se resta con la configuración.
        /// </summary>
        public Int32 CantidadDisponible { get; set; }


        /// <summary>
        /// Lista de personalizaciones.
        /// </summary>
        public Personalizacion[] Personalizacion { set; get; }

        /// <summary>
        /// Id excluyente del usuario que puede ver el evento, aplica para funciones ocultas en SKIN.
        /// </summary>
        public int MerchantID { get; set; }

        /// <summary>
        /// Boolean - Indica si la función acepta transactiones por PayPal.
        /// </summary>
        public bool Paypal { set; get; }

        /// <summary>
        /// Boolean - Indica si el evento requiere validacion de ID nominal asociado al evento. 
        /// </summary>
        public bool ValidarIdNominal { set; get; }

        /// <summary>
        /// Boolean - Indica si la función debe aparecer en las búsquedas del consumidor cuando ve el skin excluyente.
        /// </summary>
        public bool MostrarEnSkin { set; get; }

        public string ISO { set; get; }
        public string calle1 { set; get; }
        public string calle2 { set; get; }

        public int MapaSVGID
        {
            set;get;
        }
        /// <summary>
        /// Propiedad que indica la moneda a mostrar.
        /// </summary>
        public string MonedaSimbolo { set; get; }

        /// <summary>
        /// Propiedad que indica si la función esta agotada pero abre la funciona espera
        /// </summary>
        public bool WaitList { get; set; }

        /// <summary>
        /// Propiedad que devuelve la descripcion corta del evento
        /// </summary>
        public string Descripcioncorta { get; set; }

        /// <summary>
        /// Propiedad para indicar a la taquilla si puede habilitar el pago por pago movil.
        /// </summary>
        public bool PagoMovil { get; set; }

        /// <summary>
        /// Función padre que tiene asociada la función
        /// </summary>
        public int? FuncionPadreId { get; set; }

        /// <summary>
        /// Obtiene nombre opcional de recinto VE5-239
        /// </summary>
        public string NombreOpcionalRecinto { get; set; }

        /// <summary>
        /// Propiedad para indicar si el recinto cobra IGTF o no.
        /// </summary>
        public bool? AplicaIGTF { get; set; }
    }
}
