/*
 * Records one subscription charge on an invoice: the subscription id, its price and commission,
 * the owning FacturaID and the date.
 */
namespace ZALLADOR.Objetos
{
    using System;

    public partial class FacturaSuscripcion : Base
    {
        public int SuscripcionID
        {
            get;
            set;
        }

        public decimal Precio
        {
            get;
            set;
        }

        public decimal Comision
        {
            get;
            set;
        }

        public int FacturaID
        {
            get;
            set;
        }

        public DateTime Fecha
        {
            get;
            set;
        }
    }
}
