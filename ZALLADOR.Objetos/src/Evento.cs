/*
 * Describes an event and the lightweight shapes built around it. Evento holds the full record,
 * with nested objects, arrays of functions and talents, and image and video links. objetoBusqueda
 * groups search hits by kind, and each busqueda class carries an ID, a name and a URL-ready name.
 * EventoPaginado and objetoPorProductora wrap event arrays for paging and listing. EventoSkin
 * repeats a few event details as plain strings instead of nested objects.
 */
using System;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Censura, Genero and Categoria each appear both as an object and as a plain ID. The class
    /// does not keep the two in step, so code that fills one must fill the other if both are read
    /// later.
    /// </summary>
    public class Evento : Base
    {
        public Boolean VentaPorTaquilla { get; set; }
        public Boolean VentaPorCanales { get; set; }
        public Boolean VentaConFanclub { get; set; }
        public int CategoriaID { get; set; }
        public Censura Censura { get; set; }

        public Int32 GeneroID { get; set; }
        public Int32 CensuraID { get; set; }
        public Int32 Year { get; set; }
        public Int32 Rating { get; set; }
        public Decimal PorcentajeIva { get; set; }
        public String Nombre { get; set; }
        public String Subtitulo { get; set; }
        public string SubtituloIngles { set; get; }
        public String Descripcion { get; set; }
        public string DescripcionIngles { set; get; }
        public String Status { get; set; }
        public String CategoriaNombre { get; set; }
        public Genero Genero { get; set; }
        public String Imagen { get; set; }
        public String ImagenSecundaria { get; set; }
        public String ImagenOpcional { get; set; }
        public String VideoUrl { get; set; }
        public String NotaImportante { get; set; }
        public Talento[] Talento { get; set; }
        public String TwitterSearch { get; set; }
        /// <summary>
        /// A non-nullable DateTime: when it is never assigned it reads as DateTime.MinValue, not
        /// null.
        /// </summary>
        public DateTime LastModified { set; get; }
        /// <summary>
        /// EsElroDex and PrincipalElrodex set this event apart as a micro-theater entry;
        /// PrincipalElrodexID points to the main record.
        /// </summary>
        public Boolean EsCancha { get; set; }
        public Boolean EsElroDex { set; get; }
        public Boolean PrincipalElrodex { set; get; }
        public Int32 PrincipalElrodexID { set; get; }
        /// <summary>
        /// Two arrays, this one and FuncionSuscripcion, hold an event's functions. An event that
        /// was loaded without them leaves them null, not empty.
        /// </summary>
        public Funcion[] Funcion { set; get; }
        public Categoria Categoria { get; set; }
        /// <summary>
        /// Like LastModified, these dates read as DateTime.MinValue when unset.
        /// </summary>
        public DateTime FechaPrimeraFuncion { set; get; }
        public DateTime FechaUltimaFuncion { set; get; }
        public int paisID { set; get; }
        public bool Gratuito { set; get; }
        public FuncionSuscripcion[] FuncionSuscripcion { set; get; }
        public int CiudadRecintoID { get; set; }
        public int duracion { get; set; }
        public string URL { set; get; }
    }

    /// <summary>
    /// Ciudad holds GrupoSuscripcion items, not busquedaCiudad, despite its name.
    /// </summary>
    public class objetoPorProductora
    {
        public Evento[] Evento { get; set; }
        public GrupoSuscripcion[] Ciudad { get; set; }
    }
    /// <summary>
    /// Each array holds one kind of search hit. A search with no hits of a kind may leave that
    /// array null.
    /// </summary>
    public class objetoBusqueda
    {
        public busquedaEvento[] Evento { get; set; }
        public busquedaCiudad[] Ciudad { get; set; }
        public busquedaRecinto[] Recinto { get; set; }
        public busquedaTalento[] Talento { get; set; }
        public busquedaSuscripcion[] Suscripcion { get; set; }
    }
    /// <summary>
    /// PrincipalElrodex is included so the result can link to the right micro-theater page.
    /// </summary>
    public class busquedaEvento
    {
        public int ID { set; get; }
        public string Nombre { set; get; }
        public string NombreURL { set; get; }
        public int CategoriaID { set; get; }
        public bool PrincipalElrodex { set; get; }
    }
    /// <summary>
    /// Same ID, Nombre and NombreURL shape as the other busqueda classes. Only busquedaEvento adds
    /// extra fields.
    /// </summary>
    public class busquedaSuscripcion
    {
        public int ID { set; get; }
        public string Nombre { set; get; }
        public string NombreURL { set; get; }
    }

    public class busquedaCiudad
    {
        public int ID { set; get; }
        public string Nombre { set; get; }
        public string NombreURL { set; get; }
    }

    public class busquedaRecinto
    {
        public int ID { set; get; }
        public string Nombre { set; get; }
        public string NombreURL { set; get; }
    }

    public class busquedaTalento
    {
        public int ID { set; get; }
        public string Nombre { set; get; }
        public string NombreURL { set; get; }
    }

    /// <summary>
    /// CantidadPaginas is the total page count; Eventos holds only the current page.
    /// </summary>
    public class EventoPaginado
    {
        public Evento[] Eventos { set; get; }
        public Int32 CantidadPaginas { set; get; }
    }


    /// <summary>
    /// Takes category, genre, censorship and talent as names, so it can be filled without loading
    /// the related objects.
    /// </summary>
    public class EventoSkin
    {
        public Int32 ID { get; set; }
        public String CensuraNombre { get; set; }
        public String Nombre { get; set; }
        public String TalentoNombre { get; set; }
        public String Descripcion { get; set; }
        public String CategoriaNombre { get; set; }
        public String GeneroNombre { get; set; }
        public String VideoURL { get; set; }
    }
}
