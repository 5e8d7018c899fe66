/*
 * Holds one ticket line's type, quantity, seat location, prices and fees, and turns stored amounts
 * into tax-free currency text. All three methods divide an amount by 1.16 to remove a 16% tax,
 * round to two decimals and format with "C2" in _Culture.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;

namespace ZALLADOR.Pages
{
    public class Entrada
    {
        public bool ExentoIva { set; get; }
        public string Tipo { get; set; }
        public int Cantidad { get; set; }
        public string PrecioBase { get; set; }
        public string PrecioFinal { get; set; }
        public decimal dPrecioFinal { get; set; }
        public decimal Comision { get; set; }
        public decimal ComisionWeb { get; set; }
        public string ComisionWebstring { get; set; }
        public decimal ImpuestoMuncipal { get; set; }
        public string Puerta { get; set; }
        public string Fila { get; set; }
        public string Puesto { get; set; }
        /// <summary>
        /// PrecioBaseSinIva multiplies this by Cantidad, whereas PrecioFinalSinIva uses
        /// PrecioFinalConComision as it stands.
        /// </summary>
        public decimal PrecioBaseValue { get; set; }
        /// <summary>
        /// When this is null, ToString falls back to the thread's current culture, so the currency
        /// symbol and separators follow the request's culture.
        /// </summary>
        public CultureInfo _Culture { get; set; }
        public decimal PrecioFinalConComision { get; set; }

        /// <summary>
        /// Strips a 16% tax from the web fee: 116.00 / 1.16 = 100.00, formatted as currency in
        /// _Culture.
        /// </summary>
        public string ComisionWebSinIva() {
            decimal ivavalor = 1.16m;
            return (Math.Round(this.ComisionWeb / ivavalor, 2)).ToString("C2", _Culture);
        }

        public string PrecioBaseSinIva()
        {
            decimal ivavalor = 1.16m;
            // Base price times quantity, less 16% tax: 2 × 58.00 = 116.00, and 116.00 / 1.16 =
            // 100.00.
            return (Math.Round((this.PrecioBaseValue * Cantidad) / ivavalor, 2)).ToString("C2", _Culture);
        }

        public string PrecioFinalSinIva()
        {
            decimal ivavalor = 1.16m;
            // Rounds to 2 decimals before formatting, so the shown amount matches the stored one.
            return (Math.Round((this.PrecioFinalConComision) / ivavalor, 2)).ToString("C2", _Culture);
        }
    }
}
