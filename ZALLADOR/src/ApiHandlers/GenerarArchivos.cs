/*
 * Regenerates a set of JSON content files from the database on each request and returns their
 * text. ProcessRequest opens one data context, builds each list, and passes it to Generar, which
 * serializes it, writes the file and returns the same string. The strings are gathered in a
 * Respuesta and serialized as the response body. Carruseles is internal so the carousel file can
 * also be rebuilt on its own with a caller's context.
 */
using System.Web;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Security.Cryptography;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System.Resources;
using System.ServiceModel;
using System.Web.Configuration;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Web.Hosting;
using ZALLADOR.Servicios.Montaje;

namespace ZALLADOR.ApiHandlers
{
    public partial class GenerarArchivos : IHttpHandler
    {
        /// <summary>
        /// Regenerates the cached content files that the services read through Comun.ObtenerArchivoJson, from the
        /// database functions they fall back on, and answers with their text.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            var respuesta = new Respuesta();
            // Every query is materialized with ToList inside this block, because LINQ to SQL
            // queries run lazily and would fail once the context is disposed.
            using (var db = new DatabaseDataContext())
            {
                // The country IDs are loaded once and reused for both the city file and the menu
                // file.
                var paises = db.Pais.Select(p => p.ID).ToList();
                respuesta.Carrusel = Carruseles(db);
                // ObtenerCiudad runs once per country, and each city row is tagged with that
                // country. For example, 3 countries with 2 cities each give 6 rows.
                respuesta.CiudadPais = Generar("PaisCiudadINT.json", paises.SelectMany(p => db.ObtenerCiudad(p).ToList()
                    .Select(c => new PaisConCiudades { PaisID = p, CiudadID = c.ID, CiudadNombre = c.Ciudad })).ToList());
                // Only five fields of each best-selling event are kept in the file.
                respuesta.MasVendidos = Generar("MasVendidosINT.json", db.sp_EventosMasVendidos()
                    .Select(e => new Objetos.Evento { ID = e.ID, Nombre = e.Nombre, URL = e.URL, CategoriaID = e.CategoriaID, CategoriaNombre = e.CategoriaNombre }).ToList());
                // The lambda overwrites paisid on each menu item with the country it was fetched
                // for, so the merged list can still be split by country.
                respuesta.MegaMenu = Generar("MegaMenuINT.json", paises.SelectMany(p => SgbEvento.MenuDeLaBase(db, p)
                    .Select(m => { m.paisid = p; return m; })).ToList());
                // The Subdominio1 column is written under the name nombre.
                respuesta.Subdominio = Generar("Subdominios.json", db.Subdominios
                    .Select(s => new Objetos.Subdominio { ID = s.ID, nombre = s.Subdominio1, url = s.URL, activo = s.Activo }).ToList());
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(respuesta));
        }

        /// <summary>
        /// Every carousel slot with its event's category and status, written as CarruselINT.json;
        /// SgbCarrusel.ObtenerPortalWeb filters them by date, city, status and category.
        /// </summary>
        internal static string Carruseles(DatabaseDataContext db)
        {
            // This is an inner join, so a carousel slot whose EventoID matches no event is left
            // out, and a null CiudadID is written as 0.
            return Generar("CarruselINT.json", (from c in db.Carrusels
                                                join e in db.Eventos on c.EventoID equals e.ID
                                                select new Objetos.Carrusel
                                                {
                                                    Categoria = c.Categoria,
                                                    EventoID = c.EventoID,
                                                    ID = c.ID,
                                                    Posicion = c.Posicion,
                                                    principal = c.Principal,
                                                    StatusID = c.StatusID,
                                                    CategoriaID = e.CategoriaID,
                                                    EventoNombre = e.Nombre,
                                                    FechaInicio = c.FechaInicio,
                                                    FechaFin = c.FechaFin,
                                                    CiudadID = c.CiudadID ?? 0,
                                                    EventoStatusID = e.StatusID,
                                                    PaisID = c.PaisID,
                                                    TimeZoneID = c.TimeZoneID,
                                                    Url = c.Url
                                                }).ToList());
        }

        /// <summary>
        /// Writes the content as JSON where ObtenerArchivoJson reads it (the AzureJsonContainer blob container with
        /// UseAzureStorage set, ~/Json/ otherwise) and returns its text.
        /// </summary>
        static string Generar(string archivo, object contenido)
        {
            // Serializing once means the text sent back is exactly the text written to the file.
            string json = JsonConvert.SerializeObject(contenido);
            Comun.GenerarArchivo(HostingEnvironment.MapPath("~/Json/"), archivo, json);
            return json;
        }

        /// <summary>
        /// Returning false makes ASP.NET build a new handler instance for each request instead of
        /// pooling one.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each field holds a file's JSON as a string, so the response nests it as an escaped
        /// string. Carrusel, for example, arrives as "[...]" and not as an array.
        /// </summary>
        public struct Respuesta
        {
            public string Carrusel;
            public string CiudadPais;
            public string MasVendidos;
            public string PorBusquedaFechaHora;
            public string MegaMenu;
            public string Buscador;
            public string Subdominio;
            public string ProximosEventos;
            public string Gratuitos;
        }
    }
}
