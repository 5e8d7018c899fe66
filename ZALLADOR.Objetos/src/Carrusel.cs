/*
 * Carousel entry for an event: main and category flags, event ID, name and status, a date range
 * with a time zone ID, a position, category, city and country IDs, and a URL.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Carrusel : Base
    {
        #region PROPIEDADES

        public bool principal { get; set; }

        public bool Categoria { get; set; }

        public int EventoID { get; set; }

        public string EventoNombre { get; set; }

        public DateTime FechaInicio { get; set; }

        public DateTime FechaFin { get; set; }

        public int Posicion { get; set; }

        public string TimeZoneID { get; set; }

        public int CategoriaID { get; set; }

        public int CiudadID { get; set; }

        public int EventoStatusID { get; set; }

        public int PaisID { get; set; }

        public string Url { get; set; }
        #endregion
    }
}
