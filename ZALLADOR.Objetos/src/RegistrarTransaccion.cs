/*
 * Carries what is needed to record a purchase: transaction IDs, an optional channel, the buyer,
 * invoices for functions, subscriptions and memberships, payment type, merchant responses, a promo
 * code, and USD amounts.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class RegistrarTransaccion : Base
    {
        /// <summary>
        /// Sets the membership IDs to zero and EsMembresia to false, the same values the types
        /// would have anyway.
        /// </summary>
        public RegistrarTransaccion()
        {
            MembresiaAdicionalID = 0;
            MembresiaID = 0;
            EsMembresia = false;
        }

        public int[] transaccionID { get; set; }
        /// <summary>
        /// Nullable, unlike tipoPagoID, so a purchase with no channel can leave it null.
        /// </summary>
        public int? canalID { set; get; }
        public Consumidor consumidor { set; get; }
        public FacturaFuncion[] FacturaFuncion { get; set; }
        public int tipoPagoID { set; get; }
        public MerchantResponse[] Merchant { set; get; }
        public ValidarCodigo codigo { set; get; }
        public FacturaSuscripcion[] FacturaSuscripcion { set; get; }
        public FacturaMembresia[] FacturaMembresia { get; set; }
        public int MembresiaAdicionalID { get; set; }
        public int MembresiaID { get; set; }
        public Boolean EsMembresia { get; set; }
        public decimal MontoUSD { get; set; }
        /// <summary>
        /// Sits beside MontoUSD and the AplicaUSD flag; the class does not derive any of them from
        /// the others.
        /// </summary>
        public decimal MontoConversionUSD { set; get; }
        public Boolean AplicaUSD { set; get; }
    }
}
