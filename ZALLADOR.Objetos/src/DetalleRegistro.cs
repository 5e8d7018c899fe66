/*
 * Holds the data for registering one purchase for a function. It carries the ticket, donation,
 * promocode discount, total and USD amounts, the ticket count, the buyer's email and ids, an
 * optional membership and the approval flag. Fecha is not stored; it is computed when read.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class DetalleRegistro : Base
    {
        #region Constructores
        /// <summary>
        /// Sets both flags and AplicaUSD to false, every amount and FuncionID and CantidadTicket to
        /// zero, and email and TokenCompra to empty strings. tickets, PromoCodeCodigo, the nullable
        /// ids and OrganizacionDonacionPdfValues stay null, and canalID and ConsumidorID stay 0.
        /// </summary>
        public DetalleRegistro()
        {
            this.Aprobado = false;
            this.FuncionID = 0;
            this.CantidadTicket = 0;
            this.MontoTicket = 0;
            this.MontoDonacion = 0;
            this.MontoUSD = 0;
            this.MontoConversionUSD = 0;
            this.Monto = 0;
            this.email = string.Empty;
            this.MontoDescuentoPromocode = 0;
            this.TokenCompra = string.Empty;
            this.TieneTickets = false;
            this.AplicaUSD = false;
            
        }

        #endregion

        public Boolean Aprobado
        {
            get;
            set;
        }

        /// <summary>
        /// Monto is set on its own, apart from MontoTicket, MontoDonacion and
        /// MontoDescuentoPromocode; nothing in this class derives it from them.
        /// </summary>
        public decimal Monto
        {
            get;
            set;
        }

        public Int32 FuncionID
        {
            get;
            set;
        }

        public Int32 CantidadTicket
        {
            get;
            set;
        }

        /// <summary>
        /// Has no setter and no backing field, so each read returns the current DateTime.UtcNow.
        /// Two reads give different values, and the value reflects when it is read, not when the
        /// record was built.
        /// </summary>
        public DateTime Fecha
        {
            get
            {
                return DateTime.UtcNow;
            }
        }

        public String email
        {
            get;
            set;
        }

        public String tickets
        {
            get;
            set;
        }

        public Int32 canalID
        {
            get;
            set;
        }

        public decimal MontoTicket
        {
            get;
            set;
        }

        public decimal MontoDonacion
        {
            get;
            set;
        }

        public int? FuncionOrganizacionDonacionID
        {
            get;
            set;
        }

        public string PromoCodeCodigo
        {
            get;
            set;
        }

        public int? CodigoFuncionCodeID
        {
            get;
            set;
        }

        public decimal MontoDescuentoPromocode
        {
            get;
            set;
        }

        public string TokenCompra
        {
            get;
            set;
        }

        public bool TieneTickets
        {
            get;
            set;
        }

        public int? MembresiaID
        {
            get;
            set;
        }

        public int? MembresiaAdicionalID
        {
            get;
            set;
        }

        public int ConsumidorID
        {
            get;
            set;
        }
        /// <summary>
        /// MontoUSD, MontoConversionUSD and AplicaUSD are independent settable values; nothing here
        /// computes one from another or from Monto.
        /// </summary>
        public decimal MontoUSD
        {
            get;
            set;
        }
        public decimal MontoConversionUSD
        {
            get;
            set;
        }
        public bool AplicaUSD
        {
            get;
            set;
        }
        public OrganizacionDonacionPdfValues OrganizacionDonacionPdfValues
        {
            get;
            set;
        }
    }
}
