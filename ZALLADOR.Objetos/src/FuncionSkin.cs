using System;


namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Same shape as DatosGeneralesParaListado but holds FuncionSkin entries.
    /// </summary>
    public class DatosGeneralesParaListadoSkin
    {
        /// <summary>
        /// Lista de locaciones del evento
        /// </summary>
        public string[] Locaciones { get; set; }

        /// <summary>
        /// Lista de funciones del evento
        /// </summary>
        public FuncionSkin[] funciones { get; set; }

        /// <summary>
        /// Fecha con la que se carga la busqueda por defecto
        /// </summary>
        public DateTime Desde { get; set; }

        /// <summary>
        /// Fecha con la que se carga la busqueda por defecto
        /// </summary>
        public DateTime Hasta { get; set; }

        /// <summary>
        /// Precio más bajo de la localidades
        /// </summary>
        public decimal PrecioDesde { get; set; }

        /// <summary>
        /// Dirección completa de la primera función
        /// </summary>
        public string Direccion { get; set; }

        /// <summary>
        /// Simbolo de la moneda en el pais asociado al evento
        /// </summary>
        public string Moneda { get; set; }

        /// <summary>
        /// Indica si el evento maneja multiples monedas
        /// </summary>
        public bool MultiplesMonedas { get; set; }

        /// <summary>
        /// Nombre de la ciudad de la primera función
        /// </summary>
        public string Ciudad { get; set; }

        /// <summary>
        /// Nombre del recinto de la primera función
        /// </summary>
        public string Venue { get; set; }
    }

    /// <summary>
    /// Clase que contine los datos necesarios para que el consumidor responda la pregunta
    /// Where ¿Dónde queda?
    /// </summary>
    public class FuncionSkin
    {
        public FuncionSkin() { }

        /// <summary>
        /// Id de la función
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Nombre del pais correspondiente al idioma INGLES (PaisNombreIngles)
        /// </summary>
        public string PaisNombreIngles { get; set; }

        /// <summary>
        /// Nombre del pais correspondiente al idioma ESPAÑOl (PaisNombreEspanol)
        /// </summary>
        public string PaisNombreEspanol { get; set; }

        /// <summary>
        /// Nombre de la ciudad(CiudadNombre)
        /// </summary>
        public string ciudadNombre { get; set; }

        /// <summary>
        /// Id del evento
        /// </summary>
        public int EventoID { get; set; }

        /// <summary>
        /// Nombre del evento (EventoNombre)
        /// </summary>
        public string EventoNombre { get; set; }

        /// <summary>
        /// Fecha que corresponde a la función
        /// </summary>
        public DateTime Fecha { get; set; }

        /// <summary>
        /// Status de la función, este campo indica cuando la función comienza a quedar sin tickets
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// recinto normalizado de la función (RecintoNormalizado).
        /// </summary>
        public string RecintoNombre { get; set; }

        /// <summary>
        /// Ciudad normalizada de la función (CiudadNormalizada).
        /// </summary>
        public string CiudadNombre { get; set; }

        /// <summary>
        /// Campo extra para personalizar información de la función, este campo se utiliza depende del comitente.
        /// </summary>
        public string Extra { get; set; }

        /// <summary>
        /// Precio mínimo de la función
        /// </summary>
        public decimal MenorPrecio { get; set; }

        /// <summary>
        /// Precio máximo de la función
        /// </summary>
        public decimal MayorPrecio { get; set; }

        /// <summary>
        /// Datos en caso que la función esté agotada
        /// </summary>
        public bool Agotado { get; set; }

        /// <summary>
        /// ID del recinto 
        /// </summary>
        public int RecintoID { get; set; }

        /// <summary>
        /// Nombre de la sala 
        /// </summary> 
        public string SalaNombre { get; set; }

        /// <summary>
        /// Sacado de Eventos.Recintos.TimeZoneNombre (NOMBRE PAIS DE DISPLAYNAME DE NETFRAMEWORK TIMEZONE)
        /// </summary>
        public string TimeZoneNombre { get; set; }

        /// <summary>
        /// Ubicación en google maps del evento (googleMaps)
        /// </summary>
        public string googleMaps { get; set; }

        public int CantidadDisponible { get; set; }
        public string ISO { get; set; }
        public string calle1 { get; set; }
        public string calle2 { get; set; }
        public string ZipCode { get; set; }

        /// <summary>
        /// MapaSVGID and MapaWebID are both carried; which one is used is left to the reader.
        /// </summary>
        public int MapaSVGID
        {
            set; get;
        }
        public int MapaWebID
        {
            set; get;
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
        /// Indica si la función acepta transacciones por PayPal
        /// </summary>
        public bool Paypal { get; set; }
    }
}
