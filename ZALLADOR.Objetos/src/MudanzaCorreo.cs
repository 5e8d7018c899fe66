/*
 * Values for the seat-move email: names and dates of the original and new events as preformatted
 * strings, plus three ticket maps.
 */
using System.Collections.Generic;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Necesario para el correo de mudanza
    /// </summary>
    public class MudanzaCorreo
    {
        public string NombreEventoOriginal { get; set; }

        public string FechaEventoOriginal { get; set; }

        public string NombreEventoNuevo { get; set; }

        public string FechaEventoNuevo { get; set; }

        /// <summary>
        /// Each map goes from a string key to a list of strings, and the original, new and
        /// remaining tickets are kept in separate maps.
        /// </summary>
        public Dictionary<string, List<string>> TicketsEventoOriginal { get; set; }

        public Dictionary<string, List<string>> TicketsEventoNuevo { get; set; }

        public Dictionary<string, List<string>> TicketsEventoRemanente { get; set; }
    }
}
