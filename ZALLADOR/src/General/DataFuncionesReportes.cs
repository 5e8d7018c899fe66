using System;

namespace ZALLADOR.General
{
    /// <summary>
    /// Una función del reporte de ventas (op_GetFunciones): su fecha, espectáculo, recinto, capacidad,
    /// entradas vendidas y disponibles, el monto vendido, sus zonas (espacios) y su zona horaria.
    /// </summary>
    public class DataFuncionesReportes
    {
        public int ID { get; set; }
        public DateTime FechaIni { get; set; }
        public string EspectaculoNombre { get; set; }
        public string RecintoNombre { get; set; }
        public int Vendidas { get; set; }
        public int TotalFuncion { get; set; }
        public int DisponiblesCapacidad { get; set; }
        public int TotalVendido { get; set; }
        public string espacios { get; set; }
        public string TimeZone { get; set; }
        public int FacturaID { get; set; }
    }
}
