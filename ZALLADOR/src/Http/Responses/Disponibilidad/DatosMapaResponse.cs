/*
 * Response shape for map data: an array of zones with identifiers, name, colour and flags, plus
 * DetailSector entries for the price legend.
 */
using ZALLADOR.Objetos;

namespace ZALLADOR.Http.Responses.Disponibilidad
{
    public class DatosMapaResponse
    {
        public Zona[] Zonas { get; set; }
        public DetailSector[] PreciosLeyenda { get; set; }

        public class Zona
        {
            public int Id { get; set; }
            public string Nombre { get; set; }
            public string Color { get; set; }
            /// <summary>
            /// Numerada is a string, unlike the bool LibreAsignacion, so its values are not limited
            /// to true and false.
            /// </summary>
            public string Numerada { get; set; }
            /// <summary>
            /// Both web ids are nullable and stay null when no value is set, rather than defaulting
            /// to 0.
            /// </summary>
            public int? ZonaWebID { get; set; }
            public int? ZonaWebIDSVG { get; set; }
            public bool LibreAsignacion { get; set; }
            public int SeccionId { get; set; }
        }
    }
}
