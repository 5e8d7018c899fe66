using System.Collections.Generic;
using ZALLADOR.Objetos;

namespace VELMERO.Interfaces
{
    /// <summary>
    /// Tipos de pago que los reportes de venta distinguen: Cupon es el descuento de un código promocional.
    /// </summary>
    public enum EnumTipoPago
    {
        Cupon = 4
    }

    /// <summary>
    /// Tipos del evento maestro de una venta; las ventas de Convivencia listan sus zonas.
    /// </summary>
    public enum EnumEventMasterTipo
    {
        Convivencia = 2
    }

    /// <summary>
    /// Una pregunta del checklist de una venta y su respuesta.
    /// </summary>
    public class FChecklistReportDTO
    {
        public string Pregunta { get; set; }
        public string Respuesta { get; set; }
    }

    /// <summary>
    /// El pedido del reporte de ventas por zona de montajes: la preorden que lo limita.
    /// </summary>
    public class Datamontajeprofiles
    {
        public string Preorden { get; set; }
    }

    /// <summary>
    /// Una zona por moneda en el reporte de ventas por zona: dos filas son la misma si tienen zona e ISO iguales.
    /// </summary>
    public class ComparadorSellReportController : IEqualityComparer<DashboardTicketsVentasPorZona>
    {
        public bool Equals(DashboardTicketsVentasPorZona x, DashboardTicketsVentasPorZona y)
        {
            return x.Zona == y.Zona && x.ISO == y.ISO;
        }

        public int GetHashCode(DashboardTicketsVentasPorZona obj)
        {
            return (obj.Zona ?? string.Empty).GetHashCode() ^ (obj.ISO ?? string.Empty).GetHashCode();
        }
    }
}
