/*
 * Closing summary for one user. It counts sold, returned, redeemed and reprinted tickets and
 * totals amounts per payment method in local currency and in dollars, next to the Apertura it
 * carries. It does not derive from Base, so it declares its own ID, user and status fields.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Cierre
    {
        /// <summary>
        /// Sets MontoEfectivoUsd to zero, which is also the default for a decimal, so a new
        /// instance starts with every amount at zero.
        /// </summary>
        public Cierre()
        {
            MontoEfectivoUsd = 0;
        }
        #region ............. PROPIEDADES ..............

        public Apertura Apertura { get; set; }

        public int CantidadTickets { get; set; }

        public int CantidadDevuletos { get; set; }

        public int CantidadCanjeados { get; set; }

        public int CantidadReimpresos { get; set; }

        public int UsuarioID { get; set; }

        public DateTime Fecha { get; set; }

        public decimal MontoRecaudado { get; set; }

        /// <summary>
        /// MontoCaja and MontoCajaUSD keep the drawer total in local currency and in dollars as two
        /// separate values.
        /// </summary>
        public decimal MontoCaja { get; set; }
        public decimal MontoCajaUSD { get; set; }

        public decimal MontoDevuelto { get; set; }

        public decimal MontoCanje { get; set; }

        public decimal MontoEfectivo { get; set; }
        public decimal MontoEfectivoUsd { get; set; }
         

        public decimal MontoCredito { get; set; }

        public decimal MontoDebito { get; set; }

        public decimal MontoApertura { get; set; }
        public decimal MontoSquare { get; set; }


        public string Usuario { get; set; }

        /// <summary>
        /// Same name as Apertura.IDVentaLocal; nothing in this class keeps the two in step.
        /// </summary>
        public int idVentaLocal {  get; set; }

        public int statusId { get; set; }

        public int ID { get; set; }

        //transferencia
        public decimal Transferencia { get; set; }


        //metodos de pagos en dolares
        public decimal MontoDebitoUSD { get; set; }
        public decimal MontoCreditoUSD { get; set; }
        public decimal MontoPaypal { get; set; }
        public decimal MontoZelle { get; set; }
        public decimal MontoPagoMovil { get; set; }
        public decimal MontoC2P { get; set; }
        #endregion
    }
}
