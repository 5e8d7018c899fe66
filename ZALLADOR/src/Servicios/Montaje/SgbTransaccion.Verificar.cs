using System.Linq;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbTransaccion
    {
        /// <summary>
        /// Invoices the order (DetalleRegistro) of an approved card transaction that RegistrarTransaccion recorded (Webpay's
        /// return in Pages/FramePaidTB), as VerificarTransaccion of Montaje/TransaccionSuscripcion does for a subscription:
        /// RegistrarPagotransaccional sells its tickets on an invoice paid by the transaction. The transaction's ID, also when
        /// it was invoiced already; 0 when the order has no approved transaction.
        /// </summary>
        [WebGet(UriTemplate = "VerificarTransaccion?detalleregistroid={drID}&usuarioid={uID}", ResponseFormat = WebMessageFormat.Json)]
        public int VerificarTransaccion(string drID, string uID)
        {
            DatabaseDataContext dc = new DatabaseDataContext();
            ZALLADOR.Model.Transaccion tr = dc.Transaccions.Where(tr1 => tr1.DetalleRegistroID == int.Parse(drID) && tr1.DetalleRegistro.Aprobado && tr1.BankResponseCode == "100" && tr1.BankMessage.ToLower() == "approved").FirstOrDefault();

            if (tr == null) return 0;

            if (tr.Pagos.Count() > 0) return tr.ID;

            ZALLADOR.Model.DetalleRegistro dr = tr.DetalleRegistro;
            ZALLADOR.Model.Consumidor consumidor = dc.Consumidors.Where(c => c.Email == dr.Email).FirstOrDefault();
            int[] tickets = dr.Tickets.Split(',').Select(int.Parse).ToArray();

            RegistrarTransaccion trans = new RegistrarTransaccion
            {
                canalID = dr.CanalID,
                consumidor = new ZALLADOR.Objetos.Consumidor { Email = dr.Email, UsuarioID = int.Parse(uID) },
                tipoPagoID = 1,
                transaccionID = new[] { tr.ID },
                Merchant = new[] { new MerchantResponse { ID = tr.ID, Monto = tr.Monto } },
                FacturaFuncion = new[]
                {
                    new ZALLADOR.Objetos.FacturaFuncion
                    {
                        FuncionID = dr.FuncionID.Value,
                        boleto = dc.Tickets.Where(t => tickets.Contains(t.ID)).Select(t => new Boleto { TicketID = t.ID, PrecioBase = t.Precio, Comision = t.Comision }).ToArray()
                    }
                }
            };

            if (consumidor != null)
            {
                trans.consumidor.Nombre = consumidor.Nombre;
                trans.consumidor.Apellido = consumidor.Apellido;
            }

            return RegistrarPagotransaccional(trans) ? tr.ID : 0;
        }
    }
}
