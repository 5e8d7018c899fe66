/*
 * Two more SgbSuscripcion endpoints. One reverses per-ticket purchase counts on subscription
 * availability lines inside one transaction. The other lists the subscription groups that still
 * have a subscription on sale, with their category and producer.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Categoria = ZALLADOR.Objetos.Categoria;
using Error = ZALLADOR.Objetos.Error;
using GrupoSuscripcion = ZALLADOR.Objetos.GrupoSuscripcion;
using Productora = ZALLADOR.Objetos.Productora;
using TicketValidarSuscripcion = ZALLADOR.Objetos.TicketValidarSuscripcion;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbSuscripcion
    {
        /// <summary>
        /// Tickets is a JSON array of TicketValidarSuscripcion. For each ticket found in
        /// DisponibliddadSuscripcionEventoConsumidorTickets, the row is deleted and one is
        /// subtracted from its parent line. CantidadComprasDescuento is lowered when the ticket's
        /// Descuento is true, otherwise CantidadComprasPorSuscripcion. Ticket IDs with no row are
        /// skipped. Returns true after commit, or false after any error, with all changes rolled
        /// back.
        /// </summary>
        [WebInvoke(UriTemplate = "DesmarcarCompraSucripcion", Method = "POST",
        RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public bool desmarcarCompraSucripcion(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string Tickets = (nvc != null && nvc.HasKeys()) ? nvc["Tickets"] : string.Empty;
                string ConsumidorID = (nvc != null && nvc.HasKeys()) ? nvc["ConsumidorID"] : string.Empty;
                List<TicketValidarSuscripcion> listTick = Newtonsoft.Json.JsonConvert.DeserializeObject<TicketValidarSuscripcion[]>(Tickets).ToList();
                db.Connection.Open();
                db.Transaction = db.Connection.BeginTransaction();

                foreach (var item in listTick)
                {
                    var dis = db.DisponibliddadSuscripcionEventoConsumidorTickets.Where(d => d.TicketID == item.Ticketid).FirstOrDefault();
                    if (dis != null)
                    {
                        db.DisponibliddadSuscripcionEventoConsumidorTickets.DeleteOnSubmit(dis);
                        var DispLine = dis.DisponibliddadSuscripcionEventoConsumidor;
                        if (!item.Descuento)
                            DispLine.CantidadComprasPorSuscripcion = DispLine.CantidadComprasPorSuscripcion - 1;
                        else
                            DispLine.CantidadComprasDescuento = DispLine.CantidadComprasDescuento - 1;
                        // SubmitChanges runs once per ticket, but every round shares the one
                        // transaction, so the final Commit or Rollback covers all tickets.
                        db.SubmitChanges();
                    }
                }

                db.Transaction.Commit();
                return true;
            }
            catch (Exception e)
            {
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns the groups that have at least one subscription with StatusID 1 and a
        /// FechaFinVenta not yet past in UTC, where the group and its Productora also have StatusID
        /// 1. Every projected column comes from the group, and Distinct runs in the query before
        /// ToArray, so a group with several such subscriptions appears once.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerWeb", ResponseFormat = WebMessageFormat.Json)]
        public GrupoSuscripcion[] ObtenerWeb()
        {
            try
            {
                var db = new DatabaseDataContext();

                GrupoSuscripcion[] Grupo = db.suscripcions.Where(sub => sub.FechaFinVenta >= System.DateTime.UtcNow && sub.StatusID == 1 && sub.GrupoSuscripcion.StatusID == 1 && sub.GrupoSuscripcion.Productora.StatusID == 1)
                    .Select(sub => new GrupoSuscripcion()
                    {
                        ID = sub.GrupoSuscripcion.ID,
                        Nombre = sub.GrupoSuscripcion.Nombre,
                        categoria =
                            new Categoria()
                            {
                                ID = sub.GrupoSuscripcion.CategoriaID,
                                Nombre = sub.GrupoSuscripcion.Categoria.Nombre,
                                NombreIngles = sub.GrupoSuscripcion.Categoria.NombreIngles
                            },
                        Productor = new Productora()
                        {
                            ID = sub.GrupoSuscripcion.Productora.ID,
                            Nombre = sub.GrupoSuscripcion.Productora.Nombre
                        }
                    }).Distinct().ToArray();

                return Grupo;
            }
            catch (Exception e) //error por Excepción no esperada
            {
                // Any failure is sent as fault code 0 with the exception message and HTTP 204.
                throw new WebFaultException<Error>(
                    new Error { Code = 0, Message = e.Message },
                    HttpStatusCode.NoContent);
            }
        }
    }
}
