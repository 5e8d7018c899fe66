using System;
using System.Collections.Generic;

namespace ZALLADOR.General
{
    /// <summary>
    /// Pedido del reporte de ventas (SgbReporte.GenerarReportePdfVentasCsv): el rango de fechas en UTC, el
    /// formato (Enumeraciones.FormatoReporte), las funciones (funcionesUsuario, si viene, manda) y, para el
    /// reporte de firmados, los códigos promocionales y la opción (checkin) que filtran las ventas.
    /// </summary>
    public class DataParaReporteVentas
    {
        public DateTime fechaDesde { get; set; }
        public DateTime fechaHasta { get; set; }
        public int formato { get; set; }
        public string firmados { get; set; }
        public int[] funciones { get; set; }
        public List<int> funcionesUsuario { get; set; }
        public string promocodes { get; set; }
        public string checkin { get; set; }
    }
}
