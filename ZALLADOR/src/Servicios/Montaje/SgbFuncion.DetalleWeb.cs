/*
 * Builds the web detail of one show (Funcion) by ID. It validates the ID and loads the show, then
 * collects one price per ticket type and section by going through the availability and stage
 * tables. It fills an Objetos.Funcion with the show date shown in the show's own time zone, plus
 * the event, room, venue, zones and price range.
 */
using System;
using System.Linq;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbFuncion
    {
        /// <summary>
        /// The show's detail for the web (SgbEvento.DetalleConFunciones): the show with its event, venue,
        /// zones and the price of each ticket type per section, lowest and highest price. cID (the
        /// consumer) is taken as its callers pass it; nothing in the detail depends on it.
        /// </summary>
        public Objetos.Funcion DetalleWebs(string fnID, string cID)
        {
            int funcionID;
            // A non-numeric fnID is rejected with code 2002 and BadRequest before any database
            // work.
            if (!int.TryParse(fnID, out funcionID))
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            using (DatabaseDataContext db = new DatabaseDataContext())
            {
                var fn = db.Funcions.Where(f => f.ID == funcionID).FirstOrDefault();
                // An unknown ID throws a plain Exception rather than a WebFaultException.
                if (fn == null) throw new Exception("No existe la función " + funcionID + ".");
                // Each Precios row is one TipoEntrada price reached through Disponibilidad, Etapa
                // and Seccion for this show. A section with several stages or ticket types
                // therefore appears several times.
                var precios = (from d in db.Disponibilidads
                               where d.FuncionID == funcionID
                               join e in db.Etapas on d.ID equals e.DisponibilidadID
                               join te in db.TipoEntradas on e.ID equals te.EtapaID
                               join s in db.Seccions on d.SeccionID equals s.ID
                               select new Precios { Seccion = s.Nombre, precio = te.Precio, SeccionColor = s.Color }).ToArray();
                // fn.Distribucion, fn.TimeZone and fn.Evento are all read inside the using block,
                // while the context that loaded fn is still open.
                var sala = fn.Distribucion.Sala;
                // Fecha goes through Comun.DateTimeWithZone with the zone looked up by its stored
                // name, and FindSystemTimeZoneById throws if the system does not know that name.
                // MenorPrecio and MayorPrecio use DefaultIfEmpty, so a show with no prices gets
                // the price type's default for both instead of an exception from Min or Max.
                return new Objetos.Funcion
                {
                    ID = fn.ID,
                    Fecha = (DateTime)Comun.DateTimeWithZone((DateTime)fn.Fecha, TimeZoneInfo.FindSystemTimeZoneById(fn.TimeZone.Nombre)),
                    TimeZoneNombre = fn.TimeZone.Nombre,
                    EventoID = fn.EventoID,
                    EventoNombre = fn.Evento.Nombre,
                    DistribucionID = fn.DistribucionID,
                    SalaID = sala.ID,
                    SalaNombre = sala.Nombre,
                    RecintoID = sala.Recinto.ID,
                    RecintoNombre = sala.Recinto.Nombre,
                    distribucion = new Objetos.Distribucion
                    {
                        Zonas = db.Zonas.Where(z => z.DistribucionID == fn.DistribucionID)
                            .Select(z => new Objetos.Zona { ID = z.ID, Nombre = z.Nombre }).ToArray()
                    },
                    precioPorSeccion = precios,
                    MenorPrecio = precios.Select(p => p.precio).DefaultIfEmpty().Min(),
                    MayorPrecio = precios.Select(p => p.precio).DefaultIfEmpty().Max()
                };
            }
        }
    }
}
