/*
 * Breaks sales down four ways. Ticket type and channel give count, amount and name; the box-office
 * entry has no name; a function adds capacity and date.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class ReporteVenta
    {
        public ReporteTipoEntrada[] TipoEntrada;
        public ReporteCanal[] Canal;
        public ReporteTaquilla[] Taquilla;
        public ReporteFuncion[] Funcion;
    }
    public class ReporteTipoEntrada
    {
        public Int32 Cantidad;
        public Decimal Monto;
        public String Nombre;
    }
    public class ReporteCanal
    {
        public Int32 Cantidad;
        public Decimal Monto;
        public String Nombre;
    }
    /// <summary>
    /// Has no Nombre, unlike the ticket-type and channel entries.
    /// </summary>
    public class ReporteTaquilla
    {
        public Int32 Cantidad;
        public Decimal Monto;
    }
    public class ReporteFuncion
    {
        public Int32 Cantidad;
        public Int32 Aforo;
        public Decimal Monto;
        public DateTime Fecha;
    }
}
