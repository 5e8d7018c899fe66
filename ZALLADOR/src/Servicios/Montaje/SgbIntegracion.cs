/*
 * Exposes JSON GET endpoints over WCF that sync a map and its zones, check a discount code for a
 * function, return blocked or locked seat ids, and build the initial payload for the seating map.
 * Each endpoint first checks its required query strings and rejects missing ones with a
 * WebFaultException carrying an Error with code 2001. It then queries DatabaseDataContext stored
 * procedures and tables. ObtenerDatosIniciales is the composite path. It reads the distribution
 * flags and the function settings, then loads ticket types through one of two private helpers
 * chosen by the web flag and groups them. For map distributions it also fills blocked seats,
 * zones, sections and seats through ObtenerZonasySeccion, and locked seats. The ticket types must
 * exist before ObtenerZonasySeccion runs, because it joins on them.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.ServiceModel;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Policy;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Array = System.Array;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives every request its own instance, so the fields and contexts created here belong
    /// to one request only. Allowed compatibility lets the service run whether or not ASP.NET
    /// compatibility mode is switched on in hosting.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbIntegracion
    {
        /// <summary>
        /// Demonio handler encargado de los procedimientos detras de la API
        /// </summary>
        private DemonioHandler manejador = DemonioHandler.GetInstance();
        /// <summary>
        /// Sincroniza el mapa indicado y sus zonas.
        /// </summary>
        /// <param name="mapawebid">Id web del mapa a sincronizar</param>
        /// <returns></returns>
        [WebGet(UriTemplate = "SincronizarMapaTeravision?mapawebid={mapawebid}", ResponseFormat = WebMessageFormat.Json)]
        public Boolean SincronizarMapaTeravision(string mapawebid)
        {
            //validacion de parametros

            if (String.IsNullOrEmpty(mapawebid))
            {
                // A missing or empty map id is rejected with HTTP 400 before any sync work starts.
                var error = new ZALLADOR.Objetos.Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(mapawebid)." };
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {

                // Syncing runs in two steps on SgbRecinto. The first call, keyed by "ID", returns
                // the map's zones. The second call runs once per returned zone, keyed by "ZonaID".
                var sgbIntegracion = new SgbRecinto();

                NameValueCollection values = new NameValueCollection();
                Objetos.Zona[] zonas = null;

                // Only first-step failures are wrapped here, so their message starts with "Error
                // sincronización 1." and loses the original exception type. Second-step failures
                // propagate unchanged.
                try
                {
                    values.Add("ID", mapawebid);
                    zonas = sgbIntegracion.SincronizadorServicio1(values);
                }
                catch (Exception ex)
                {
                    throw new Exception("Error sincronización 1. " + ex.Message);
                }

                var ctx = new DatabaseDataContext();


                // A fresh collection is built for each zone, so every second-step call receives
                // only its own ZonaID and not the earlier "ID" key or a previous zone's id.
                foreach (var zona in zonas)
                {
                    values = new NameValueCollection();
                    values.Add("ZonaID", zona.ID.ToString());
                    sgbIntegracion.SincronizadorServicio2(values);
                }

                // True is returned only when every call finished. A failure surfaces as an
                // exception, never as false.
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Servicio para la validacion de Code de Descuento.
        /// </summary>
        /// <param name="promocode">Codigo de descuento a validar</param>
        /// <param name="funcionid">Id de la funcion</param>
        /// <param name="web">"1" para venta web, otro valor para taquilla</param>
        /// <returns></returns>
        [WebGet(UriTemplate = "ValidarPromocode?promocode={promocode}&funcionid={funcionid}&web={web}", ResponseFormat = WebMessageFormat.Json)]
        public PromocodeResponse ValidarPromocode(string promocode, string funcionid, string web)
        {

            if (String.IsNullOrEmpty(promocode))
            {
                var error = new ZALLADOR.Objetos.Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(promocode)." };
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(funcionid))
            {
                var error = new ZALLADOR.Objetos.Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(funcionid)." };
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            var promoresponse = new PromocodeResponse();

            try
            {
                // An empty web flag defaults to "1", meaning web sale. Any value other than "1" is
                // treated as box office.
                if (String.IsNullOrEmpty(web))
                    web = "1";

                Boolean _eswebpromocode = web == "1";

                
                var ctx = new DatabaseDataContext();
                DateTime hoy = DateTime.UtcNow;

                // The procedure receives the code, the parsed function id and the current UTC
                // time, and only its first row is used, or null when it returns none. A
                // non-numeric funcionid throws FormatException from Int32.Parse, which the catch
                // rethrows.
                var _promocode = ctx.Sp_ValidarPromocode(promocode, Int32.Parse(funcionid), hoy).Select(c => c).FirstOrDefault();

                // The code is valid only when a row exists and the flag for the requested channel
                // is true. A null flag counts as false. For example, web="2" with Web=true and
                // Taq=null gives valid=false.
                Boolean valido = false;
                if(_eswebpromocode)
                {
                    if (_promocode != null && _promocode.Web.HasValue && _promocode.Web.Value)
                        valido = true;
                }
                else
                {
                    if (_promocode != null && _promocode.Taq.HasValue && _promocode.Taq.Value)
                        valido = true;
                }
                if (_promocode != null && valido)
                {
                    // Null values from the procedure fall back to false for the flags and to 0 for
                    // the price.
                    promoresponse.status = _promocode.Estatus.HasValue ? _promocode.Estatus.Value : false;
                    promoresponse.cart = _promocode.PorFactura.HasValue? _promocode.PorFactura.Value : false;
                    promoresponse.percent = _promocode.Esporcentual.HasValue? _promocode.Esporcentual.Value : false;
                    promoresponse.price = _promocode.Valor.HasValue? _promocode.Valor.Value : 0;

                    promoresponse.seats = null;
                    // Lists the web ids of the zones linked to this code's CodeFuncionID. It is an
                    // empty array when none are linked, unlike the invalid branch, which returns
                    // null.
                    promoresponse.zone = (from cd in ctx.CodeZones
                                          join z in ctx.Zonas on cd.ZoneID equals
                                              z.ID
                                          where cd.CodeFuncionID == _promocode.CodeFuncionID
                                          select z.ZonaWebID.Value).ToArray();
                }
                else
                {
                    // An unknown or wrong-channel code returns an all-false response with zero
                    // price and null seats and zones, not an HTTP error.
                    promoresponse.status = false;
                    promoresponse.cart = false;
                    promoresponse.percent = false;
                    promoresponse.seats = null;
                    promoresponse.zone = null;
                    promoresponse.price = 0;
                }
                
            }
            catch (Exception e)
            {
                throw e;
            }
            return promoresponse;
        }

        /// <summary>
        /// Servicio para el retorno de la informacion de puestos ya bloqueados en el escenario.
        /// </summary>
        /// <param name="puestoid">Id del puesto a validar</param>
        /// <param name="codigobloqueo">El tag del candado.</param>
        /// <returns></returns>
        [WebGet(UriTemplate = "ValidarPuestoBloqueado?puestoid={puestoid}&codigobloqueo={codigobloqueo}&funcionid={funcionid}", ResponseFormat = WebMessageFormat.Json)]
        public LockedSeatsResponse ValidarPuestoBloqueado(string puestoid, string codigobloqueo, string funcionid)
        {

            if (String.IsNullOrEmpty(puestoid))
            {
                var error = new ZALLADOR.Objetos.Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(promocode)." };
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
            }



            var lockedseatsresponse = new LockedSeatsResponse();
            try
            {
                // Defaults are set first, so the response keeps the same shape, status false and
                // seats null, when no locked seats are found.
                lockedseatsresponse.status= false;
                lockedseatsresponse.seats = null;
                var ctx = new DatabaseDataContext();
                // The lock code is trimmed before the procedure call, and each returned
                // IDPuestoWeb is parsed to int. A non-numeric id or function id throws
                // FormatException.
                var puestoswebids = ctx.SP_ObtenerPuestosConCandadoMapas(Int32.Parse(funcionid), codigobloqueo.Trim()).Select(pc => Int32.Parse(pc.IDPuestoWeb)).ToArray();
                // Status becomes true only when at least one seat id came back.
                if (puestoswebids != null && puestoswebids.Length > 0)
                {
                    lockedseatsresponse.status = true;
                    lockedseatsresponse.seats = puestoswebids;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return lockedseatsresponse;
        }

        /// <summary>
        /// Servicio para el retorno de la informacion de puestos que estan bloqueados en la funcion.
        /// </summary>
        /// <param name="fid">Id de la funcion</param>
        /// <returns></returns>
        [WebGet(UriTemplate = "PuestosBloqueadosPorFuncion?funcion={fid}", ResponseFormat = WebMessageFormat.Json)]
        public int[] PuestosBloqueadosPorFuncion(string fid)
        {
            if (String.IsNullOrEmpty(fid))
            {
                var error = new ZALLADOR.Objetos.Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(funcionID)." };
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                var ctx = new DatabaseDataContext();

                var fnid = Int32.Parse(fid);

                // Each web seat id is trimmed before Int32.Parse, so surrounding whitespace in the
                // stored value does not cause a FormatException.
                int[] puestosbloqueados = (from p in ctx.Sp_ObtenerPuestosBloqueados(fnid)
                                           select Int32.Parse(p.IDPuestoWeb.Trim())).ToArray();
                return puestosbloqueados;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Servicio para el retorno de la informacion inicial para los mapas teravision.
        /// </summary>
        /// <param name="fid">Id de la funcion</param>
        /// <param name="web">"1" para venta web, otro valor para taquilla</param>
        /// <param name="mapawebid">Id web del mapa</param>
        /// <returns></returns>
        [WebGet(UriTemplate = "ObtenerDatosIniciales?funcion={fid}&web={web}&mapa={mapawebid}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.IntegracionTeraInicial ObtenerDatosIniciales(string fid, string web, string mapawebid)
        {
            // This endpoint answers missing parameters with HTTP 404, while the other endpoints
            // use 400. The web flag is required here and has no default.
            if (String.IsNullOrEmpty(fid))
            {
                var error = new ZALLADOR.Objetos.Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(funcion)." };
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NotFound);
            }

            // The map id is required, since the map lookup below depends on it.
            if(String.IsNullOrEmpty(mapawebid))
            {
                var error = new ZALLADOR.Objetos.Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(mapawebid)." };
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NotFound);
            }

            if (String.IsNullOrEmpty(web))
            {
                var error = new ZALLADOR.Objetos.Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(web)." };
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NotFound);
            }


            IntegracionTeraInicial respuesta = null;

            // Only "1" selects web sale. Every other non-empty value selects box office, which
            // switches both the seat limit and the ticket-type procedure flag.
            Boolean _estaquilla = web == "1" ? false : true;
            var tipodecimal = string.Empty;
            // This parse runs outside the try block, so a non-numeric function id throws
            // FormatException before any database work.
            var fnid = Int32.Parse(fid);

            try
            {
                var ctx = new DatabaseDataContext();


                respuesta = new IntegracionTeraInicial();
                // Takes the first distribution whose MapaWebIDNew equals the parsed map id. Its
                // IsMap flag decides whether any seat, zone or section data is filled below.
                var ismap = (from d in ctx.Distribucions
                    where d.MapaWebIDNew == Int32.Parse(mapawebid)
                    select new {d.IsMap, d.IsListBestSeat}).FirstOrDefault();

                // An unknown map id yields code 3001 with HTTP 400. It is thrown inside the try
                // block, and the catch rethrows the same fault.
                if (ismap == null)
                {
                    var error = new ZALLADOR.Objetos.Error { Code = 3001, Message = "Los parametros enviados no existen en la base de datos." };
                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
                }




                // Single requires the settings procedure to return exactly one row, and throws
                // otherwise. For box office, CantidadMaximaEntradasTaquilla is read through
                // .Value, so a null there throws. Web uses CantidadMaximaEntradas directly.
                respuesta.eventSettings = (from conf in ctx.Sp_ConfiguracionFuncionTeravision(fnid)
                                           select new Objetos.EventSettings
                                           {
                                               name = conf.Nombre,
                                               priceType = conf.ISO,
                                               totalSeatsAllowed = _estaquilla ? conf.CantidadMaximaEntradasTaquilla.Value : conf.CantidadMaximaEntradas,
                                               priceDecimal = conf.MostrarDecimales
                                           }).Single();

                // The symbol is taken as the first character of zero formatted as currency in the
                // culture matched to the ISO code. For example, "$0" gives "$".
                var _price = (0).ToString("C0", CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(respuesta.eventSettings.priceType)));
                respuesta.eventSettings.priceTypeSymbol = _price.Substring(0, 1);

                // The format string chosen here, "C2" for two decimals or "C0" for none, is passed
                // to the ticket-type helpers to build each pricestring.
                tipodecimal = respuesta.eventSettings.priceDecimal ? "C2" : "C0";

                // The decimal separator comes from the same culture as the symbol, so both stay
                // consistent for one ISO code.
                respuesta.eventSettings.priceSeparator = CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(respuesta.eventSettings.priceType)).NumberFormat.CurrencyDecimalSeparator;

                // The two helpers differ only in the boolean they pass to
                // sp_ObtenerTiposdeEntrada: false for web, true for box office. Either helper
                // returns null instead of throwing when loading fails.
                respuesta.eventSettings.ticketTypes = !_estaquilla
                    ? ObtenerTipoEntradasWeb(fnid, tipodecimal, respuesta.eventSettings.priceType)
                    : ObtenerporTiposdeEntradaTaquilla(fnid, tipodecimal, respuesta.eventSettings.priceType);

                // Group types start as name-only entries, deduplicated with ComparadorTicketTypes.
                // The id and member list of each group are filled in the loop below.
                respuesta.eventSettings.groupTypes = (from c in respuesta.eventSettings.ticketTypes
                                                      select new Objetos.TicketTypesNew
                                                      {
                                                          name = c.name
                                                      }).Distinct(new Objetos.ComparadorTicketTypes()).ToArray();

                // Groups are numbered from 1 in enumeration order. Each group gets the ids of
                // every ticket type whose name matches case-insensitively, and each of those types
                // gets the group number in ttIdGroup. For example, groups "Adulto" and "Niño"
                // become 1 and 2, and types 5 "adulto" and 9 "Adulto" both get ttIdGroup 1.
                int ix = 1;
                foreach (var item in respuesta.eventSettings.groupTypes)
                {
                    item.id = ix;
                    var lstTypes = from h in respuesta.eventSettings.ticketTypes
                                   where h.name.ToUpper() == item.name.ToUpper()
                                   select h;

                    item.ticketstypesid = (from h in lstTypes
                                        select h.id).ToArray();

                    foreach (var group in lstTypes)
                    {
                        group.ttIdGroup = ix;
                    }
                    ix++;
                }



                // For a distribution that is not a map, disabledSeats, zones, sections, seats and
                // lockedSeats all stay unset.
                if (ismap.IsMap)
                    respuesta.disabledSeats = (from p in ctx.Sp_ObtenerPuestosBloqueados(fnid)
                        select Int32.Parse(p.IDPuestoWeb.Trim())).ToArray();


                // Must run after ticketTypes is assigned, because the zone, section and seat
                // queries join on that array.
                if (ismap.IsMap)
                    ObtenerZonasySeccion(fnid, Int32.Parse(mapawebid), respuesta);

                // Handicap types are built only from seats with a non-zero handicapId. They are
                // matched in memory against the Handicaps table and deduplicated with
                // ComparadorHandicap.
                if (respuesta != null && respuesta.seats != null && respuesta.seats.Length > 0)
                {
                    respuesta.eventSettings.handicapType = (from seat in respuesta.seats
                                                         join handicap in ctx.Handicaps on seat.handicapId equals handicap.ID
                                                         where (seat.handicapId != 0)
                                                         select new Objetos.HandicapType
                                                         {
                                                             id = handicap.ID,
                                                             name = handicap.Nombre,
                                                             description = handicap.Descripcion,
                                                             title = handicap.Nombre
                                                         }).Distinct(new Objetos.ComparadorHandicap()).ToArray();

                }

                // Selected seats and facebook are always sent as null by this endpoint.
                respuesta.selectedSeats = null;

                // Locked seats come from a different procedure than the disabled seats above, and
                // the two lists are returned separately.
                if (ismap.IsMap)
                    respuesta.lockedSeats = (from can in ctx.SP_ObtenerPuestosConCandado(fnid)
                        select Int32.Parse(can.IDPuestoWeb)).ToArray();

                respuesta.facebook = null;
            }
            catch (Exception e)
            {
                throw e;
            }
            return respuesta;
        }

        /// <summary>
        /// Fills zones, sections and seats on the given payload. It requires
        /// integracion.eventSettings.ticketTypes to be non-null. It uses its own context, which is
        /// disposed in finally even when a query throws.
        /// </summary>
        private void ObtenerZonasySeccion(int fnid, int mapid, IntegracionTeraInicial integracion)
        {
            var ctx = new DatabaseDataContext();
            try
            {
                #region ZONAS Y SECCIONES

                // Rows are materialized with ToList, so every later subquery over them runs in
                // memory. A row is inactive when CantidadMaxima <= CantidadAsignada -
                // CantidadDisponible, or when nothing is available. For example, max 100, assigned
                // 120, available 15 gives 105 and is inactive. Max 100, assigned 50, available 20
                // gives 30 and is active.
                var _sectionszones = (from zonsec in ctx.Sp_ObtenerZonasySecciones(mapid, fnid)
                                      select new SeccionZona
                                      {
                                          seccionwebid = zonsec.SeccionWebID,
                                          secciontmid = zonsec.sID,
                                          zonawebid = zonsec.ZonaWebID.Value,
                                          tipoentrada = zonsec.TeID,
                                          qty = zonsec.CantidadDisponible,
                                          active = (zonsec.CantidadMaxima <= (zonsec.CantidadAsignada - zonsec.CantidadDisponible)) || zonsec.CantidadDisponible <= 0 ? false : true,
                                          defaultTicketEstandard = zonsec.Estandard? zonsec.TeID : 0,
                                          sectiontmid = zonsec.sID,
                                          porpuesto = zonsec.PorPuesto


                                      }).ToList();

                // Zones use rows that are not per-seat and whose ticket type is in the loaded
                // list, deduplicated with ComparadorZone. defaultTicket comes from the zone's
                // first row, so rows in order (type 3, not standard) then (type 4, standard) give
                // 0. ticketTypeId lists every row of the zone unfiltered, here [3,4].
                integracion.zones = (from a in
                                         (from t in _sectionszones
                                          join tt in integracion.eventSettings.ticketTypes
                                              on t.tipoentrada equals tt.id
                                          where !t.porpuesto
                                          select new { t, tt })

                                     select new Objetos.Zone
                                     {
                                         id = a.t.zonawebid,
                                         totalSeats = a.t.qty,
                                         active = a.t.active,
                                         color = string.Empty,
                                         defaultTicket = (from t in _sectionszones
                                                          where t.zonawebid == a.t.zonawebid
                                                          select t.defaultTicketEstandard).FirstOrDefault(),
                                         ticketTypeId = (from t in _sectionszones
                                                         where t.zonawebid == a.t.zonawebid
                                                         select t.tipoentrada).ToArray()
                                     }).Distinct(new global::ZALLADOR.Objetos.ComparadorZone()).ToArray();

                // Sections follow the same rules as zones but are keyed by seccionwebid,
                // deduplicated with ComparadorSection, and carry their zone id and sectiontmid.
                integracion.sections = (from a in
                                            (from t in _sectionszones
                                             join tt in integracion.eventSettings.ticketTypes
                                                 on t.tipoentrada equals tt.id
                                             where !t.porpuesto
                                             select new { t, tt })
                                        select new Objetos.Section
                                        {
                                            id = a.t.seccionwebid,
                                            active = a.t.active,
                                            color = string.Empty,
                                            zoneId = a.t.zonawebid,
                                            defaultTicket = (from t in _sectionszones
                                                             where t.seccionwebid == a.t.seccionwebid
                                                             select t.defaultTicketEstandard).FirstOrDefault(),
                                            ticketTypeId = (from t in _sectionszones
                                                            where t.seccionwebid == a.t.seccionwebid
                                                            select t.tipoentrada).ToArray(),
                                            sectiontmid = a.t.sectiontmid
                                        }).Distinct(new Objetos.ComparadorSection()).ToArray();


                #endregion

                #region PUESTOS

                #region PRECIOS DE LOS TIPOS DE ENTRADAS

                // Seats come from per-seat rows joined to loaded ticket types, to
                // TipoEntradaPorPuestos by ticket type, and to Puestos. Without deduplication, a
                // seat appears once for every matching join row. A null HandicapID becomes 0,
                // which the caller's handicap filter skips.
                integracion.seats = (from t in _sectionszones
                                     join tt in integracion.eventSettings.ticketTypes on t.tipoentrada equals tt.id
                                     join tpp in ctx.TipoEntradaPorPuestos
                                         on t.tipoentrada equals tpp.TipoentradaID
                                     join pp in ctx.Puestos
                                         on tpp.PuestoID equals pp.ID
                                     where t.porpuesto
                                     select new Objetos.Seat
                                     {
                                         id = Int32.Parse(pp.IDPuestoWeb.Trim()),
                                         sectionId = t.seccionwebid,
                                         active = t.active,
                                         handicapId = pp.HandicapID != null ? (int)pp.HandicapID : 0
                                     }).ToArray();

                // Each seat's ticket types are all per-seat types of its section, not only the
                // ones mapped to that seat. Its default is the first of them, or 0 if the list is
                // empty.
                foreach (var item in integracion.seats)
                {
                    item.ticketTypeId = (from psz in _sectionszones
                                         where psz.seccionwebid == item.sectionId && psz.porpuesto
                                         select psz.tipoentrada).ToArray();
                    item.defaultTicket = item.ticketTypeId.FirstOrDefault();
                }

                #endregion


                #endregion //fin puestos si se tiene spots
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ctx.Dispose();
            }
        }

        /// <summary>
        /// Loads web ticket types for the function at the time given by Comun.ObtenerFechayHora.
        /// Each price string uses the given "C2" or "C0" format in the culture for the ISO code.
        /// Entries are deduplicated with ComparadorTicketTypes.
        /// </summary>
        private Objetos.TicketTypes[] ObtenerTipoEntradasWeb(int funcionID, string tipodecimal, string iso)
        {
            DateTime currentDateTime = Comun.ObtenerFechayHora(null);

            var ctx = new DatabaseDataContext();
            Objetos.TicketTypes[] _tickets = null;
            try
            {
                _tickets = (from resp in ctx.sp_ObtenerTiposdeEntrada(funcionID, currentDateTime, false)
                            select new Objetos.TicketTypes
                            {
                                id = resp.ID,
                                name = resp.Nombre,
                                price = resp.Precio,
                                pricestring = resp.Precio.ToString(tipodecimal, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(iso))),
                                defaultTicket = resp.Estandard,
                                etapaid = resp.EtapaID,
                                sectionid = resp.SeccionID,
                                description = "Precio de los tipos de entrada."
                            }).Distinct(new global::ZALLADOR.Objetos.ComparadorTicketTypes()).ToArray();
            }
            catch (Exception)
            {
                // Any failure is swallowed, so the caller receives null instead of an exception.
                _tickets = null;
            }
            finally
            {
                ctx.Dispose();
            }

            return _tickets;
        }

        /// <summary>
        /// Same as the web loader, except it passes true to sp_ObtenerTiposdeEntrada for box office
        /// types. It also returns null on any failure.
        /// </summary>
        private Objetos.TicketTypes[] ObtenerporTiposdeEntradaTaquilla(int funcionID, string tipodecimal, string iso)
        {
            DateTime currentDateTime = Comun.ObtenerFechayHora(null);

            var ctx = new DatabaseDataContext();
            Objetos.TicketTypes[] _tickets = null;
            try
            {
                _tickets = (from resp in ctx.sp_ObtenerTiposdeEntrada(funcionID, currentDateTime, true)
                            select new Objetos.TicketTypes
                            {
                                id = resp.ID,
                                name = resp.Nombre,
                                price = resp.Precio,
                                pricestring = resp.Precio.ToString(tipodecimal, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(iso))),
                                defaultTicket = resp.Estandard,
                                etapaid = resp.EtapaID,
                                sectionid = resp.SeccionID,
                                description = "Precio de los tipos de entrada."
                            }).Distinct(new global::ZALLADOR.Objetos.ComparadorTicketTypes()).ToArray();
            }
            catch (Exception)
            {
                _tickets = null;
            }
            finally
            {
                ctx.Dispose();
            }

            return _tickets;
        }

    }
}
