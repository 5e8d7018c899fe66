/*
 * Plain result holder with a payment id, an invoice id and a decimal total amount.
 */
namespace ZALLADOR.Http.Responses.Transaccion
{
    public class RegistrarPagoEnEfectivoResponse
    {
        public int PagoId { get; set; }
        public int FacturaId { get; set; }
        public decimal MontoTotal { get; set; }
    }
}
