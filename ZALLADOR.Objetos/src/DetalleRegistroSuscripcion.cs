/*
 * Holds the data for registering one subscription purchase: the subscription id, the number of
 * subscription invoices, the amount, the buyer's email, the invoice ids kept in a single string,
 * the channel and the approval flag. There is no constructor, so strings start null and numbers
 * start at zero.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class DetalleRegistroSuscripcion : Base
    {
        #region Constructores

        #endregion

        #region IRegistro Members

        public Boolean Aprobado
        {
            get;
            set;
        }

        public int SuscripcionID
        {
            get;
            set;
        }

        public int CantidadFacturaSuscripcion
        {
            get;
            set;
        }

        /// <summary>
        /// Computed from DateTime.UtcNow on every read; nothing is stored.
        /// </summary>
        public DateTime Fecha { get { return DateTime.UtcNow; } }

        public decimal Monto
        {
            get;
            set;
        }

        public String email
        {
            get;
            set;
        }

        public String FacturaSuscripcionIDs
        {
            get;
            set;
        }

        public Int32 canalID
        {
            get;
            set;
        }

        #endregion
    }
}
