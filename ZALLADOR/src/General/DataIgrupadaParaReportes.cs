namespace ZALLADOR.General
{
    /// <summary>
    /// El resumen de una función en el reporte de ventas: su fecha (dd/MM/yyyy en su zona horaria) y sus
    /// totales.
    /// </summary>
    public class DataIgrupadaParaReportes
    {
        public string Fecha { get; set; }
        public string EspectaculoNombre { get; set; }
        public string RecintoNombre { get; set; }
        public int totalFuncion { get; set; }
        public int totalVendidas { get; set; }
        public int TotalDisponibles { get; set; }
        public int totalAcumuladoVendido { get; set; }
        public int funcionID { get; set; }
    }
}
