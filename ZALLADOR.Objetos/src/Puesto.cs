/*
 * Describes one seat in a section: its row and number, weight, status as ID and text, color,
 * image, web ID and linked ticket.
 */
namespace ZALLADOR.Objetos
{
    public class Puesto
    {
        public int ID { get; set; }
        public int Peso { get; set; }
        public int SeccionID { get; set; }
        public int StatusID { get; set; }
        public string Fila { get; set; }
        public string Numero { get; set; }
        public string Color { get; set; }
        public string Status { get; set; }
        public string Imagen { get; set; }

        public string IDPuestoWeb { set; get; }
        /// <summary>
        /// A string, while the other IDs in this class are ints.
        /// </summary>
        public string TicketID { get;  set; }
    }
}
