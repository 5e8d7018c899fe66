/*
 * One payment row per invoice for reports, splitting the money into base, commission, total,
 * promocode and donation parts with no arithmetic tying them together.
 */
namespace ZALLADOR.Objetos
{
    public class PagosParaReportes
    {
        public int FacturaID { get; set; }
        public int CantidadTickets { get; set; }
        public int TipoPagoid { get; set; }
        public string TipoPago { get; set; }
        public decimal Monto { get; set; }
        public decimal Comision { get; set; }
        public decimal MontoTotal { get; set; }
        public decimal Promocode { get; set; }
        public decimal MontoDonacion { get; set; }
    }
}
