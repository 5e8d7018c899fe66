/*
 * One ticket row for reports, linking event, invoice and invoice-function ids with its price,
 * commission, status and a courtesy flag.
 */
namespace ZALLADOR.Objetos
{
    public class TicketParaReportes
    {
        public int EventoID { get; set; }
        public int FacturaFuncionID { get; set; }
        public int TicketID { get; set; }
        public decimal Precio { get; set; }
        public decimal Comision { get; set; }
        public int FacturaID { get; set; }
        public int StatusID { get; set; }
        public bool esCortesia { get; set; }


    }
}
