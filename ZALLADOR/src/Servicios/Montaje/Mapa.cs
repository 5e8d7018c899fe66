/*
 * Stores a seat map posted by a map editor as JSON form fields, and in one variant also writes a
 * Raphael drawing script for it. test1 and test read the same four fields, derive the distinct
 * sections from the element list, and insert a mapa row, a MapaSeccion, Zona and Seccion per
 * section, a MapaElemento per element and a Puesto per seat, all in one transaction committed at
 * the end. test1 also builds a JavaScript string saved as a per-map file, and test returns the new
 * map ID. ordenar groups posted coordinates into columns and rows, and JsTexto and JsLiteral
 * encode values for the script.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Data.Linq;
using System.Drawing;
using System.Globalization;
using System.IO;
using Webpay.Transbank.Library;
using System.ServiceModel.Web;
using System.ServiceModel.Dispatcher;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Puesto = ZALLADOR.Model.Puesto;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives every request a new instance, so nothing is shared between calls.
    /// HttpContext.Current, used for the CORS headers in test and ordenar, is only available when
    /// the host runs in ASP.NET compatibility mode, which this attribute allows.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbMapa
    {
        [WebInvoke(UriTemplate = "test1",
          Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool test1(NameValueCollection nvc)
        {

            // Each field falls back to an empty string when the collection is null or has no keys.
            // A key that is simply absent gives null from the NameValueCollection indexer.
            var jsondata = (nvc == null || !nvc.HasKeys()) ? String.Empty : nvc["elemento"];
            var logo = (nvc == null || !nvc.HasKeys()) ? String.Empty : nvc["imagen"];
            var variables = (nvc == null || !nvc.HasKeys()) ? String.Empty : nvc["Variable"];
            var paths = (nvc == null || !nvc.HasKeys()) ? String.Empty : nvc["path"];


            // Logging happens before any parsing, so the raw request is recorded even when
            // deserialization or the database work later fails.
            Comun.LogGeneral("mapa", "crear", nvc.ToString());

            var var = JsonConvert.DeserializeObject<Mapa_Variables>(variables);
            var paths_varas = JsonConvert.DeserializeObject<String[]>(paths);
            var puestos = JsonConvert.DeserializeObject<objetoMapas[]>(jsondata);
            // Builds one section per distinct section name in the element list. An entry is
            // dropped only when both its name and its color are null, and Distinct with
            // CompradorSeccionPorNombre collapses entries the comparer treats as equal. Later
            // steps find a section by comparing its Nombre with the element's section string, so
            // names are the join key throughout.
            var secciones = puestos.Select(x => new Objetos.Seccion { Nombre = x.section, Color = x.color }).Where(y => y.Color != null || y.Nombre != null).Distinct(new CompradorSeccionPorNombre()).ToList();
            var zones = secciones.Select(x => new Objetos.Zona { Nombre = x.Nombre, Color = x.Color }).ToList();
            var ids = new List<int>();
            string a = "var obj = { };";
            a = a + "var tooltip = { };";
            a = a + "var tooltiptext = { };";

            a = a + "var puestos = { };";
            a = a + "var count = 0;";
            a = a + "var handicap = { };";
            a = a + "var p1 = Raphael('MapaPrincipal', 790, 950);";
            a = a + "var seccionTemp = p1.set();";
            a = a + "window.onload = function() {";

            // Two hidden tooltip shapes with placeholder text, keyed '1' and '2', are created up
            // front for the generated code to show later.
            a = a + "tooltip['1'] = p1.rect(110, 100, 100, 20).hide();";
            a = a + "tooltiptext['1'] = p1.text(130, 110, 'prueba').attr({ fill: 'white'}).hide();";

            a = a + "tooltiptext['2'] = p1.text(130, 110, 'prueba').attr({ fill: 'white'}).hide();";
            a = a + "tooltip['2'] = p1.path('M2.65,39.33h36L50,50.67,61.24,39.42H97.49a2,2,0,0,0,2-2V2.5a2,2,0,0,0-2-2H2.5a2,2,0,0,0-2,2L.65,37.34A2,2,0,0,0,2.65,39.33Z').attr({ fill: 'white'}).hide();";
            var db = new DatabaseDataContext();
            db.Connection.Open();
#pragma warning disable CS0612 // El tipo o el miembro están marcados como obsoletos
            db.Transaction = db.Connection.BeginTransaction();

            try
            {

                var Distribucion_ID = var.DistribucionID;

                var mapa = new mapa
                {
                    cont_filas = var.cont_fila,
                    Descripcion = var.Nombre,
                    Nombre = var.Nombre,
                    LblNum = var.LblNumber,
                    RecNumber = var.RecNumber,
                    num = var.numero
                };

                db.mapas.InsertOnSubmit(mapa);
                // Submitting right after the insert fills in the generated mapa.ID, which the
                // distribution link, the sections, the image and every element below use as a
                // foreign key.
                db.SubmitChanges();

                // First throws when no Distribucion has the posted DistribucionID. The catch block
                // then rolls back the mapa row inserted just before.
                var distribucion = db.Distribucions.Where(d => d.ID == Distribucion_ID).First();


                distribucion.MapaSVGID = mapa.ID;
                db.SubmitChanges();

                foreach (var item in secciones)
                {
                    var sec = new MapaSeccion
                    {
                        Nombre = item.Nombre,
                        MapaID = mapa.ID
                    };

                    db.MapaSeccions.InsertOnSubmit(sec);
                    db.SubmitChanges();
                    item.SeccionWebID = sec.ID.ToString();




                    // Crear Zona
                    var zona = new Model.Zona
                    {
                        Numerada = "0",
                        Nombre = item.Nombre,
                        Peso = 0,
                        Orden = 0,
                        Color = item.Color,
                        Puerta = "N/A",
                        LastModified = DateTime.UtcNow,
                        DistribucionID = Distribucion_ID,
                        StatusID = 1,
                        ZonaWebID = sec.ID

                    };
                    db.Zonas.InsertOnSubmit(zona);
                    db.SubmitChanges();




                    var seccion = new Model.Seccion
                    {
                        Nombre = item.Nombre,
                        Capacidad = puestos.Where(x => x.section == item.Nombre && x.espuesto.ToUpper() == "TRUE").Count(),
                        Peso = 0,
                        Color = item.Color,
                        Puerta = "N/A",
                        LastModified = System.DateTime.UtcNow,
                        ZonaID = zona.ID,
                        StatusID = 1,
                        MostrarInvertido = false,
                        SeccionWebID = sec.ID.ToString()
                    };
                    db.Seccions.InsertOnSubmit(seccion);
                    db.SubmitChanges();
                    item.ID = seccion.ID;
                    ids.Add(seccion.ID);


                }

                #region Background

                byte[] logoBytes = null;

                if (!string.IsNullOrEmpty(logo))
                {
                    // The imagen field must be plain base64. Invalid input throws FormatException
                    // here and the whole map is rolled back.
                    logoBytes = Convert.FromBase64String(logo);


                }
                if (logoBytes != null)
                {
                    // Parallel.Invoke returns only after its action completes, so the upload has
                    // finished before the code goes on. The upload sits outside the database
                    // transaction, so a rollback does not undo it.
                    Parallel.Invoke(() =>
                    {

                        Model.CdnImages.UploadToblob("mapas", "referenciales", logoBytes.ToArray(), DateTime.UtcNow.ToString("dd-MM-yyyy hh:mm:ss"), mapa.ID);

                    }
                      );
                }



                // The image URL is built from a fixed prefix, the map ID and a .jpeg suffix. The
                // row is created whether or not a logo was sent.
                var urlBlobImagen = new imagen
                {
                    url = "https://mapstorage.example/mapas/referenciales" + "_" + mapa.ID.ToString() + ".jpeg",
                    TipoID = 1,
                    Nombre = "referencial",
                    descripcion = "referencial"
                };


                // The background image is drawn at 676 by 810. The view box is set to the same
                // size with fit enabled, so the 790 by 950 paper scales the drawing to fit.
                a = a + " p1.image('" + urlBlobImagen.url + "', 0, 0, 676, 810);";
                a = a + "p1.setViewBox(0, 0, 676, 810, true);";



                db.imagens.InsertOnSubmit(urlBlobImagen);
                db.SubmitChanges();

                // Links the image row to the map. Both IDs exist only because of the SubmitChanges
                // calls above.
                var im_m = new Imagen_Mapa
                {
                    ImagenID = urlBlobImagen.ID,
                    MapaID = mapa.ID
                };
                db.Imagen_Mapas.InsertOnSubmit(im_m);

                db.SubmitChanges();

                #endregion


                foreach (var mapae in puestos)
                {
                    // When an element's discapacitado flag is "TRUE", this fixed ID is written to
                    // Imagen_DiscapacitadoID.
                    var discapacitadoID = 3;
                    var ElementoMapa = new MapaElemento
                    {
                        Asigned_Label = mapae.asigned_label,
                        BD_ID = mapae.BD_ID,
                        Color = mapae.color,
                        Container = mapae.container,
                        Curva = mapae.curva,
                        Discapacitado = mapae.discapacitado,
                        Distancia_x = mapae.distancia_x,
                        EsPuesto = mapae.espuesto,
                        Fila = mapae.fila,
                        Fill = mapae.fill,
                        First = mapae.first,
                        Last = mapae.last,
                        Foco_Distancia = mapae.foco_distancia,
                        Height = mapae.height,
                        Y = mapae.Y,
                        X = mapae.X,
                        IsContainer = mapae.iscontainer,
                        Width = mapae.width,
                        Traslacion = mapae.traslacion,
                        Tipo = mapae.tipo,
                        Text = mapae.text,
                        Section = mapae.section,
                        Remove = mapae.remove,
                        Puesto = mapae.puesto,
                        MapaID = mapa.ID,
                        matrix = mapae.matrix
                    };

                    if (mapae.discapacitado != null)
                    {
                        if (mapae.discapacitado.ToUpper() == "TRUE")
                        {
                            ElementoMapa.Imagen_DiscapacitadoID = discapacitadoID;

                        }
                    }
                    if (mapae.section != "" && mapae.section != null)
                    {
                        ElementoMapa.MapaSeccionID = secciones.Where(x => x.Nombre == mapae.section).ToList().Select(y => int.Parse(y.SeccionWebID)).FirstOrDefault();

                    }






                    db.MapaElementos.InsertOnSubmit(ElementoMapa);
                    db.SubmitChanges();

                    // The element's database ID is written back onto the input object. The script
                    // uses it as the key in obj, handicap and the data('ID') value, so the insert
                    // has to be submitted before any script is generated.
                    mapae.ID = ElementoMapa.ID;
                    if (mapae.espuesto.ToUpper() == "TRUE")
                    {
                        var puesto = new Puesto
                        {
                            Fila = ElementoMapa.Fila,
                            Numero = ElementoMapa.Puesto,
                            Peso = 0,
                            Color = ElementoMapa.Color,
                            LastModified = System.DateTime.UtcNow,
                            SeccionID = (int)secciones.Where(x => x.Nombre == mapae.section).ToList().Select(y => y.ID).FirstOrDefault(),
                            StatusID = 1,
                            IDPuestoWeb = ElementoMapa.ID.ToString(),
                            Ponderacion = 0,
                            Numeracion = 0
                        };
                        db.Puestos.InsertOnSubmit(puesto);
                        db.SubmitChanges();
                        if (mapae.discapacitado != null && mapae.discapacitado.ToUpper() == "TRUE")
                        {
                            // Accessible seats are drawn as a circle filled with the element's
                            // img_url image through fillfit. Their SeccionID data value is the
                            // Seccion row ID from the Puesto. X, Y, R and the six matrix entries
                            // go through JsLiteral, so numeric strings become bare numbers. Text
                            // fields go through JsTexto, so quotes cannot break the single-quoted
                            // literals.
                            a = a + "obj[" + mapae.ID.ToString() + "] = p1.circle(" + JsLiteral(mapae.X) + "," + JsLiteral(mapae.Y) + "," + JsLiteral(mapae.R) + ").transform(['m'," + JsLiteral(mapae.matrix[97]) + "," + JsLiteral(mapae.matrix[98]) + "," + JsLiteral(mapae.matrix[99]) + "," + JsLiteral(mapae.matrix[100]) + "," + JsLiteral(mapae.matrix[101]) + "," + JsLiteral(mapae.matrix[102]) + "])."
                                   + "data('ID', '" + mapae.ID.ToString() + "')."
                                   + "data('Zona', '" + JsTexto(mapae.section.Trim()) + "')."
                                   + "data('Discapacitado', '" + JsTexto(mapae.discapacitado.ToUpper()) + "')."
                                   + "data('Seccion', '" + JsTexto(mapae.section.Trim()) + "')."
                                   + "data('SeccionID', '" + puesto.SeccionID + "')."
                                   + "data('Fila', '" + JsTexto(mapae.fila.Trim()) + "')."
                                   + "data('Numero', '" + JsTexto(mapae.puesto.Trim()) + "')."
                                   + "data('Color', '" + JsTexto(mapae.color) + "')."
                                    +
                                    "tooltip('" + mapae.ID.ToString() + "').attr({ fillfit: '" + JsTexto(mapae.img_url) + "', 'stroke-width': 0}).click(function() { clk(this.data('ID')); }).hover(function() { this.attr({ 'cursor': 'pointer' }) }, function() { this.attr({ 'cursor': 'default' }) });";
                            // The same Raphael element is also registered in handicap under the
                            // element ID.
                            a = a + " handicap[" + mapae.ID.ToString() + "]  = obj[" + mapae.ID.ToString() + "] ;";
                        }
                        else
                        {
                            a = a + "obj[" + mapae.ID.ToString() + "] = p1.circle(" + JsLiteral(mapae.X) + "," + JsLiteral(mapae.Y) + "," + JsLiteral(mapae.R) + ").transform(['m'," + JsLiteral(mapae.matrix[97]) + "," + JsLiteral(mapae.matrix[98]) + "," + JsLiteral(mapae.matrix[99]) + "," + JsLiteral(mapae.matrix[100]) + "," + JsLiteral(mapae.matrix[101]) + "," + JsLiteral(mapae.matrix[102]) + "])."
                                   + "data('ID', '" + mapae.ID.ToString() + "')."
                                   + "data('Zona', '" + JsTexto(mapae.section.Trim()) + "')."
                                   + "data('Discapacitado', '" + JsTexto(mapae.discapacitado?.ToUpper()) + "')."
                                   + "data('Seccion', '" + JsTexto(mapae.section.Trim()) + "')."
                                   + "data('SeccionID', '" + ElementoMapa.MapaSeccionID + "')."
                                   + "data('Fila', '" + JsTexto(mapae.fila.Trim()) + "')."
                                   + "data('Numero', '" + JsTexto(mapae.puesto.Trim()) + "')."
                                   + "data('Color', '" + JsTexto(mapae.discapacitado?.ToUpper() == "TRUE" ? mapae.img_url : mapae.color) + "')."
                                   + "tooltip('" + mapae.ID.ToString() + "').attr({ fill: '" + JsTexto(mapae.color) + "', 'stroke-width': 0}).click(function() { clk(this.data('ID')); }).hover(function() { this.attr({ 'cursor': 'pointer' }) }, function() { this.attr({ 'cursor': 'default' }) });";
                        }
                    }

                    // A text label is drawn for any element whose first or last is non-null,
                    // whether or not it is a seat.
                    if (mapae.first != null || mapae.last != null)
                    {
                        // The first and last data values are C# booleans concatenated into the
                        // string, so they come out as 'True' or 'False'. For example, first ""
                        // gives 'False', first "A" gives 'True', and first null with last set also
                        // gives 'True', because null is not equal to "".
                        a = a + "p1.text(" + JsLiteral(mapae.X) + ", " + JsLiteral(mapae.Y) + ", '" + JsTexto(mapae.text) + "').transform(['m'," + JsLiteral(mapae.matrix[97]) + "," + JsLiteral(mapae.matrix[98]) + "," + JsLiteral(mapae.matrix[99]) + "," + JsLiteral(mapae.matrix[100]) + "," + JsLiteral(mapae.matrix[101]) + "," + JsLiteral(mapae.matrix[102]) + "])." +
                            "data('first','" + (mapae.first == "" ? false : true) + "')." +
                            "data('last','" + (mapae.last == "" ? false : true) + "')." +
                            "data('container', '" + JsTexto(mapae.container) + "')." +
                            "data('iscontainer', " + JsLiteral(mapae.iscontainer) + ")." +
                            "data('asigned_label', '" + JsTexto(mapae.asigned_label) + "')." +
                            "data('espuesto', " + JsLiteral(mapae.espuesto) + ")." + "data('fill', '" + JsTexto(mapae.fill) + "')" +
                            ".attr({ fill: '" + JsTexto(mapae.fill) + "', 'font-size': 14, 'font-family': 'Arial, Helvetica, sans-serif' });";

                    }


                }
                // Each path string becomes a Path row tied to the map and is submitted one at a
                // time.
                foreach (var path in paths_varas)
                {
                    db.Paths.InsertOnSubmit(new Model.Path { MapaID = mapa.ID, Path1 = path });
                    db.SubmitChanges();
                }





                a = a + "blqpuestos();}";
                var archivo = "mapas-" + mapa.ID.ToString() + ".js";

                // The script file is named after the map ID, for example mapas-42.js for map 42.
                // It is written before the commit, and a later rollback does not remove it.
                Model.Comun.GenerarArchivoJS(archivo, a);



                db.Transaction.Commit();




                return true;
            }
            catch (Exception ex)
            {
                // Any failure rolls back every row written by this call. The exception message is
                // returned in an Error with Code 0, inside a WebFaultException carrying HTTP
                // status NoContent.
                db.Transaction.Rollback();
                ZALLADOR.Objetos.Error t = new ZALLADOR.Objetos.Error();
                t.Code = 0;
                t.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(t, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Runs after both the commit and the rollback paths. It detaches the transaction,
                // closes the connection and disposes the context.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        [WebInvoke(UriTemplate = "test",
          Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int test(NameValueCollection nvc)
        {
            // These CORS headers let browser pages from any origin call this endpoint. They need
            // HttpContext.Current, which exists only in ASP.NET compatibility mode.
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            // Unlike test1, this calls nvc.ToString() before the null checks below.
            Comun.LogGeneral("mapa", "crear", nvc.ToString());

            var jsondata = (nvc == null || !nvc.HasKeys()) ? String.Empty : nvc["elemento"];
            var logo = (nvc == null || !nvc.HasKeys()) ? String.Empty : nvc["imagen"];
            var variables = (nvc == null || !nvc.HasKeys()) ? String.Empty : nvc["Variable"];
            var paths = (nvc == null || !nvc.HasKeys()) ? String.Empty : nvc["path"];
            var var = JsonConvert.DeserializeObject<Mapa_Variables>(variables);
            var paths_varas = JsonConvert.DeserializeObject<String[]>(paths);
            var puestos = JsonConvert.DeserializeObject<objetoMapas[]>(jsondata);
            var secciones = puestos.Select(x => new Objetos.Seccion { Nombre = x.section, Color = x.color }).Where(y => y.Color != null || y.Nombre != null).Distinct(new CompradorSeccionPorNombre()).ToList();
            var zones = secciones.Select(x => new Objetos.Zona { Nombre = x.Nombre, Color = x.Color }).ToList();
            var ids = new List<int>();

            var db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            try
            {

                #region Mapa
                var Distribucion_ID = var.DistribucionID;

                var mapa = new mapa
                {
                    cont_filas = var.cont_fila,
                    Descripcion = var.Nombre,
                    Nombre = var.Nombre,
                    LblNum = var.LblNumber,
                    RecNumber = var.RecNumber,
                    num = var.numero
                };

                db.mapas.InsertOnSubmit(mapa);
                db.SubmitChanges();


                // The MapaSVGID change is tracked by the context but is only saved by the next
                // SubmitChanges, inside the path loop or the section loop below.
                var distribucion = db.Distribucions.Where(dis => dis.ID == Distribucion_ID).First();

                //Relacion Distribucion con MapaSVG
                distribucion.MapaSVGID = mapa.ID;

                // Paths are stored before the sections here, and each one is submitted as it is
                // added.
                foreach (var item in paths_varas)
                {
                    var path = new Model.Path
                    {
                        Path1 = item,
                        MapaID = mapa.ID
                    };
                    db.Paths.InsertOnSubmit(path);
                    db.SubmitChanges();
                }
                byte[] logoBytes = null;

                if (!string.IsNullOrEmpty(logo))
                {
                    logoBytes = Convert.FromBase64String(logo);


                }
                if (logoBytes != null)
                {
                    Parallel.Invoke(() =>
                    {

                        Model.CdnImages.UploadToblob("mapas", "referenciales", logoBytes.ToArray(), DateTime.UtcNow.ToString("dd-MM-yyyy hh:mm:ss"), mapa.ID);

                    }
                      );
                }


                #endregion


                // Sections, their elements and their seats are inserted together, section by
                // section. The Zona and Puesto rows record the MapaSeccion and element IDs in the
                // ZonaWebIDSVG and PuestoWebIDSVG columns.
                foreach (var item in secciones)
                {
                    var sec = new MapaSeccion
                    {
                        Nombre = item.Nombre,
                        MapaID = mapa.ID
                    };

                    db.MapaSeccions.InsertOnSubmit(sec);
                    db.SubmitChanges();


                    // Crear Zona
                    var zona = new Model.Zona
                    {
                        Numerada = "0",
                        Nombre = item.Nombre,
                        Peso = 0,
                        Orden = 0,
                        Color = item.Color,
                        Puerta = "N/A",
                        LastModified = DateTime.UtcNow,
                        DistribucionID = Distribucion_ID,
                        StatusID = 1,
                        ZonaWebIDSVG = sec.ID
                    };
                    db.Zonas.InsertOnSubmit(zona);
                    db.SubmitChanges();
                    // busca holds every element whose section string equals this section's name.
                    // It feeds both the capacity count and the element loop, so each matching
                    // element is inserted once, under the first section with that name.
                    var busca = puestos.ToList().Where(x => x.section == item.Nombre).ToList();

                    var seccion = new Model.Seccion
                    {
                        Nombre = item.Nombre,
                        Capacidad = busca.Where(x => x.espuesto.ToUpper() == "TRUE").Count(),
                        Peso = 0,
                        Color = item.Color,
                        Puerta = "N/A",
                        LastModified = System.DateTime.UtcNow,
                        StatusID = 1,
                        MostrarInvertido = false,
                        ZonaID = zona.ID
                    };
                    db.Seccions.InsertOnSubmit(seccion);
                    db.SubmitChanges();

                    foreach (var mapae in busca)
                    {

                        var ElementoMapa = new MapaElemento
                        {
                            Asigned_Label = mapae.asigned_label,
                            BD_ID = mapae.BD_ID,
                            Color = mapae.color,
                            Container = mapae.container,
                            Curva = mapae.curva,
                            Discapacitado = mapae.discapacitado,
                            Distancia_x = mapae.distancia_x,
                            EsPuesto = mapae.espuesto,
                            Fila = mapae.fila,
                            Fill = mapae.fill,
                            First = mapae.first,
                            Last = mapae.last,
                            Foco_Distancia = mapae.foco_distancia,
                            Height = mapae.height,
                            Y = mapae.Y,
                            X = mapae.X,
                            R = mapae.R,
                            IsContainer = mapae.iscontainer,
                            Width = mapae.width,
                            Traslacion = mapae.traslacion,
                            Tipo = mapae.tipo,
                            Text = mapae.text,
                            Section = mapae.section,
                            Remove = mapae.remove,
                            Puesto = mapae.puesto,
                            MapaID = mapa.ID,
                            matrix = mapae.matrix
                        };

                        // Every element in busca has this section's name, so a non-null section is
                        // enough to link it to the MapaSeccion just created.
                        if (mapae.section != null)
                        {
                            ElementoMapa.MapaSeccionID = sec.ID;

                        }

                        db.MapaElementos.InsertOnSubmit(ElementoMapa);
                        db.SubmitChanges();



                        // The Puesto row gets the Seccion ID directly and stores the element ID
                        // both as text in IDPuestoWeb and as a number in PuestoWebIDSVG.
                        if (mapae.espuesto.ToUpper() == "TRUE")
                        {
                            var puesto = new Puesto
                            {
                                Fila = ElementoMapa.Fila,
                                Numero = ElementoMapa.Puesto,
                                Peso = 0,
                                Color = ElementoMapa.Color,
                                LastModified = System.DateTime.UtcNow,
                                StatusID = 1,
                                IDPuestoWeb = ElementoMapa.ID.ToString(),
                                Ponderacion = 0,
                                Numeracion = 0,
                                SeccionID = seccion.ID,
                                PuestoWebIDSVG = ElementoMapa.ID
                            };
                            db.Puestos.InsertOnSubmit(puesto);
                            db.SubmitChanges();

                        }

                    }

                }
                // Picks up non-seat elements whose section matches no section name, such as labels
                // or decorations outside any section. Seats whose section has no match are not
                // inserted by either loop.
                var puestos2 = puestos.ToList().Where(x => x.espuesto.ToUpper() != "TRUE" && !secciones.Any(s => s.Nombre == x.section)).ToList();

                foreach (var mapae in puestos2)
                {
                    // The color is kept only when discapacitado is set and is not "TRUE";
                    // otherwise it becomes black. For example, discapacitado "false" with color
                    // red stays red, while a null discapacitado or "TRUE" gives black.
                    var ElementoMapa = new MapaElemento
                    {
                        Asigned_Label = mapae.asigned_label,
                        BD_ID = mapae.BD_ID,
                        Color = mapae.discapacitado != null ? mapae.discapacitado.ToUpper() == "TRUE" ? "black" : mapae.color : "black",
                        Container = mapae.container,
                        Curva = mapae.curva,
                        Discapacitado = mapae.discapacitado,
                        Distancia_x = mapae.distancia_x,
                        EsPuesto = mapae.espuesto,
                        Fila = mapae.fila,
                        Fill = mapae.fill,
                        First = mapae.first,
                        Last = mapae.last,
                        Foco_Distancia = mapae.foco_distancia,
                        Height = mapae.height,
                        Y = mapae.Y,
                        X = mapae.X,
                        IsContainer = mapae.iscontainer,
                        Width = mapae.width,
                        Traslacion = mapae.traslacion,
                        Tipo = mapae.tipo,
                        Text = mapae.text,
                        Section = mapae.section,
                        Remove = mapae.remove,
                        Puesto = mapae.puesto,
                        MapaID = mapa.ID,
                        matrix = mapae.matrix
                    };


                    db.MapaElementos.InsertOnSubmit(ElementoMapa);
                    db.SubmitChanges();

                }

                db.Transaction.Commit();

                // Returns the generated map ID only after the commit succeeds.
                return mapa.ID;

            }
            catch (Exception ex)
            {
                // Rolls back everything this call wrote and turns the error into a
                // WebFaultException with Code 0 and the exception message, as in test1.
                db.Transaction?.Rollback();

                ZALLADOR.Objetos.Error error = new ZALLADOR.Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;

                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {

                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }

        }


        [WebInvoke(UriTemplate = "ordenar",
          Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public contenedor ordenar(NameValueCollection nvc)
        {
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            // The puestos field must be a JSON array of elementos. Each one needs an x, a y and an
            // ID, and nothing is written to the database.
            var puestos = (nvc == null || !nvc.HasKeys()) ? String.Empty : nvc["puestos"];
            var puestos2 = JsonConvert.DeserializeObject<elementos[]>(puestos);
            // Columns are the distinct x values in ascending order. Each column lists the IDs that
            // share that exact x, sorted by y. For example, A at x 1 y 2, B at x 1 y 1 and C at x
            // 3 y 1 give columns [B, A] and [C].
            var puetosOrd = puestos2.ToList().OrderBy(t => t.x).Select(t => t.x).Distinct();
            var columnas = new List<columna>();
            var filas = new List<fila>();

            foreach (var item in puetosOrd)
            {
                columnas.Add(new columna()
                {
                    column_id = puestos2.ToList().Where(t => t.x == item).OrderBy(t => t.y).Select(t => new ids() { ID = t.ID }).ToArray()
                });
            }

            // Rows are the distinct y values in ascending order, each listing IDs sorted by x. The
            // same example gives rows [B, C] for y 1 and [A] for y 2.
            var puestosOrd2 = puestos2.ToList().OrderBy(t => t.y).Select(t => t.y).Distinct();

            foreach (var item in puestosOrd2)
            {
                filas.Add(new fila()
                {
                    row_id = puestos2.ToList().Where(t => t.y == item).OrderBy(t => t.x).Select(t => new ids() { ID = t.ID }).ToArray()
                });
            }

            var contenedor = new contenedor()
            {
                columnas = columnas.ToArray(),
                filas = filas.ToArray()
            };

            return contenedor;

        }

        /// <summary>
        /// Converts any value to text with the invariant culture and escapes it for use inside a
        /// single-quoted JavaScript string. A null value becomes an empty string.
        /// </summary>
        private static string JsTexto(object valor)
        {
            return HttpUtility.JavaScriptStringEncode(Convert.ToString(valor, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Turns a value into a JavaScript literal. "True" or "false", in any case, become true or
        /// false. Numeric text becomes a round-trip number, so "12.50" gives 12.5 and "1e3" gives
        /// 1000. Any other text is escaped and single-quoted, so abc becomes 'abc'. Null or empty
        /// input returns an empty string, which leaves an empty argument in the generated call.
        /// </summary>
        private static string JsLiteral(object valor)
        {
            var texto = Convert.ToString(valor, CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(texto))
            {
                return texto;
            }
            bool logico;
            if (bool.TryParse(texto, out logico))
            {
                return logico ? "true" : "false";
            }
            double numero;
            if (double.TryParse(texto, NumberStyles.Float, CultureInfo.InvariantCulture, out numero))
            {
                return numero.ToString("R", CultureInfo.InvariantCulture);
            }
            return "'" + HttpUtility.JavaScriptStringEncode(texto) + "'";
        }

    }

    /// <summary>
    /// Response of ordenar: the same element IDs grouped once by row and once by column.
    /// </summary>
    public class contenedor
    {
        public fila[] filas { get; set; }
        public columna[] columnas { get; set; }
    }
    /// <summary>
    /// One row of IDs that share a y value, ordered by x.
    /// </summary>
    public class fila
    {
        public ids[] row_id { get; set; }
    }

}
