/*
 * Opening record with a date, a cash amount, a local sale ID and a country ID, on top of the
 * fields of Base.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Apertura : Base
    {
        #region ............. PROPIEDADES ..............

        public DateTime Fecha { get; set; }
        public decimal MontoEfectivo { get; set; }

        public int IDVentaLocal { get; set; }
        public int PaisId { get; set; }

        #endregion
    }
}
