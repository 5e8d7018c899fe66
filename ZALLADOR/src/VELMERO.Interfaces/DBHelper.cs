/*
 * Reads sales report data through stored procedures, one call per requested ID, and maps each
 * returned row into a report object. ObtenerDataSeccion gives one DataSeccionReportes per row for
 * each function, and ObtenerDatosTicket gives one DataTicketReportes per row for each
 * FacturaFuncion ID. RetornarDetalleGeneralVenta reuses ObtenerDataSeccion, then filters and
 * totals the rows in memory. Each method creates one DbSqlManager, runs all of its commands on it
 * in turn, and disposes it at the end.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ZALLADOR.General;
using ZALLADOR.Objetos;

namespace VELMERO.Interfaces
{
    /// <summary>
    /// Lecturas de la base de datos para los reportes de venta de SgbReporte.Backstage.cs: las ventas (pagos)
    /// de unas funciones, los tickets de unas ventas (FacturaFuncion) y el resumen por canal y tipo de pago,
    /// con los procedimientos del reporte de ventas (op_GetDataSeccion, op_GetTicketPorZonaTipoEntrada).
    /// </summary>
    public static class DBHelper
    {
        /// <summary>
        /// Read from the configuration on every access; ConfigurationManager gives null for a
        /// missing entry, so a config without InternacionalPruebaConnectionString fails here with a
        /// NullReferenceException.
        /// </summary>
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["InternacionalPruebaConnectionString"].ConnectionString; }
        }

        /// <summary>
        /// Rows are appended in the order of funciones, so a function listed twice appears twice.
        /// An empty array runs no command and returns an empty list, and a null array throws when
        /// the loop starts.
        /// </summary>
        public static List<DataSeccionReportes> ObtenerDataSeccion(int[] funciones)
        {
            var ventas = new List<DataSeccionReportes>();
            using (var db = new DbSqlManager())
                foreach (int funcionID in funciones)
                    using (SqlCommand cmd = db.CreateCommand("op_GetDataSeccion"))
                    {
                        // Only @funcionID changes between calls: the dates always go as null and
                        // @diasDesfaces as 0. The date range of RetornarDetalleGeneralVenta is
                        // applied to the rows afterwards, not through these parameters.
                        db.AddInParameter(cmd, "@fechaIni", DbType.DateTime, null);
                        db.AddInParameter(cmd, "@fechaFin", DbType.DateTime, null);
                        db.AddInParameter(cmd, "@funcionID", DbType.Int32, funcionID);
                        db.AddInParameter(cmd, "@diasDesfaces", DbType.Int32, 0);
                        db.Load(cmd);
                        while (db.Read())
                            ventas.Add(new DataSeccionReportes
                            {
                                FuncionID = funcionID,
                                fecha = db.GetDateTime("ff.Fecha"),
                                funcionfecha = db.GetDateTime("ff.FechaFuncion"),
                                TimeZone = db.GetString("TimeZone"),
                                facturafuncionID = db.GetInteger("FacturaFuncionID"),
                                facturaID = db.GetInteger("FacturaID"),
                                eventoID = db.GetInteger("EventoID"),
                                nombreEvento = db.GetString("EventoNombre"),
                                email = db.GetString("Email"),
                                Order = db.GetInteger("Order").ToString(),
                                nombreCliente = db.GetString("PrimerNombre") + " " + db.GetString("PrimerApellido"),
                                pagoID = db.GetInteger("PagoID"),
                                transaccionID = db.GetInteger("TransaccionID"),
                                TipoPagoID = db.GetInteger("tipopagoid"),
                                TipoPagonombre = db.GetString("NombreTipoPago"),
                                montoPago = db.GetDecimal("Monto"),
                                codigo = db.GetString("codigo"),
                                cupon = db.GetBoolean("Cupon"),
                                tipoEntradaHabilitada = db.GetBoolean("TipoEntradaHabilitada"),
                                Canal = db.GetString("Canal"),
                                CanalEspañol = db.GetString("CanalEspanol"),
                                Tarjeta = db.GetString("Tarjeta"),
                                MerchantTransactionID = db.GetString("CodigoAutorizacion")
                            });
                    }
            return ventas;
        }

        public static List<DataTicketReportes> ObtenerDatosTicket(int[] facturasFunciones)
        {
            var tickets = new List<DataTicketReportes>();
            using (var db = new DbSqlManager())
                foreach (int facturaFuncionID in facturasFunciones)
                    using (SqlCommand cmd = db.CreateCommand("op_GetTicketPorZonaTipoEntrada"))
                    {
                        db.AddInParameter(cmd, "@facturaFuncionID", DbType.Int32, facturaFuncionID);
                        db.AddInParameter(cmd, "@funcionID", DbType.Int32, 0);
                        db.Load(cmd);
                        while (db.Read())
                            tickets.Add(new DataTicketReportes
                            {
                                ID = db.GetInteger("ID"),
                                FacturaFuncionID = db.GetInteger("FacturaFuncionID"),
                                FuncionID = db.GetInteger("FuncionID"),
                                TipoEntradaID = db.GetInteger("TipoEntradaID"),
                                tipoEntradaNombre = db.GetString("TipoEntradaNombre"),
                                Zona = db.GetString("ZonaNombre"),
                                puesto = db.GetString("Puesto"),
                                Precio = db.GetDecimal("Precio"),
                                fecha = db.GetDateTime("ff.Fecha"),
                                funcionfecha = db.GetDateTime("ff.FechaFuncion"),
                                TimeZone = db.GetString("TimeZone"),
                                Order = db.GetInteger("Order").ToString(),
                                ISO = db.GetString("ISO"),
                                status = db.GetString("Status"),
                                nombreCliente = db.GetString("PrimerNombre") + " " + db.GetString("PrimerApellido")
                            });
                    }
            return tickets;
        }

        /// <summary>
        /// La base de datos no guarda checklists de las compras, así que ninguna venta tiene preguntas.
        /// </summary>
        public static List<FChecklistReportDTO> ObtenerChecklistFromReportDTO(int facturaFuncionID)
        {
            // Every call returns a new empty list, so a caller may add to it without affecting the
            // result of another call.
            return new List<FChecklistReportDTO>();
        }

        /// <summary>
        /// Las ventas de las funciones entre desde y hasta (de ese correo, si se da) por canal y tipo de pago:
        /// cuántas ventas y cuánto se pagó.
        /// </summary>
        public static List<DetalleGeneralVenta> RetornarDetalleGeneralVenta(int[] funciones, string email, int paisID, DateTime desde, DateTime hasta)
        {
            // All rows of every function are loaded, then filtered in memory. Both bounds are
            // inclusive and compare full timestamps, so a hasta at midnight leaves out that day's
            // later sales. Email must match exactly, case included, and a null or empty email
            // keeps every buyer. Groups split on channel, payment type ID and payment type name.
            // CantidadTickets counts distinct facturafuncionID values, so one sale paid as 30 and
            // 20 in the same group gives CantidadTickets 1 and MontoTotal 50.
            return ObtenerDataSeccion(funciones)
                .Where(v => v.fecha >= desde && v.fecha <= hasta && (string.IsNullOrEmpty(email) || v.email == email))
                .GroupBy(v => new { v.Canal, v.TipoPagoID, v.TipoPagonombre })
                .Select(g => new DetalleGeneralVenta
                {
                    Canal = g.Key.Canal,
                    ID = g.Key.TipoPagoID,
                    Nombre = g.Key.TipoPagonombre,
                    CantidadTickets = g.Select(v => v.facturafuncionID).Distinct().Count(),
                    MontoTotal = g.Sum(v => v.montoPago)
                }).ToList();
        }
    }
}
