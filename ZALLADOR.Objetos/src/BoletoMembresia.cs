/*
 * Membership ticket record with ticket, channel, membership and invoice IDs, commission, base
 * price, sale date and door, and further details in DatosAuxiliares; its members are public
 * fields, not properties.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class BoletoMembresia : Base
    {
        #region ............. PROPIEDADES ..............

        public int TicketID;
        public int CanalID;
        public int MembresiaID;
        public int FacturaID;


        public decimal Comision;
        public decimal PrecioBase;


        public DateTime FechaVenta;
        public DatosAuxiliares DatosAuxiliares;
        public string puerta;

        #endregion
    }
}
