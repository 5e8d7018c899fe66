/*
 * Describes a venue with its rooms, address, images, map coordinates and two web IDs.
 * FiltroRecinto and FiltroVideo wrap a page of venues or videos with the total page count.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Recinto : Base
    {
        public Int32 NumeroSalas { get; set; }
        public String Nombre { get; set; }
        public Int32 RecintoWebID { get; set; }
        /// <summary>
        /// Kept alongside RecintoWebID; both stay set, and neither replaces the other in this
        /// class.
        /// </summary>
        public Int32 RecintoWebIDNew { set; get; }
        public String Status { get; set; }
        public String Logo { get; set; }
        public String Foto { get; set; }
        public String Mapa { get; set; }
        public Int32 CategoriaID { get; set; }
        public String Ciudad { get; set; }

        public Sala[] Salas { get; set; }
        public Direccion Direccion { get; set; }

        /// <summary>
        /// A plain string; the class does not parse or check its format.
        /// </summary>
        public string coordenadasGoogleMaps { get; set; }
    }

    public class FiltroRecinto
    {
        public Recinto[] Recinto { get; set; }
        public Int32 CantidadPaginas { get; set; }
    }

    public class FiltroVideo
    {
        public Videos[] Video { get; set; }
        public Int32 CantidadPaginas { get; set; }
    }
}
