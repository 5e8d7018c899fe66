
/*
 * Groups seat identifiers as plain strings into sold, blocked, and unavailable-by-date arrays.
 */
namespace ZALLADOR.Http.Responses.Disponibilidad
{
    public class PuestosNoDisponibleMapasSvgV2Response
    {
        public string[] vendidos { get; set; }
        public string[] bloqueados { get; set; }
        public string[] no_disponible_por_fecha { get; set; }

        /// <summary>
        /// Pairs a seat id with a numeric status; the three arrays above hold only ids.
        /// </summary>
        public class Puesto
        {
            public string Id { get; set; }
            public int Status { get; set; }

        }
    }
}
