namespace ZALLADOR.Receptor
{
    /// <summary>
    /// Códigos de error de los servicios: 2001 cuando falta un parámetro.
    /// </summary>
    public enum ModelError
    {
        ParametroFaltante = 2001
    }

    /// <summary>
    /// StatusID de un registro de HistorialDeCambio. Una actualización lleva 19, como en el resto
    /// de los servicios. Ningún código dice el número de una inserción; 18 es el que queda antes.
    /// </summary>
    public enum ModelStatus
    {
        HistorialDeCambioInsercion = 18,
        HistorialDeCambioActualizado = 19
    }

    public static class MensajesWeb
    {
        /// <summary>
        /// Espacio de no separación, el mismo \u00A0 de los demás mensajes de parámetros.
        /// </summary>
        public const string Nbs = "\u00A0";
    }
}
