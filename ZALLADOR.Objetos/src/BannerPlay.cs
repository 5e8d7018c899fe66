/*
 * Banner with an image, a link URL and a start and end date; it does not derive from Base.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class BannerPlay
    {
        public int id { get; set; }
        public string url { get; set; }
        public DateTime fechaInicio { get; set; }
        public DateTime fechaFin { get; set; }
        public string Imagen { get; set; }
    }
}
