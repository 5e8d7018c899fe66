namespace TM.Resources
{
    /// <summary>
    /// Textos de la interfaz del sitio. El sitio habla español: Ingles queda vacío, y el código
    /// que lo consulta con string.IsNullOrEmpty elige entonces sus mensajes en español.
    /// </summary>
    public static class Resource
    {
        public static string Ingles { get { return string.Empty; } }

        /// <summary>
        /// Cantidad de decimales de los montos, para el formato "C" + CantidadDecimales.
        /// </summary>
        public static string CantidadDecimales { get { return "2"; } }

        public static string NumeroTarjetaTitle { get { return "Por favor introduzca el número de la tarjeta."; } }
        public static string CodigoSeguridadTitle { get { return "Por favor introduzca el código de seguridad de la tarjeta."; } }
        public static string Porfavorintroduzcaelnombredeltarjetahabiente { get { return "Por favor introduzca el nombre del tarjetahabiente."; } }
        public static string MontoMayorACero { get { return "El monto debe ser mayor a cero."; } }
        public static string ErrorOtro { get { return "Ocurrió un error. Por favor intente de nuevo."; } }
        public static string PopupMaximoPuestosFuncion { get { return "Ha superado la cantidad máxima de puestos permitida para esta función."; } }
        public static string ErrorRealizarReservacion { get { return "No se pudo realizar la reservación. Por favor intente de nuevo."; } }
        public static string ErrorVerificarCapcha { get { return "Por favor verifique el captcha."; } }
        public static string DebeAceptarTerminos { get { return "Debe aceptar los términos y condiciones."; } }
    }
}
