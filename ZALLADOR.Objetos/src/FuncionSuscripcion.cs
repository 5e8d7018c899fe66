namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Clase para el manejo de las funciones suscripcion
    /// </summary>
    public class FuncionSuscripcion : Base
	{
        /// <summary>
        /// ID del evento suscripcion
        /// </summary>
        public int EventoSuscripcionID { get; set; }

        /// <summary>
        /// Id de la función
        /// </summary>
        public int FuncionID { get; set; }


        /// <summary>
        /// Descripto del ticket adicional
        /// </summary>
        public int DescuentoTicketAdicional { get; set; }

        /// <summary>
        /// si el ticket adicional es porcentual
        /// </summary>
        public bool Porcentual { get; set; }

        /// <summary>
        /// Si es por zona enviar la zona del descuento
        /// </summary>
        public int DescuentoZonaID { get; set; }

        /// <summary>
        /// Si es por seccion enviar la seccion del descuento
        /// </summary>
        public int DescuentoSeccionID { get; set; }

        /// <summary>
        /// si es el ticket adicional es poa funcion enviar true
        /// </summary>
        public bool DescuentoFuncion { get; set; }

        /// <summary>
        /// fecha de la funcion
        /// </summary>
        public System.DateTime Fecha { get; set; }

        /// <summary>
        /// TimeZome
        /// </summary>
        public string TimeZone { get; set; }

    }
}
