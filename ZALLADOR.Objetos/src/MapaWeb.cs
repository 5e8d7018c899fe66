/*
 * Describes venue seating maps in two separate shapes that no code here links. MapaWeb nests
 * ZonaWeb items that list SeccionWeb sections, while SincronizacionMapas nests Zones, then
 * Sectors, then seat. Both shapes carry map ids: MapaWeb.ID and ZonaWeb.MapID on one side,
 * SincronizacionMapas.MapID on the other. None of the other classes here refers to PuestasWeb.
 */
using System.Collections.Generic;

namespace ZALLADOR.Objetos
{
    public class MapaWeb2
    {

    }
    /// <summary>
    /// Holds the map picture as raw bytes in ImageByte and its zones as an array, while ZonaWeb
    /// lists its sections in a List.
    /// </summary>
    public class MapaWeb
    {
        public string DescriptionMap { get; set; }
        public string AuditoriumName { get; set; }
        public int ID { get; set; }
        public int IDLocal { get; set; }
        public string VenueName { get; set; }
        public byte[] ImageByte { get; set; }
        public ZonaWeb[] Zones { get; set; }
        public int QuantityRooms { get; set; }
    }

    public class ZonaWeb
    { 

        public string Description { get; set; }
        public int ID { get; set; }
        public int MapID { get; set; }
        public string color { get; set; }
        public List<SeccionWeb> Sectors { get; set; }
    }

    public class SeccionWeb 
    {
        public string Name { get; set; }
        /// <summary>
        /// ID is a string here while ZonaWeb.ID is an int, so section ids can carry non-numeric
        /// text.
        /// </summary>
        public string ID { get; set; }
        public string color { get; set; }
        public int SeatsQuantity { get; set; }

    }

    public class PuestasWeb
    {
        public string Row { get; set; }
        public string ID { get; set; }
        public string NumberSeat { get; set; }
        public int Weighing { get; set; }
        public int Numeration { get; set; }
    }

    public class SincronizacionMapas
    {
        public int ID { get; set; }
        public int AuditoriumCapacity { get; set; }
        public int AuditoriumID { get; set; }
        public string AuditoriumName { get; set; }
        public int QuantityZones { get; set; }
        public int VenueID { get; set; }
        public string VenueName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string CityName { get; set; }
        public string CountryName { get; set; }
        public string ZipCode { get; set; }
        public string Longitud { get; set; }
        public string Latitud { get; set; }
        public string NameMap { get; set; }
        public string StateName { get; set; }
        /// <summary>
        /// Typed as string, not as the chipsZone class of the same name declared below; no code
        /// here connects the two.
        /// </summary>
        public string chipsZone { get; set; }
		public int MapID { get; set; }
        public Zones[] Zones { get; set; }
        public bool isListBestSeat { get; set; }
        public bool isMap { get; set; }
    }

    public class Zones
    {
        /// <summary>
        /// sqlId is the int key on Zones and seat, while Sectors has only the string idgroup.
        /// </summary>
        public int sqlId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool isFreeAllocation { get; set; }
        public Sectors[] sectors { get; set; }
    }

    public class chipsZone
    {
        public string tag { get; set; }
    }

    public class Sectors
    {
        public string idgroup { get; set; }
        public string Name { get; set; }
        public seat[] Seats { get; set; }
    }

    public class seat
    {
        public int sqlId { get; set; }
        public string Row { get; set; }
        public string Label { get; set; }

    }
}
