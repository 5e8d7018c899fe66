/*
 * Two simple shapes for zone and sector details keep every value, prices and quantities included,
 * as strings, so any parsing to numbers is left to their users.
 */
namespace ZALLADOR.Objetos
{
    public class DetailZoneTest
    { 
        public string Blocked { get; set; }
        public string Price { get; set; }
        public string Quantity { get; set; }
        public string ZoneId { get; set; }      

    }

    public class DetailSector
    {
        public string Color { get; set; }
        public string Price { get; set; }
        public string Quantity { get; set; }
        public string ID { get; set; }
        public string ISO { get; set; }
        public string Symbol { get; set; }


        
    }
     
}
