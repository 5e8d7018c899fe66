namespace ZALLADOR.Objetos
{
    public static class Enumeraciones
    {
        /// <summary>
        /// Tablas de la base de datos; el nombre se guarda en HistorialDeCambio.Tabla.
        /// </summary>
        public enum TablasDB
        {
            Campo
        }

        /// <summary>
        /// Formato del reporte de ventas (DataParaReporteVentas.formato): PDF, o CSV para Excel.
        /// </summary>
        public enum FormatoReporte
        {
            PDF = 1,
            EXCEL = 2
        }
    }
}
