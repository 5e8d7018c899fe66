/*
 * Groups what a subscription confirmation needs: order number, the subscription and its invoices,
 * client name, totals, donation, events, venues and the Configuracion used for currency display.
 */
namespace ZALLADOR.Objetos
{
    public class ConfirmacionSuscripcion
    {
        public int orden { get; set; }
        public FacturaSuscripcion[] facturaSuscripcion { get; set; }
        public Suscripcion Suscripcion { get; set; }
        public string NombreCliente { get; set; }
        public decimal TotalFactura { get; set; }        
        public decimal Donacion { get; set; }
        public EventoSuscripcion[] Eventos { get; set; }
        public Recinto[] Recintos { get; set; }
        public Configuracion Configuracion { get; set; }
    }
}
