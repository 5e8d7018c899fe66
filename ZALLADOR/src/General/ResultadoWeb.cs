namespace ZALLADOR.General
{
    /// <summary>
    /// Respuesta de un servicio que genera un archivo: Codigo 1 y en Mensaje la dirección del archivo, o
    /// Codigo 0 y en Mensaje el error.
    /// </summary>
    public class ResultadoWeb
    {
        public int Codigo { get; set; }
        public string Mensaje { get; set; }
    }
}
