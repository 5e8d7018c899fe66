/*
 * Serves WCF REST endpoints that read and maintain which intranet reports each group may see,
 * using a link table between groups and reports. The GET endpoint returns every group with its
 * active linked reports. The two POST endpoints take a form collection that holds a JSON group and
 * a JSON array of report names. Updating rewrites a group's name and description and replaces all
 * of its links, while adding inserts a new group and links it. Both writers run in one explicit
 * transaction and report database failures as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Net;
using System.Data.SqlClient;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Data;
using System.Collections.Specialized;

using Newtonsoft.Json;

using ZALLADOR.Objetos;
using ZALLADOR.Model;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {
        /// <summary>
        /// Builds one query in which each group carries the reports joined to it through
        /// Grupos_ReportesIntranets, keeping only reports whose Statusid is 1. A group with no such
        /// links gets an empty array.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerGruposConReportes", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Grupos[] ObtenerGruposConReportes()
        {
            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                return (db.Grupos.Select(t => new Objetos.Grupos
                {
                    Descripcion = t.Descripcion,
                    ID = t.ID,
                    Nombre = t.nombre,
                    PermisosReportes = (from ri in db.ReporteIntranets
                                        join gr in db.Grupos_ReportesIntranets on ri.ID equals gr.ReportesIntranetID
                                        where ri.Statusid == 1 && gr.GruposID == t.ID
                                        select new Objetos.ReportesIntranet
                                        {
                                            Carpeta = ri.Carpeta,
                                            Descripcion = ri.Descripcion,
                                            Fecha = ri.Fecha,
                                            ID = ri.ID,
                                            Nombre = ri.Nombre,
                                            StatusID = ri.Statusid,
                                        }).ToList().ToArray()
                })).ToArray();
            }
            catch (Exception ex)
            {
                // Any failure in the query becomes a fault with code 0 and the exception text.
                Objetos.Error a = new Objetos.Error();
                a.Code = 0;
                a.Message = ex.Message;

                throw new WebFaultException<Objetos.Error>(a, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Runs after ToArray has materialized the result, so the context is disposed only
                // once the data is read.
                db.Dispose();
            }
        }


        [WebInvoke(UriTemplate = "actualizarGrupoReporteIntranet", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool actualizarGrupoReporteIntranet(NameValueCollection nvc)
        {
            // With no collection, or with no keys, both values become empty and fail the checks
            // below. A missing key gives null, which fails the same way.
            string _Grupo = nvc != null && nvc.HasKeys() ? nvc["grupo"] : string.Empty;
            string _rpt1 = nvc != null && nvc.HasKeys() ? nvc["ReporteIntranet"] : string.Empty;

            // ReporteIntranet is checked before grupo, so when both are missing the fault names
            // ReporteIntranet.
            if (string.IsNullOrEmpty(_rpt1))
            {
                Objetos.Error a = new Objetos.Error();
                a.Code = 2001;
                a.Message = "Faltó definir el parametro\u00A0(ReporteIntranet).";

                throw new WebFaultException<Objetos.Error>(a, System.Net.HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(_Grupo))
            {
                Objetos.Error a = new Objetos.Error();
                a.Code = 2001;
                a.Message = "Faltó definir el parametro\u00A0(grupo).";

                throw new WebFaultException<Objetos.Error>(a, System.Net.HttpStatusCode.BadRequest);
            }

            // Deserialization sits outside the try, so malformed JSON surfaces as an exception
            // rather than a false result. ReporteIntranet must be a JSON array of report names,
            // e.g. ["Ventas","Cobranza"].
            var _rpt = JsonConvert.DeserializeObject<string[]>(_rpt1);
            var grupoI = JsonConvert.DeserializeObject<Objetos.Grupos>(_Grupo);
            var db = new DatabaseDataContext();
            db.Connection.Open();
            // Assigning the transaction to the context makes SubmitChanges run in it, so the
            // deletions and insertions below commit or roll back together.
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                Model.Grupo g = db.Grupos.Where(rr => grupoI.ID == rr.ID).FirstOrDefault();

                // If no group has that ID, nothing is renamed, yet the links below are still
                // replaced for grupoI.ID.
                if (g != null)
                {
                    g.nombre = grupoI.Nombre;
                    g.Descripcion = grupoI.Descripcion;
                }

                // Every existing link of the group is deleted before the new set is inserted, so
                // the result is exactly the posted names. An empty array leaves the group with no
                // reports.
                List<Model.Grupos_ReportesIntranet> rpts1 = db.Grupos_ReportesIntranets.Where(ug => ug.GruposID == grupoI.ID).ToList();

                foreach (Model.Grupos_ReportesIntranet elements in rpts1)
                    db.Grupos_ReportesIntranets.DeleteOnSubmit(elements);

                foreach (String _r in _rpt)
                {
                    Model.Grupos_ReportesIntranet e = new Model.Grupos_ReportesIntranet();
                    e.GruposID = grupoI.ID;
                    // First throws when no report has that name, which rolls back the whole update
                    // and returns false. If several reports share the name, the first one found is
                    // used.
                    e.ReportesIntranetID = db.ReporteIntranets.Where(temp => temp.Nombre == _r).Select(temp => temp.ID).First();
                    Model.Grupos_ReportesIntranet h = e;
                    db.Grupos_ReportesIntranets.InsertOnSubmit(h);
                }

                db.SubmitChanges();
                db.Transaction.Commit();

                return true;
            }
            catch
            {
                // Any exception, including a failed name lookup, is absorbed here and reported
                // only as false.
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                // Detaching the transaction before closing lets the connection and context be
                // released on every path.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        [WebInvoke(UriTemplate = "AgregarGrupoReporteIntranet", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool AgregarGrupoReporteIntranet(NameValueCollection nvc)
        {
            string _Grupo = nvc != null && nvc.HasKeys() ? nvc["grupo"] : string.Empty;
            string rpts1 = nvc != null && nvc.HasKeys() ? nvc["ReporteIntranet"] : string.Empty;

            if (string.IsNullOrEmpty(rpts1))
            {
                Objetos.Error a = new Objetos.Error();
                a.Code = 2001;
                a.Message = "Faltó definir el parametro\u00A0(ReporteIntranet).";

                throw new WebFaultException<Objetos.Error>(a, System.Net.HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(_Grupo))
            {
                Objetos.Error a = new Objetos.Error();
                a.Code = 2001;
                a.Message = "Faltó definir el parametro\u00A0(grupo).";

                throw new WebFaultException<Objetos.Error>(a, HttpStatusCode.BadRequest);
            }

            var _rpt = JsonConvert.DeserializeObject<string[]>(rpts1);
            var grupoI = JsonConvert.DeserializeObject<Objetos.Grupos>(_Grupo);

            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                // The group ID is not taken from the JSON; the new row gets its key from the
                // database.
                Model.Grupo g = new Model.Grupo { nombre = grupoI.Nombre, Descripcion = grupoI.Descripcion };

                db.Grupos.InsertOnSubmit(g);
                // This first submit, still inside the transaction, gives g.ID a value before the
                // links reference it. A later failure still rolls the new group back.
                db.SubmitChanges();

                foreach (String _r in _rpt)
                {
                    Model.Grupos_ReportesIntranet e = new Model.Grupos_ReportesIntranet();
                    e.GruposID = g.ID;
                    // Uses the same lookup as the update: an unknown name aborts, undoes the group
                    // insertion too, and the method returns false.
                    e.ReportesIntranetID = db.ReporteIntranets.Where(temp => temp.Nombre == _r).Select(temp => temp.ID).First();
                    Model.Grupos_ReportesIntranet h = e;
                    db.Grupos_ReportesIntranets.InsertOnSubmit(h);
                }

                db.SubmitChanges();
                db.Transaction.Commit();

                return true;
            }
            catch (Exception)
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
    }
}
