/*
 * Two plain records: an attendee count per state and county, and a zip code registration tied to
 * an email and county.
 */
namespace ZALLADOR.Objetos
{
    public class BandShellSummaryItem
    {
        public string State { get; set; }
        public string County { get; set; }
        public int attendees { get; set; }
    }

    public class ZipCodeRegister
    {
        public int ID { get; set; }
        public string zipcode { get; set; }
        public string email { get; set; }

        public string County { get; set; }
    }
}
