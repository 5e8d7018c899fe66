namespace TM.Resources
{
    /// <summary>
    /// Enumeraciones comunes de los reportes.
    /// </summary>
    public static class CommonEnum
    {
        /// <summary>
        /// Cómo agrupa el resumen de ventas de SgbReporte.planEmergencia: por evento, canal, tipo de pago o fecha.
        /// </summary>
        public enum PlantillaFiltroReporteFuncion
        {
            PorEvento = 1,
            PorCanal = 2,
            PorTipoPago = 3,
            PorFecha = 4
        }
    }
}
