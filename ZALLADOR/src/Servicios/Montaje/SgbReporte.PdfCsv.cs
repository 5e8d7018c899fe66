/*
 * Builds sales reports for a set of funciones as PDF or CSV, served as a WCF POST operation. The
 * entry method converts the requested dates from UTC to server local time. It then picks one of
 * four builders from formato and from whether firmados is set. Each builder opens one DbSqlManager
 * and loads payment types, the company name and the funciones into a DataReporteVentas. For each
 * funcion it adds one grouped row plus section and ticket rows, then filters sections by user code
 * and hands the object to a DataReporteVentas render method. Failures come back as a ResultadoWeb
 * with Codigo 0 and the exception message.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using System.Web.Http;
using MailMessage = System.Net.Mail.MailMessage;
using System.Data.SqlClient;
using System.Data;
using static ZALLADOR.Objetos.Enumeraciones;
using ZALLADOR.General;
using System.ServiceModel.Web;

namespace ZALLADOR.Servicios.Montaje
{
	public partial class SgbReporte
	{
		/// <summary>
		/// One NLog logger shared by every instance of the partial class, used by the entry point
		/// and by the FaultException handlers of the builders.
		/// </summary>
		private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		#region GENERAR REPORTE 
		// OP 7761 INICIO
		[OperationContract, WebInvoke(UriTemplate = "GenerarReportePdfVentasCsv", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare)]
		public ResultadoWeb GenerarReportePdfVentasCsv(DataParaReporteVentas data)
		{
			// OP 7761 FIN
			string trace = "";
			// The builders catch their own exceptions, so these handlers mainly see failures from
			// reading data or converting the dates, such as a null request body.
			try
			{
				// trace names the last step reached so the log says where a failure happened; it
				// is only ever set to this one value, so every logged failure reports this step.
				trace = "Obtengo fechas";
				// ConvertTimeFromUtc treats an Unspecified-kind value as UTC and shifts it to the
				// server's local zone; a value of Kind Local makes it throw ArgumentException,
				// which ends in the generic catch below.
				DateTime desde = TimeZoneInfo.ConvertTimeFromUtc(data.fechaDesde, TimeZoneInfo.Local);
				DateTime hasta = TimeZoneInfo.ConvertTimeFromUtc(data.fechaHasta, TimeZoneInfo.Local);
				// formato is compared with the int values of FormatoReporte; firmados only chooses
				// between the plain builders and the promo-code/courtesy builders, and any
				// non-empty string picks the latter whatever its content.
				switch (data.formato)
				{
					// PDF goes to CrearReportePdfVentas or CrearReportePdfVentasFirmados, which
					// differ in the stored procedures they query and the render method they call.
					case (int)FormatoReporte.PDF:
						// OP 7761 INICIO
						if(string.IsNullOrEmpty(data.firmados))
						// OP 7761 FIN
							return CrearReportePdfVentas(data.funciones, desde, hasta, data.funcionesUsuario);
						// OP 7761 INICIO
						else
							return CrearReportePdfVentasFirmados(data.funciones, desde, hasta, data.funcionesUsuario, data.promocodes, data.checkin);
						// OP 7761 FIN
					case (int)FormatoReporte.EXCEL:
						// OP 7761 INICIO
						if (string.IsNullOrEmpty(data.firmados))
						// OP 7761 FIN
							return CrearReporteCsvVentas(data.funciones, desde, hasta, data.funcionesUsuario);
						// OP 7761 INICIO
						else
							return CrearReporteCsvVentasFirmados(data.funciones, desde, hasta, data.funcionesUsuario, data.promocodes, data.checkin);
						// OP 7761 FIN
					default:
						// Any other formato returns null rather than a Codigo 0 result, so the
						// caller gets no ResultadoWeb at all.
						return null;
				}
			}
			catch (FaultException e)
			{
				// FaultException is logged with its Code and Reason, while the caller only
				// receives e.Message.
				logger.Error("Trace {0}  Codigo {1}  Mensaje {2}", trace, e.Code, e.Reason);
				return new ResultadoWeb { Codigo = 0, Mensaje = e.Message };
			}
			catch (Exception ex)
			{
				// Other exceptions are logged with the message only, without a stack trace.
				logger.Error("Trace {0}  Mensaje {1}", trace, ex.Message);
				return new ResultadoWeb { Codigo = 0, Mensaje = ex.Message };
			}
		}

		/// <summary>
		/// Builds the plain sales PDF. It loads payment types, the company name and the funciones.
		/// For each funcion it adds a grouped row, the section rows from op_GetDataSeccion and the
		/// ticket rows. Sections are then filtered by the user code and everything is passed to
		/// DataReporteVentas.CrearPdf. Any exception becomes a Codigo 0 result.
		/// </summary>
		public ResultadoWeb CrearReportePdfVentas(int[] funciones, DateTime desde, DateTime hasta, List<int> funcionesUsuario)
		{

			try
			{

				// data accumulates TipoPagos, Empresa, Funciones, DataIgrupadas, DataSeccion and
				// DataTickets; CrearPdf later reads them all from this one object.
				DataReporteVentas data = new DataReporteVentas();
				// When both lists are given, funcionesUsuario wins: funciones [1,2] with
				// funcionesUsuario [3] reports only funcion 3. If both are null, ToList throws
				// ArgumentNullException and the catch returns Codigo 0.
				if (funcionesUsuario != null)
				{
					funciones = funcionesUsuario.ToArray();
				}
				else if (funcionesUsuario == null)
				{
					funcionesUsuario = funciones.ToList();
				}

				DateTime hastaMasUnDia = hasta;

				// A single DbSqlManager runs every query in sequence; each Load replaces the rows
				// that Read and the Get calls walk, so a result must be fully consumed before the
				// next command is loaded.
				using (DbSqlManager db = new DbSqlManager())
				{

					// op_getTipoPago takes no parameters, and every row it returns becomes one
					// TipoPagosParaReportes.
					using (SqlCommand cmd = db.CreateCommand("op_getTipoPago"))
					{
						db.Load(cmd);

						while (db.Read())
						{
							data.TipoPagos.Add(new TipoPagosParaReportes
							{
								ID = db.GetInteger("TipoPagoID"),
								Nombre = db.GetString("Nombre"),
							});
						}
					}

					using (SqlCommand cmd = db.CreateCommand("op_getEmpresa"))
					{

						db.Load(cmd);
						// Only the first row is read; with no rows, Empresa keeps whatever value
						// DataReporteVentas starts with.
						if (db.Read())
						{
							data.Empresa = db.GetString("Nombre").ToString();
						}
					}

					// The ids travel as one comma-separated string, e.g. [12, 15, 40] becomes
					// "12,15,40"; an empty list sends an empty string.
					string funcionesDistintas = string.Join(",", funcionesUsuario.ToArray());

					using (SqlCommand cmd = db.CreateCommand("op_GetFunciones"))
					{
						db.AddInParameter(cmd, "@FuncionesDistintas", DbType.String, funcionesDistintas);

						db.Load(cmd);
						while (db.Read())
						{
							// One DataFuncionesReportes per returned row, in the order the
							// procedure returns them, which is also the order the loop below
							// follows.
							data.Funciones.Add(new DataFuncionesReportes
							{

								ID = db.GetInteger("FuncionID"),
								FechaIni = db.GetDateTime("FechaIni"),
								EspectaculoNombre = db.GetString("espectaculoNombre"),
								RecintoNombre = db.GetString("recintoNombre"),
								Vendidas = db.GetInteger("vendidas"),
								TotalFuncion = db.GetInteger("total"),
								DisponiblesCapacidad = db.GetInteger("disponibles"),
								TotalVendido = db.GetInteger("TotalVendido"),
								espacios = db.GetString("espacios"),
								TimeZone = db.GetString("timeZone"),
							});
						}
					}

					// cont is never changed from 0, so the check inside the loop holds for every
					// funcion.
					int cont = 0;
					// desface is sent to op_GetDataSeccion as @diasDesfaces.
					int desface = 0;
					foreach (DataFuncionesReportes funcion in data.Funciones)
					{
						// FindSystemTimeZoneById throws when the stored timeZone id is unknown to
						// the server, which aborts the whole report into a Codigo 0 result.
						string fecha = Comun.DateTimeWithZone(funcion.FechaIni, TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZone)).ToString("dd'/'MM'/'yyyy");
						if (cont < data.Funciones.Count)
						{
							// In this builder desface is just the day of month of FechaIni, e.g. a
							// funcion starting on the 20th sends 20; the CSV builders subtract the
							// day of desde instead.
							desface = ((DateTime)funcion.FechaIni).Day;

							// The quoted slashes in the format keep a literal '/' whatever the
							// current culture's date separator, so day 5 of month 3 prints as
							// 05/03/ followed by the four-digit year.
							data.DataIgrupadas.Add(new DataIgrupadaParaReportes // por funcion seccion etc
							{
								Fecha = Comun.DateTimeWithZone(funcion.FechaIni, TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZone)).ToString("dd'/'MM'/'yyyy"),
								EspectaculoNombre = funcion.EspectaculoNombre,
								RecintoNombre = funcion.RecintoNombre,
								totalFuncion = funcion.TotalFuncion,
								totalVendidas = funcion.Vendidas,
								TotalDisponibles = funcion.DisponiblesCapacidad,
								totalAcumuladoVendido = funcion.TotalVendido,
								funcionID = funcion.ID
							});

							// Each row this procedure returns becomes one DataSeccionReportes for
							// the current funcion, tagged with the funcion's TimeZone.
							using (SqlCommand cmd = db.CreateCommand("op_GetDataSeccion"))
							{
								db.AddInParameter(cmd, "@fechaIni", DbType.DateTime, funcion.FechaIni);
								db.AddInParameter(cmd, "@fechaFin", DbType.DateTime, funcion.FechaIni);// Y op 16/01 Se agregar para que busque todas las ventas de la función
								// The funcion id, not the list from the request, is what ties
								// these rows to the current funcion.
								db.AddInParameter(cmd, "@funcionID", DbType.Int32, funcion.ID);
								db.AddInParameter(cmd, "@diasDesfaces", DbType.Int32, desface); // esto tambien es medio feo
								db.Load(cmd);

								while (db.Read())
								{
									DataSeccionReportes itemSeccion = data.DataSeccion.FirstOrDefault(ddf => ddf.Fecha == db.GetDateTime("ff.FechaFuncion"));

									// Precio is fixed at 0 while the row's Precio column goes to
									// TipoEntradaPrecio; nombreCliente is first name, a space char
									// and last name joined into one string.
									data.DataSeccion.Add(new DataSeccionReportes
									{

										Order = db.GetInteger("Order").ToString(),
										facturafuncionID = db.GetInteger("FacturaFuncionID"), // aqui ya tenemos las facturas funciones por dia , donde se haran las ventas.
										TimeZone = funcion.TimeZone,
										esInvitacion = db.GetBoolean("esInvitacion"),
										funcionfecha = db.GetDateTime("ff.FechaFuncion"),
										facturaID = db.GetInteger("FacturaID"),
										fecha = db.GetDateTime("ff.Fecha"),
										PromoCodeID = db.GetInteger("promocodeID"),
										Precio = 0,
										ZonaNombre = db.GetString("ZonaNombre"),
										tipoEntradaNombre = db.GetString("TipoEntradaNombre"),
										// TipoEntradaPrecio
										TipoEntradaPrecio = db.GetDecimal("Precio"),
										TipoEntradaID = db.GetInteger("TipoEntradaID"),
										codigo = db.GetString("codigo"),
										TipoPagoID = db.GetInteger("tipopagoid"),
										CodAutorizacion = db.GetString("CodigoAutorizacion"),
										tpID = db.GetString("tpID"),
										montoPago = db.GetDecimal("Monto"),
										descripcionTipoPago = db.GetString("NombreTipoPago"),
										nombreCliente = db.GetString("PrimerNombre") + ' ' + db.GetString("PrimerApellido")
										,
										rut = db.GetString("Rut"),
										codigopromocode = db.GetString("codigopromocode"),
										usuarioNombre = db.GetString("Usuario"),
										codigoTransaccion = db.GetString("CodigoInterno"),
									});
								}
							}
						}

						// The ticket query runs for every funcion, outside the cont block, keyed
						// by funcion.FacturaID and funcion.ID.
						using (SqlCommand cmd = db.CreateCommand("op_GetTicketPorZonaTipoEntrada"))
						{
							db.AddInParameter(cmd, "@facturaFuncionID", DbType.Int32, funcion.FacturaID);
							db.AddInParameter(cmd, "@funcionID", DbType.Int32, funcion.ID);
							db.Load(cmd);

							while (db.Read())
							{
								// Precio falls back to PrecioEntrada only when Precio is exactly
								// 0, e.g. Precio 0 and PrecioEntrada 15000 gives 15000.
								// FechaFuncion is shifted with the server's local zone here, and
								// FacturaID, facturafuncionID and FacturaFuncionID all take the
								// FacturaFuncionID column.
								data.DataTickets.Add(new DataTicketReportes
								{
									ID = db.GetInteger("ID"),
									puesto = db.GetString("Puesto"),
									tipoEntradaNombre = db.GetString("TipoEntradaNombre"),
									Zona = db.GetString("ZonaNombre"),
									Precio = db.GetDecimal("Precio") != 0 ? db.GetDecimal("Precio") : db.GetDecimal("PrecioEntrada"),
									TipoEntradaID = db.GetInteger("TipoEntradaID"),
									Fecha = db.GetDateTime("ff.Fecha")
						,
									FechaFuncion = Comun.DateTimeWithZone(db.GetDateTime("ff.FechaFuncion"), TimeZoneInfo.Local)
						,
									FacturaID = db.GetInteger("FacturaFuncionID"),
									facturafuncionID = db.GetInteger("FacturaFuncionID"),
									FacturaFuncionID = db.GetInteger("FacturaFuncionID"),
									FuncionID = db.GetInteger("FuncionID"),
									nombreCliente = db.GetString("PrimerNombre") + ' ' + db.GetString("PrimerApellido"),
									rut = db.GetString("Rut"),
									codigoPersona = db.GetString("Codigo"),
									tiponombre = db.GetString("TipoNombre"),
									canalventa = db.GetString("CanalVenta"),
									usuarioFuncionID = db.GetInteger("UsuarioID"),
									usuarioNombre = db.GetString("UsuarioNombre"),
									canal = db.GetString("Canal"),
									canalID = db.GetInteger("canalid"),

								});
							}
						}

					} //cierre foreach


				}
				#region whereClauseUsuario

				// data.Usuario is not set in this method, so the filter depends on what
				// DataReporteVentas sets up; a null Usuario throws here and the report becomes
				// Codigo 0.
				if (data.Usuario.codigo != null)
				{

					// Only DataSeccion is narrowed to entries whose codigo is contained in
					// data.Usuario.codigo; DataTickets and DataIgrupadas keep all their rows.
					if (data.Usuario.codigo.Length != 0)
						data.DataSeccion = data.DataSeccion.Where(x => data.Usuario.codigo.Contains(x.codigo)).ToList();

				}

				#endregion

				// desde and hasta are the local times produced by the entry point; the last
				// argument is the fixed value 1.
				return data.CrearPdf(desde, hasta, funcionesUsuario, 1);
			}
			catch (FaultException e)
			{
				// Only FaultException is logged here, with an empty message text plus the
				// exception.
				logger.Error("", e);
				return new ResultadoWeb { Codigo = 0, Mensaje = e.Message };
			}
			catch (Exception ex)
			{
				// Other exceptions are not logged by this builder; only their message reaches the
				// caller.
				return new ResultadoWeb { Codigo = 0, Mensaje = ex.Message };
			}
		}

		/// <summary>
		/// Builds the plain sales CSV with the same loading steps as CrearReportePdfVentas, except
		/// in four places. desface is measured from desde. A section row whose date already has an
		/// entry is added as a copy of that entry. Ticket FechaFuncion uses the funcion's own zone.
		/// usuarioNombre reads the Usuario column. The result comes from
		/// DataReporteVentas.CrearCsv.
		/// </summary>
		public ResultadoWeb CrearReporteCsvVentas(int[] funciones, DateTime desde, DateTime hasta, List<int> funcionesUsuario)
		{
			
			try
			{
				DataReporteVentas data = new DataReporteVentas();

				// Same list precedence as the PDF builder: funcionesUsuario replaces funciones
				// when present, and both null ends in Codigo 0.
				if (funcionesUsuario != null)
				{
					funciones = funcionesUsuario.ToArray();
				}
				else if (funcionesUsuario == null)
				{
					funcionesUsuario = funciones.ToList();
				}

				// Data loading runs inside this using; the connection is released before filtering
				// and CSV generation, which work on memory only.
				using (DbSqlManager db = new DbSqlManager())
				{

					using (SqlCommand cmd = db.CreateCommand("op_getTipoPago"))
					{
						db.Load(cmd);

						while (db.Read())
						{
							data.TipoPagos.Add(new TipoPagosParaReportes
							{
								ID = db.GetInteger("TipoPagoID"),
								Nombre = db.GetString("Nombre"),
							});
						}
					}

					using (SqlCommand cmd = db.CreateCommand("op_getEmpresa"))
					{

						db.Load(cmd);
						if (db.Read())
						{
							data.Empresa = db.GetString("Nombre").ToString();
						}
					}



					// Joined the same way as for the PDF, e.g. [7, 9] sends "7,9".
					string funcionesDistintas = string.Join(",", funcionesUsuario.ToArray());

					using (SqlCommand cmd = db.CreateCommand("op_GetFunciones"))
					{
						db.AddInParameter(cmd, "@FuncionesDistintas", DbType.String, funcionesDistintas);

						db.Load(cmd);
						while (db.Read())
						{
							data.Funciones.Add(new DataFuncionesReportes
							{

								ID = db.GetInteger("FuncionID"),
								FechaIni = db.GetDateTime("FechaIni"),
								EspectaculoNombre = db.GetString("espectaculoNombre"),
								RecintoNombre = db.GetString("recintoNombre"),
								Vendidas = db.GetInteger("vendidas"),
								TotalFuncion = db.GetInteger("total"),
								DisponiblesCapacidad = db.GetInteger("disponibles"),
								TotalVendido = db.GetInteger("TotalVendido"),
								espacios = db.GetString("espacios"),
								TimeZone = db.GetString("timeZone"),
							});
						}
					}

					int cont = 0;
					var desface = 0;
					foreach (DataFuncionesReportes funcion in data.Funciones)
					{
						string fecha = Comun.DateTimeWithZone(funcion.FechaIni, TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZone)).ToString("dd'/'MM'/'yyyy");
						if (cont < data.Funciones.Count)
						{
							// desface here is the difference in day of month, e.g. FechaIni on the
							// 20th and desde on the 15th gives 5. Because only Day is compared,
							// FechaIni on the 2nd with desde on the 28th gives -26.
							desface = (((DateTime)funcion.FechaIni).Day - desde.Day);
							data.DataIgrupadas.Add(new DataIgrupadaParaReportes // por funcion seccion etc
							{
								Fecha = Comun.DateTimeWithZone(funcion.FechaIni, TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZone)).ToString("dd'/'MM'/'yyyy"),
								EspectaculoNombre = funcion.EspectaculoNombre,
								RecintoNombre = funcion.RecintoNombre,
								totalFuncion = funcion.TotalFuncion,
								totalVendidas = funcion.Vendidas,
								TotalDisponibles = funcion.DisponiblesCapacidad,
								totalAcumuladoVendido = funcion.TotalVendido,
								funcionID = funcion.ID
							});

							// Same section query and parameters as the PDF builder apart from the
							// desface value.
							using (SqlCommand cmd = db.CreateCommand("op_GetDataSeccion"))
							{
								db.AddInParameter(cmd, "@fechaIni", DbType.DateTime, funcion.FechaIni);
								db.AddInParameter(cmd, "@fechaFin", DbType.DateTime, funcion.FechaIni); // Y op 16/01 Se agregar para que busque todas las ventas de la función
								db.AddInParameter(cmd, "@funcionID", DbType.Int32, funcion.ID);
								db.AddInParameter(cmd, "@diasDesfaces", DbType.Int32, desface);
								db.Load(cmd);

								while (db.Read())
								{

									// The lookup compares each existing entry's Fecha with the
									// row's ff.FechaFuncion, reading that column again from the
									// current row for every entry compared.
									DataSeccionReportes itemSeccion = data.DataSeccion.FirstOrDefault(ddf => ddf.Fecha == db.GetDateTime("ff.FechaFuncion"));
									//si no lo encuentra crea uno nuevo.
									if (itemSeccion is null)
									{
										// When no entry matches, the new entry is built from the
										// current row's columns exactly as in the PDF builder.
										data.DataSeccion.Add(new DataSeccionReportes
										{

											Order = db.GetInteger("Order").ToString(),
											facturafuncionID = db.GetInteger("FacturaFuncionID"), // aqui ya tenemos las facturas funciones por dia , donde se haran las ventas.
											TimeZone = funcion.TimeZone,
											esInvitacion = db.GetBoolean("esInvitacion"),
											funcionfecha = db.GetDateTime("ff.FechaFuncion"),
											facturaID = db.GetInteger("FacturaID"),
											fecha = db.GetDateTime("ff.Fecha"),
											PromoCodeID = db.GetInteger("promocodeID"),
											Precio = 0,
											ZonaNombre = db.GetString("ZonaNombre"),
											tipoEntradaNombre = db.GetString("TipoEntradaNombre"),
											// TipoEntradaPrecio
											TipoEntradaPrecio = db.GetDecimal("Precio"),
											TipoEntradaID = db.GetInteger("TipoEntradaID"),
											codigo = db.GetString("codigo"),
											TipoPagoID = db.GetInteger("tipopagoid"),
											CodAutorizacion = db.GetString("CodigoAutorizacion"),
											tpID = db.GetString("tpID"),
											montoPago = db.GetDecimal("Monto"),
											descripcionTipoPago = db.GetString("NombreTipoPago"),
											nombreCliente = db.GetString("PrimerNombre") + ' ' + db.GetString("PrimerApellido")
											,
											rut = db.GetString("Rut"),
											codigopromocode = db.GetString("codigopromocode"),
											usuarioNombre = db.GetString("Usuario"),
											codigoTransaccion = db.GetString("CodigoInterno"),

										});
									}
									else
									{
										// When an entry matches, the new entry copies that matched
										// entry's fields rather than the current row's. Later rows
										// for the same date therefore repeat its values; only
										// TimeZone comes from the current funcion.
										DataSeccionReportes newItem = new DataSeccionReportes();
										newItem.Order = itemSeccion.Order;
										newItem.facturafuncionID = itemSeccion.facturafuncionID; // aqui ya tenemos las facturas funciones por dia , donde se haran las ventas.
										newItem.TimeZone = funcion.TimeZone;
										newItem.esInvitacion = itemSeccion.esInvitacion;
										// funcionfecha takes the matched entry's Fecha, not its
										// funcionfecha.
										newItem.funcionfecha = Convert.ToDateTime(itemSeccion.Fecha);
										newItem.facturaID = Convert.ToInt32(itemSeccion.facturaID);
										newItem.fecha = Convert.ToDateTime(itemSeccion.fecha);
										newItem.PromoCodeID = Convert.ToInt32(itemSeccion.PromoCodeID);
										newItem.Precio = itemSeccion.Precio;
										newItem.ZonaNombre = itemSeccion.ZonaNombre;
										newItem.tipoEntradaNombre = itemSeccion.tipoEntradaNombre;
										// TipoEntradaPrecio
										newItem.TipoEntradaPrecio = itemSeccion.TipoEntradaPrecio;
										newItem.TipoEntradaID = Convert.ToInt32(itemSeccion.TipoEntradaID);
										newItem.codigo = itemSeccion.codigo;
										newItem.TipoPagoID = Convert.ToInt32(itemSeccion.TipoPagoID);
										newItem.CodAutorizacion = itemSeccion.CodAutorizacion;
										newItem.tpID = itemSeccion.tpID;
										newItem.montoPago = itemSeccion.montoPago;

										newItem.descripcionTipoPago = itemSeccion.descripcionTipoPago;
										newItem.nombreCliente = itemSeccion.nombreCliente;
										newItem.rut = itemSeccion.rut;
										newItem.codigopromocode = itemSeccion.codigopromocode;
										newItem.usuarioNombre = itemSeccion.usuarioNombre;
										newItem.codigoTransaccion = itemSeccion.codigoTransaccion;

										data.DataSeccion.Add(newItem);
									}


								}
							}
						}

						// Same ticket procedure and parameters as the PDF builder, run once per
						// funcion.
						using (SqlCommand cmd = db.CreateCommand("op_GetTicketPorZonaTipoEntrada"))
						{
							db.AddInParameter(cmd, "@facturaFuncionID", DbType.Int32, funcion.FacturaID);
							db.AddInParameter(cmd, "@funcionID", DbType.Int32, funcion.ID);


							db.Load(cmd);

							while (db.Read())
							{
								// Unlike the PDF builders, FechaFuncion is shifted with the
								// funcion's own zone, and usuarioNombre comes from the Usuario
								// column rather than UsuarioNombre.
								data.DataTickets.Add(new DataTicketReportes
								{
									ID = db.GetInteger("ID"),
									puesto = db.GetString("Puesto"),
									tipoEntradaNombre = db.GetString("TipoEntradaNombre"),
									Zona = db.GetString("ZonaNombre"),
									Precio = db.GetDecimal("Precio") != 0 ? db.GetDecimal("Precio") : db.GetDecimal("PrecioEntrada"),
									TipoEntradaID = db.GetInteger("TipoEntradaID"),
									Fecha = db.GetDateTime("ff.Fecha")
					,
									FechaFuncion = Comun.DateTimeWithZone(db.GetDateTime("ff.FechaFuncion"), TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZone))
					,
									FacturaID = db.GetInteger("FacturaFuncionID"),
									facturafuncionID = db.GetInteger("FacturaFuncionID"),
									FacturaFuncionID = db.GetInteger("FacturaFuncionID"),
									FuncionID = db.GetInteger("FuncionID"),
									nombreCliente = db.GetString("PrimerNombre") + ' ' + db.GetString("PrimerApellido"),
									rut = db.GetString("Rut"),
									codigoPersona = db.GetString("Codigo"),
									tiponombre = db.GetString("TipoNombre"),
									canalventa = db.GetString("CanalVenta"),
									usuarioFuncionID = db.GetInteger("UsuarioID"),
									usuarioNombre = db.GetString("Usuario"),
									canal = db.GetString("Canal"),
									canalID = db.GetInteger("canalid"),

								});
							}
						}

					} //cierre foreach


				}


				#region whereClauseUsuario

				// Same user-code filter as the PDF builder; tickets stay unfiltered.
				if (data.Usuario.codigo != null)
				{
					if (data.Usuario.codigo.Length != 0)
						data.DataSeccion = (data.DataSeccion.Where(x => data.Usuario.codigo.Contains(x.codigo))).ToList();

				}


				#endregion

				// CrearCsv receives the local dates and the effective funcion list.
				return data.CrearCsv(desde, hasta, funcionesUsuario);

			}
			catch (FaultException e)
			{
				// Only FaultException is logged; every exception returns Codigo 0 with its
				// message.
				logger.Error("", e);
				return new ResultadoWeb { Codigo = 0, Mensaje = e.Message };
			}
			catch (Exception ex)
			{
				return new ResultadoWeb { Codigo = 0, Mensaje = ex.Message };
			}
		}
		public ResultadoWeb CrearReportePdfVentasFirmados(int[] funciones, DateTime desde, DateTime hasta, List<int> funcionesUsuario, string promoscodes, string cheked)
		{

			try
			{

				DataReporteVentas data = new DataReporteVentas();
				if (funcionesUsuario != null)
				{
					funciones = funcionesUsuario.ToArray();
				}
				else if (funcionesUsuario == null)
				{
					funcionesUsuario = funciones.ToList();
				}

				DateTime hastaMasUnDia = hasta;

				// codigoDistintos is the same string as promoscodes, passed as-is with no
				// splitting or validation here.
				string codigoDistintos = promoscodes;
				using (DbSqlManager db = new DbSqlManager())
				{

					using (SqlCommand cmd = db.CreateCommand("op_getTipoPago"))
					{
						db.Load(cmd);

						while (db.Read())
						{
							data.TipoPagos.Add(new TipoPagosParaReportes
							{
								ID = db.GetInteger("TipoPagoID"),
								Nombre = db.GetString("Nombre"),
							});
						}
					}

					using (SqlCommand cmd = db.CreateCommand("op_getEmpresa"))
					{

						db.Load(cmd);
						if (db.Read())
						{
							data.Empresa = db.GetString("Nombre").ToString();
						}
					}

					// As in the other builders, the funcion ids reach op_GetFunciones as one
					// comma-separated string.
					string funcionesDistintas = string.Join(",", funcionesUsuario.ToArray());

					using (SqlCommand cmd = db.CreateCommand("op_GetFunciones"))
					{
						db.AddInParameter(cmd, "@FuncionesDistintas", DbType.String, funcionesDistintas);

						db.Load(cmd);
						while (db.Read())
						{
							data.Funciones.Add(new DataFuncionesReportes
							{

								ID = db.GetInteger("FuncionID"),
								FechaIni = db.GetDateTime("FechaIni"),
								EspectaculoNombre = db.GetString("espectaculoNombre"),
								RecintoNombre = db.GetString("recintoNombre"),
								Vendidas = db.GetInteger("vendidas"),
								TotalFuncion = db.GetInteger("total"),
								DisponiblesCapacidad = db.GetInteger("disponibles"),
								TotalVendido = db.GetInteger("TotalVendido"),
								espacios = db.GetString("espacios"),
								TimeZone = db.GetString("timeZone"),
							});
						}
					}

					int cont = 0;
					int desface = 0;
					foreach (DataFuncionesReportes funcion in data.Funciones)
					{
						string fecha = Comun.DateTimeWithZone(funcion.FechaIni, TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZone)).ToString("dd'/'MM'/'yyyy");
						if (cont < data.Funciones.Count)
						{
							// As in the plain PDF builder, desface is the day of month of
							// FechaIni, not a difference from desde.
							desface = ((DateTime)funcion.FechaIni).Day;

							data.DataIgrupadas.Add(new DataIgrupadaParaReportes // por funcion seccion etc
							{
								Fecha = Comun.DateTimeWithZone(funcion.FechaIni, TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZone)).ToString("dd'/'MM'/'yyyy"),
								EspectaculoNombre = funcion.EspectaculoNombre,
								RecintoNombre = funcion.RecintoNombre,
								totalFuncion = funcion.TotalFuncion,
								totalVendidas = funcion.Vendidas,
								TotalDisponibles = funcion.DisponiblesCapacidad,
								totalAcumuladoVendido = funcion.TotalVendido,
								funcionID = funcion.ID
							});

							// This procedure takes the promo-code string and the option on top of
							// the four plain parameters. Its rows supply a ready nombreCliente
							// column and a Firmados count.
							using (SqlCommand cmd = db.CreateCommand("op_GetDataSeccionPromoCodeCortesia"))
							{
								db.AddInParameter(cmd, "@fechaIni", DbType.DateTime, funcion.FechaIni);
								db.AddInParameter(cmd, "@fechaFin", DbType.DateTime, funcion.FechaIni);// Y op 16/01 Se agregar para que busque todas las ventas de la función
								db.AddInParameter(cmd, "@funcionID", DbType.Int32, funcion.ID);
								db.AddInParameter(cmd, "@diasDesfaces", DbType.Int32, desface); // esto tambien es medio feo
								db.AddInParameter(cmd, "@codigopromocode", DbType.String, codigoDistintos); // esto tambien es medio feo
								db.AddInParameter(cmd, "@opcion", DbType.String, cheked); // esto tambien es medio feo
								db.Load(cmd);

								while (db.Read())
								{

									// Every row is added as a new entry; this builder has no date
									// lookup or copying.
									data.DataSeccion.Add(new DataSeccionReportes
									{

										Order = db.GetInteger("Order").ToString(),
										facturafuncionID = db.GetInteger("FacturaFuncionID"), // aqui ya tenemos las facturas funciones por dia , donde se haran las ventas.
										TimeZone = funcion.TimeZone,
										esInvitacion = db.GetBoolean("esInvitacion"),
										funcionfecha = db.GetDateTime("ff.FechaFuncion"),
										facturaID = db.GetInteger("FacturaID"),
										fecha = db.GetDateTime("ff.Fecha"),
										PromoCodeID = db.GetInteger("promocodeID"),
										Precio = 0,
										ZonaNombre = db.GetString("ZonaNombre"),
										tipoEntradaNombre = db.GetString("TipoEntradaNombre"),
										// TipoEntradaPrecio
										TipoEntradaPrecio = db.GetDecimal("Precio"),
										TipoEntradaID = db.GetInteger("TipoEntradaID"),
										codigo = db.GetString("codigo"),
										TipoPagoID = db.GetInteger("tipopagoid"),
										CodAutorizacion = db.GetString("CodigoAutorizacion"),
										tpID = db.GetString("tpID"),
										montoPago = db.GetDecimal("Monto"),
										descripcionTipoPago = db.GetString("NombreTipoPago"),
										nombreCliente = db.GetString("nombreCliente")
										,
										rut = db.GetString("Rut"),
										codigopromocode = db.GetString("codigopromocode"),
										usuarioNombre = db.GetString("Usuario"),
										codigoTransaccion = db.GetString("CodigoInterno"),
										Firmados = db.GetInteger("Firmados"),
									});
								}
							}
						}
						// The ticket query gets the same promo-code and option filters as the
						// section query, so both lists are narrowed alike.
						using (SqlCommand cmd = db.CreateCommand("op_GetTicketPorZonaTipoEntradaPromoCodeCortesia"))
						{
							db.AddInParameter(cmd, "@facturaFuncionID", DbType.Int32, funcion.FacturaID);
							db.AddInParameter(cmd, "@funcionID", DbType.Int32, funcion.ID);
							db.AddInParameter(cmd, "@codigopromocode", DbType.String, codigoDistintos);
							db.AddInParameter(cmd, "@opcion", DbType.String, cheked);

							db.Load(cmd);
							while (db.Read())
							{
								// Precio uses the same PrecioEntrada fallback, and FechaFuncion
								// the server local zone, as in the plain PDF builder.
								data.DataTickets.Add(new DataTicketReportes
								{
									ID = db.GetInteger("ID"),
									puesto = db.GetString("Puesto"),
									tipoEntradaNombre = db.GetString("TipoEntradaNombre"),
									Zona = db.GetString("ZonaNombre"),
									Precio = db.GetDecimal("Precio") != 0 ? db.GetDecimal("Precio") : db.GetDecimal("PrecioEntrada"),
									TipoEntradaID = db.GetInteger("TipoEntradaID"),
									Fecha = db.GetDateTime("ff.Fecha")
						,
									FechaFuncion = Comun.DateTimeWithZone(db.GetDateTime("ff.FechaFuncion"), TimeZoneInfo.Local)
						,
									FacturaID = db.GetInteger("FacturaFuncionID"),
									facturafuncionID = db.GetInteger("FacturaFuncionID"),
									FacturaFuncionID = db.GetInteger("FacturaFuncionID"),
									FuncionID = db.GetInteger("FuncionID"),
									nombreCliente = db.GetString("PrimerNombre") + ' ' + db.GetString("PrimerApellido"),
									rut = db.GetString("Rut"),
									codigoPersona = db.GetString("Codigo"),
									tiponombre = db.GetString("TipoNombre"),
									canalventa = db.GetString("CanalVenta"),
									usuarioFuncionID = db.GetInteger("UsuarioID"),
									usuarioNombre = db.GetString("UsuarioNombre"),
									canal = db.GetString("Canal"),
									canalID = db.GetInteger("canalid"),
								});
							}

						}

					}

				}
				#region whereClauseUsuario

				// Sections are narrowed by the user code after the promo-code filtering done by
				// the procedures.
				if (data.Usuario.codigo != null)
				{

					if (data.Usuario.codigo.Length != 0)
						data.DataSeccion = data.DataSeccion.Where(x => data.Usuario.codigo.Contains(x.codigo)).ToList();

				}

				#endregion

				// CrearPdfFirmados also receives the promo-code string and the option, presumably
				// to show or apply them in the PDF.
				return data.CrearPdfFirmados(desde, hasta, funcionesUsuario, codigoDistintos, cheked);
			}
			catch (FaultException e)
			{
				logger.Error("", e);
				return new ResultadoWeb { Codigo = 0, Mensaje = e.Message };
			}
			catch (Exception ex)
			{
				return new ResultadoWeb { Codigo = 0, Mensaje = ex.Message };
			}
		}

		/// <summary>
		/// Builds the CSV for the promo-code/courtesy variant with the loading steps of
		/// CrearReportePdfVentasFirmados. desface is measured from desde, and ticket FechaFuncion
		/// and usuarioNombre are read as in CrearReporteCsvVentas. The render call,
		/// CrearCsvPromoCodeCortesia, receives no dates.
		/// </summary>
		public ResultadoWeb CrearReporteCsvVentasFirmados(int[] funciones, DateTime desde, DateTime hasta,List<int> funcionesUsuario,string promoscodes,string cheked)
		{

			try
			{
				DataReporteVentas data = new DataReporteVentas();

				if (funcionesUsuario != null)
				{
					funciones = funcionesUsuario.ToArray();
				}
				else if (funcionesUsuario == null)
				{
					funcionesUsuario = funciones.ToList();
				}

				// The promo-code string is passed to both procedures and to the CSV method without
				// change.
				string codigoDistintos = promoscodes;
				using (DbSqlManager db = new DbSqlManager())
				{

					using (SqlCommand cmd = db.CreateCommand("op_getTipoPago"))
					{
						db.Load(cmd);

						while (db.Read())
						{
							data.TipoPagos.Add(new TipoPagosParaReportes
							{
								ID = db.GetInteger("TipoPagoID"),
								Nombre = db.GetString("Nombre"),
							});
						}
					}

					using (SqlCommand cmd = db.CreateCommand("op_getEmpresa"))
					{

						db.Load(cmd);
						if (db.Read())
						{
							data.Empresa = db.GetString("Nombre").ToString();
						}
					}
					string funcionesDistintas = string.Join(",", funcionesUsuario.ToArray());

					using (SqlCommand cmd = db.CreateCommand("op_GetFunciones"))
					{
						db.AddInParameter(cmd, "@FuncionesDistintas", DbType.String, funcionesDistintas);

						db.Load(cmd);
						while (db.Read())
						{
							data.Funciones.Add(new DataFuncionesReportes
							{

								ID = db.GetInteger("FuncionID"),
								FechaIni = db.GetDateTime("FechaIni"),
								EspectaculoNombre = db.GetString("espectaculoNombre"),
								RecintoNombre = db.GetString("recintoNombre"),
								Vendidas = db.GetInteger("vendidas"),
								TotalFuncion = db.GetInteger("total"),
								DisponiblesCapacidad = db.GetInteger("disponibles"),
								TotalVendido = db.GetInteger("TotalVendido"),
								espacios = db.GetString("espacios"),
								TimeZone = db.GetString("timeZone"),
							});
						}
					}

					int cont = 0;
					var desface = 0;
					foreach (DataFuncionesReportes funcion in data.Funciones)
					{
						string fecha = Comun.DateTimeWithZone(funcion.FechaIni, TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZone)).ToString("dd'/'MM'/'yyyy");
						if (cont < data.Funciones.Count)
						{
							// Same day-of-month difference as the plain CSV builder, e.g. 20 minus
							// 15 gives 5.
							desface = (((DateTime)funcion.FechaIni).Day - desde.Day);
							data.DataIgrupadas.Add(new DataIgrupadaParaReportes // por funcion seccion etc
							{
								Fecha = Comun.DateTimeWithZone(funcion.FechaIni, TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZone)).ToString("dd'/'MM'/'yyyy"),
								EspectaculoNombre = funcion.EspectaculoNombre,
								RecintoNombre = funcion.RecintoNombre,
								totalFuncion = funcion.TotalFuncion,
								totalVendidas = funcion.Vendidas,
								TotalDisponibles = funcion.DisponiblesCapacidad,
								totalAcumuladoVendido = funcion.TotalVendido,
								funcionID = funcion.ID
							});

							// Same promo-code and option parameters as the PDF variant, with the
							// CSV desface.
							using (SqlCommand cmd = db.CreateCommand("op_GetDataSeccionPromoCodeCortesia"))
							{
								db.AddInParameter(cmd, "@fechaIni", DbType.DateTime, funcion.FechaIni);
								db.AddInParameter(cmd, "@fechaFin", DbType.DateTime, funcion.FechaIni); // Y op 16/01 Se agregar para que busque todas las ventas de la función
								db.AddInParameter(cmd, "@funcionID", DbType.Int32, funcion.ID);
								db.AddInParameter(cmd, "@diasDesfaces", DbType.Int32, desface);
								db.AddInParameter(cmd, "@codigopromocode", DbType.String, codigoDistintos);
								db.AddInParameter(cmd, "@opcion", DbType.String, cheked);
								db.Load(cmd);

								while (db.Read())
								{


									// Every row becomes a new entry, including its Firmados count;
									// unlike the plain CSV builder, there is no copying per date.
									data.DataSeccion.Add(new DataSeccionReportes
									{

										Order = db.GetInteger("Order").ToString(),
										facturafuncionID = db.GetInteger("FacturaFuncionID"), // aqui ya tenemos las facturas funciones por dia , donde se haran las ventas.
										TimeZone = funcion.TimeZone,
										esInvitacion = db.GetBoolean("esInvitacion"),
										funcionfecha = db.GetDateTime("ff.FechaFuncion"),
										facturaID = db.GetInteger("FacturaID"),
										fecha = db.GetDateTime("ff.Fecha"),
										PromoCodeID = db.GetInteger("promocodeID"),
										Precio = 0,
										ZonaNombre = db.GetString("ZonaNombre"),
										tipoEntradaNombre = db.GetString("TipoEntradaNombre"),
										// TipoEntradaPrecio
										TipoEntradaPrecio = db.GetDecimal("Precio"),
										TipoEntradaID = db.GetInteger("TipoEntradaID"),
										codigo = db.GetString("codigo"),
										TipoPagoID = db.GetInteger("tipopagoid"),
										CodAutorizacion = db.GetString("CodigoAutorizacion"),
										tpID = db.GetString("tpID"),
										montoPago = db.GetDecimal("Monto"),
										descripcionTipoPago = db.GetString("NombreTipoPago"),
										nombreCliente = db.GetString("nombreCliente")
										,
										rut = db.GetString("Rut"),
										codigopromocode = db.GetString("codigopromocode"),
										usuarioNombre = db.GetString("Usuario"),
										codigoTransaccion = db.GetString("CodigoInterno"),
										Firmados = db.GetInteger("Firmados"),
									});

								}
							}
						}

						// Tickets are filtered by the same promo-code string and option as the
						// sections.
						using (SqlCommand cmd = db.CreateCommand("op_GetTicketPorZonaTipoEntradaPromoCodeCortesia"))
						{
							db.AddInParameter(cmd, "@facturaFuncionID", DbType.Int32, funcion.FacturaID);
							db.AddInParameter(cmd, "@funcionID", DbType.Int32, funcion.ID);
							db.AddInParameter(cmd, "@codigopromocode", DbType.String, codigoDistintos);
							db.AddInParameter(cmd, "@opcion", DbType.String, cheked);


							db.Load(cmd);

							while (db.Read())
							{
								// FechaFuncion uses the funcion's own zone, as in the plain CSV
								// builder.
								data.DataTickets.Add(new DataTicketReportes
								{
									ID = db.GetInteger("ID"),
									puesto = db.GetString("Puesto"),
									tipoEntradaNombre = db.GetString("TipoEntradaNombre"),
									Zona = db.GetString("ZonaNombre"),
									Precio = db.GetDecimal("Precio") != 0 ? db.GetDecimal("Precio") : db.GetDecimal("PrecioEntrada"),
									TipoEntradaID = db.GetInteger("TipoEntradaID"),
									Fecha = db.GetDateTime("ff.Fecha")
					,
									FechaFuncion = Comun.DateTimeWithZone(db.GetDateTime("ff.FechaFuncion"), TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZone))
					,
									FacturaID = db.GetInteger("FacturaFuncionID"),
									facturafuncionID = db.GetInteger("FacturaFuncionID"),
									FacturaFuncionID = db.GetInteger("FacturaFuncionID"),
									FuncionID = db.GetInteger("FuncionID"),
									nombreCliente = db.GetString("PrimerNombre") + ' ' + db.GetString("PrimerApellido"),
									rut = db.GetString("Rut"),
									codigoPersona = db.GetString("Codigo"),
									tiponombre = db.GetString("TipoNombre"),
									canalventa = db.GetString("CanalVenta"),
									usuarioFuncionID = db.GetInteger("UsuarioID"),
									usuarioNombre = db.GetString("Usuario"),
									canal = db.GetString("Canal"),
									canalID = db.GetInteger("canalid"),

								});
							}
						}

					} //cierre foreach


				}


				#region whereClauseUsuario

				// Same user-code filter; only DataSeccion is narrowed.
				if (data.Usuario.codigo != null)
				{
					if (data.Usuario.codigo.Length != 0)
						data.DataSeccion = (data.DataSeccion.Where(x => data.Usuario.codigo.Contains(x.codigo))).ToList();

				}


				#endregion

				// Only the funcion list, promo-code string and option reach the CSV method; desde
				// and hasta are not passed on.
				return data.CrearCsvPromoCodeCortesia(funcionesUsuario, codigoDistintos, cheked);

			}
			catch (FaultException e)
			{
				// Only FaultException is logged; both handlers return Codigo 0 with the exception
				// message.
				logger.Error("", e);
				return new ResultadoWeb { Codigo = 0, Mensaje = e.Message };
			}
			catch (Exception ex)
			{
				return new ResultadoWeb { Codigo = 0, Mensaje = ex.Message };
			}
		}
		// OP 7761 FIN
		#endregion
	}
}
