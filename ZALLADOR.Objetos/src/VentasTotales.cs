/*
 * Shapes for sales dashboards. Totals come as arrays of ventas rows per kind, each row tagged with
 * its currency ISO and symbol. Daily, channel, payment-type, per-event and per-zone views each
 * have their own row classes. Two table classes pair a flat row with nested Group and Value
 * classes for grouped output. Only the zona alias forwards to another property; every other value
 * is stored as set.
 */
using System;
using System.Collections.Generic;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Each array holds ventas rows carrying their own ISO. totales is a separate array keyed by
    /// IsoTotales, and this class does not compute it.
    /// </summary>
    public class VentasTotales
    {
        public ventas[] Donaciones{ get; set; }
        public ventas[] Ticket { get; set; }
        public ventas[] streaming { get; set; }
        public ventas[] Agregado { get; set; }
        public totales[] totales { get; set; }
    }

    /// <summary>
    /// One count and amount in a single currency, with ISO and Simbolo stored side by side.
    /// </summary>
    public class ventas
    {
      
        public int Cantidad { get; set; }
        public string ISO { get; set; }
        public decimal Monto { get; set; }
        public string Simbolo { get; set; }
    }

    public class totales
    {
        public string IsoTotales { get; set; }
        public decimal Totales { get; set; }
        public string Simbolo { get; set; }
    }

    public class VentasDiariasDashboard
    {
        public int Cantidad { get; set; }
        public string ISO { get; set; }
        public DateTime Fecha { get; set; }
        public decimal Monto { get; set; }
    }

    /// <summary>
    /// The flat row makes Cantidad, Monto and Fecha nullable, so missing values can stay null
    /// rather than 0. FechaString and FechaFuncionString hold text forms of the dates.
    /// </summary>
    public class DashboardTablaPorDia
    {
        public int EventoId { get; set; }
        public int? Cantidad { get; set; }
        public string EventoNombre { get; set; }
        public DateTime? Fecha { get; set; }
        public string FechaString { get; set; }
        public string FechaFuncionString { get; set; }
        public decimal? Monto { get; set; }
        public string Iso { get; set; }
        public string Simbolo { get; set; }

        /// <summary>
        /// Nested form keyed by EventoId and a text FechaFuncion. It holds Value items whose Fecha
        /// is a string rather than a DateTime.
        /// </summary>
        public class Group
        {
            public int EventoId { get; set; }
            public string FechaFuncion { get; set; }
            public List<Value> Values { get; set; }
        }

        public class Value
        {
            public int? Cantidad { get; set; }
            public string EventoNombre { get; set; }
            public string Fecha { get; set; }
            public decimal? Monto { get; set; }
            public string Iso { get; set; }
            public string Simbolo { get; set; }           
        }
    }

    /// <summary>
    /// Same flat-plus-nested shape as DashboardTablaPorDia, grouped by Rubro instead of by event.
    /// </summary>
    public class DashboardTablaDesglosadoFuncion
    {
        public int? Cantidad { get; set; }
        public string Rubro { get; set; }
        public DateTime? Fecha { get; set; }
        public string FechaString { get; set; }
        public decimal? Monto { get; set; }
        public string Iso { get; set; }
        public string Simbolo { get; set; }

        public class Group
        {
            public string Rubro { get; set; }
            public List<Value> Values { get; set; }
        }

        public class Value
        {
            public int? Cantidad { get; set; }
            public string Fecha { get; set; }
            public decimal? Monto { get; set; }
            public string Iso { get; set; }
            public string Simbolo { get; set; }
        }
    }


    /// <summary>
    /// Daily rows for one ISO, with one array per kind; each row also repeats its own ISO.
    /// </summary>
    public class VentasDiariasAgrupadasISO
    {
        public string ISO { get; set; }
        public VentasDiariasDashboard[] Donaciones { get; set; }
        public VentasDiariasDashboard[] Streaming { get; set; }
        public VentasDiariasDashboard[] Ticket { get; set; }
    }

    public class VentasPorCanal
    {
        public string Canal { get; set; }
        public int Cantidad { get; set; }
       
    }

    /// <summary>
    /// Canal here holds payment-method rows. VentasPorTipoPagoTotal.Cantidad is a decimal, so it
    /// can carry fractional values.
    /// </summary>
    public class VentasPorTipoPago
    {
        public VentasPorTipoPagoTotal[] Canal { get; set; }
        public string ISO { get; set; }
        public string Simbolo { get; set; }
    }

    public class VentasPorTipoPagoTotal
    {
        public string Metodo { get; set; }
        public decimal Cantidad { get; set; }
    }

    public class VentasPorEventoRecaudacion
    {
        public string Evento { get; set; }
        public bool EnVenta { get; set; }
        public string ISO { get; set; }
        public decimal Recaudacion { get; set; }
    }

    /// <summary>
    /// Porcentaje is stored as set; nothing here derives it from Tickets.
    /// </summary>
    public class VentasPorEventoTicket
    {
        public string Evento { get; set; }
        public decimal Porcentaje { get; set; }
        public bool EnVenta { get; set; }
        public int Tickets { get; set; }

    }

    public class DashboardVentaPorEventos
    {
        public VentasPorEventoTicket[] tickets { get; set; }
        public VentasPorEventoRecaudacion[] recaudacion { get; set; }

    }

    /// <summary>
    /// The four DashboardVentaServicio classes are separate payloads. They hold promocodes and
    /// zones with their ISO list, ticket and availability counts, payment methods for one ISO, and
    /// channels for one ISO.
    /// </summary>
    public class DashboardVentaServicio1
    {
        public DashboardPromocode[] Promocode { get; set; }
        public DashboardTicketsVentasPorZona[] Zonas { get; set; }
        public string[] ISO { get; set; }
        public decimal TotalDescuento { get; set; }
    }

    public class DashboardVentaServicio2
    {
        public int CantidadTickets { get; set; }
        public int CantidadDisponible { get; set; }
    }


    public class DashboardVentaServicio3
    {
        public string ISO { get; set; }
        public VentaMetodosPago[] Metodos { get; set; }
    }

    public class VentaMetodosPago
    {
        public string MetodoPago { get; set; }
        public decimal monto { get; set; }
        public string ISO { get; set; }
    }

    public class DashboardVentaServicio4
    {
        public string ISO { get; set; }
        public VentaCanalesPago[] Canales { get; set; }
    }
    public class VentaCanalesPago
    {
        public string Canal { get; set; }
        public int CantidadTicket { get; set; }
        public decimal monto { get; set; }
        public string ISO { get; set; }
    }

    public class DashboardPromocode
    {
        public string Codigo { get; set; }
        /// <summary>
        /// Descuento is a string, while Total and Monto are decimals.
        /// </summary>
        public string Descuento { get; set; }
        public int Cantidad { get; set; }
        public decimal Total { get; set; }
        public bool Procentual { get; set; }
        public decimal Monto { get; set; }
        public string ISO { get; set; }
    }

    public class DashboardTicketsVentasPorZona
    {
        public string Zona { get; set; }
        public int Tickets { get; set; }
        public decimal Monto { get; set; }
        public TiposEntradaPorZonaBackstage[] tipoEntrada { get; set; }
        public string ISO { get; set; }
        public string ZonaNombreOpcional { get; set; }
        public int ZonaId { get; set; }
        /// <summary>
        /// ZonaPadreId and CantidadTickets are nullable, unlike ZonaId and Tickets.
        /// </summary>
        public int? ZonaPadreId { get; set; }
        public int? CantidadTickets { get; set; }
        /// <summary>
        /// Zona under the name that TiposEntradaPorSeccionParaReportes sets; ComparadorZonaBackstage reads Zona.
        /// </summary>
        public string zona { get { return Zona; } set { Zona = value; } }
    }

    /// <summary>
    /// Carries both local and dollar figures per ticket type. total and totalDolares are stored,
    /// not computed from price and quantity.
    /// </summary>
    public class TiposEntradaPorZonaBackstage
    {
        public int ID { get; set; }
        public string NombreTipoentrada { get; set; }
        public decimal precio { get; set; }
        public string ISO { get; set; }
        public int CantidadTickets { get; set; }
        public decimal total { get; set; }
        public decimal precioDolares { get; set; }
        public decimal totalDolares { get; set; }
    }



}
