/*
 * Describes a report entry with folder, name, status and creation date, plus string fields named
 * after parameters such as event, function, country, date range, user and language.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class ReportesIntranet
    {
        public int ID { get; set; }
        public string Carpeta { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public int StatusID { get; set; }
        public DateTime Fecha { get; set; }
        public string Funcion { get; set; }
        public string FuncionActivos { get; set; }
        public string Evento { get; set; }
        public string EventoActivos { get; set; }
        public string Pais { get; set; }
        /// <summary>
        /// FechaInicio and FechaFin are strings, unlike Fecha, so no date parsing or range check
        /// happens here.
        /// </summary>
        public string FechaInicio { get; set; }
        public string FechaFin { get; set; }
        public string Usuario { get; set; }
        public string Categoria { get; set; }
        public string Empresa { get; set; }
        public string Idioma { get; set; }
        public string Top { get; set; }
    }
}
