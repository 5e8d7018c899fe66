using System;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Datos generales para el listado de funciones de un evento
    /// </summary>
    public class DatosGeneralesParaListado
    {
        /// <summary>
        /// Lista de locaciones del evento
        /// </summary>
        public string[] Locaciones { get; set; }

        /// <summary>
        /// Lista de funciones del evento
        /// </summary>
        public Funcion[] funciones { get; set; }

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
    /// Datos resumidos de una función
    /// </summary>
    public class FuncionSGB
    {
        /// <summary>
        /// Short summary of a show for lists.
        /// </summary>
        public FuncionSGB() { }

        /// <summary>
        /// Id de la función
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Fecha que corresponde a la función
        /// </summary>
        public DateTime Fecha { get; set; }

        /// <summary>
        /// Nombre del pais correspondiente al idioma ESPAÑOl (PaisNombreEspanol)
        /// </summary>
        public string PaisNombreEspanol { get; set; }

        /// <summary>
        /// Status de la función, este campo indica cuando la función comienza a quedar sin tickets
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Ciudad normalizada de la función (CiudadNormalizada).
        /// </summary>
        public string CiudadNombre { get; set; }

        /// <summary>
        /// Fecha de fin de venta de la función
        /// </summary>
        public Nullable<DateTime> FinVenta { get; set; }

        /// <summary>
        /// Campo extra para personalizar información de la función, este campo se utiliza depende del comitente.
        /// </summary>
        public string Extra { get; set; }
    }

    /// <summary>
    /// Clase que contine los datos necesarios para que el consumidor responda la pregunta
    /// Where ¿Dónde queda?
    /// </summary>
    public class FuncionCore
    {
        /// <summary>
        /// Show data used to answer where it takes place; ciudadNombre and CiudadNombre are two
        /// different properties whose names differ only by case.
        /// </summary>
        public FuncionCore() { } 

        /// <summary>
        /// Id del pais
        /// </summary>
        public int paisID { get; set; }

        /// <summary>
        /// Id de la función
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Id de la ciudad
        /// </summary>
        public int ciudadID { get; set; }

        /// <summary>
        /// Id del evento
        /// </summary>
        public int EventoID { get; set; }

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

        public string Dominio { get; set; }

        public string UrlFuncion { get; set; }

        public bool CiudadConsulta { get; set; }

        /// <summary>
        /// Nombre del evento (EventoNombre)
        /// </summary>
        public string EventoNombre { get; set; }

        public Direccion direccion { get; set; }

        /// <summary>
        /// Fecha que corresponde a la función
        /// </summary>
        public DateTime Fecha { get; set; }

        /// <summary>
        /// Campo extra para personalizar información de la función, este campo se utiliza depende del comitente.
        /// </summary>
        public string Extra { get; set; }

        /// <summary>
        /// recinto normalizado de la función (RecintoNormalizado).
        /// </summary>
        public string RecintoNombre { get; set; }

        /// <summary>
        /// Ciudad normalizada de la función (CiudadNormalizada).
        /// </summary>
        public string CiudadNombre { get; set; }

        public Distribucion distribucion { get; set; }

        public Precios[] precioPorSeccion { get; set; }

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
        /// Cantidad máxima de tickets que puede seleccionar el consumidor en la función
        /// </summary>
        public int CantidadMaximaTickets { get; set; }

        /// <summary>
        /// Sacado del Eventos.Recintos.TimeZoneNombre (NOMBRE PAIS DE DISPLAYNAME DE NETFRAMEWORK TIMEZONE)
        /// </summary>
        public string TimeZoneNombre { get; set; }

        /// <summary>
        /// Configuración de la función que indica parámetros específicos de la compra de los tickets
        /// </summary>
        public Configuracion configuration { get; set; }

        /// <summary>
        /// Variable que indica si la función es cortesía por lo tanto no se puede usar descuentos o vales
        /// </summary>
        public bool Gratuito { get; set; }

        /// <summary>
        /// Indica si es gratuito (true -> si, false -> no).
        /// </summary>
        public bool Reservaciongratuito { get; set; }

        /// <summary>
        /// Ubicación en google maps del evento (googleMaps)
        /// </summary>
        public string googleMaps { get; set; }

        /// <summary>
        /// With no constructor, this starts at 0 unless it is filled.
        /// </summary>
        public int CantidadDisponible { get; set; }

    }
}
