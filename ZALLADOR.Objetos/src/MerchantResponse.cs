/*
 * Payment gateway reply as kept by the application: amounts, bank and gateway codes and messages,
 * parsed status and type fields, and card holder and number. It also holds links to the
 * registration detail, merchant, channel and subscription detail.
 */
using System;

namespace ZALLADOR.Objetos
{
	public class MerchantResponse : Base
	{
		/// <summary>
		/// Amount is a string, while Monto, AmountUSD and MontoPaypal are decimals; nothing here
		/// converts between them.
		/// </summary>
		public string Amount { get; set; }
        public decimal AmountUSD { get; set; }
		public decimal Monto { get; set; }
		public string BankMessage { get; set; }
		public string BankResponseCode { get; set; }
		public string CorrelationId { get; set; }
		public string Currency { get; set; }
		public string ErrorMessages { get; set; }
		public string GatewayMessage { get; set; }
		public string GatewayResponseCode { get; set; }
		public string ParsedMethodType { get; set; }
		public string MethodType { get; set; }
		public string ParsedTransactionStatus { get; set; }
		public string ParsedBankResponseCode { get; set; }
		public string ParsedGatewayResponseCode { get; set; }
		public string ParsedTransactionType { get; set; }
		public string TransactionId { get; set; }
		public string TransactionStatus { get; set; }
		public string TransactionTag { get; set; }
		public string TransactionType { get; set; }
		public string ValidationStatus { get; set; }
		public string TarjetaHabiente { get; set; }
		public string numero { get; set; }
		/// <summary>
		/// Masks the card number by keeping the first six characters, putting six asterisks in
		/// place of the 7th to 12th, then keeping the rest. For example, "1234567890123456" gives
		/// "123456******3456". numero must be non-null and at least 12 characters long, or
		/// Substring throws.
		/// </summary>
		public string Mascara { get { return numero.Substring(0, 6) + "******" + numero.Substring(12); } }
		public int DetalleRegistroID { get; set; }
		public int MerchantID { get; set; }
		public string telefono { get; set; }
		public string ZipCode { get; set; }
		public int CanalID { get; set; }
		public bool esCortesia { get; set; }
		public int IdTrxServipag { get; set; }
		public DateTime? FechaContable { get; set; }
		public string CodMedioPago { get; set; }
		public int DetalleRegistroSuscripcionID { get; set; }
		public string IdentificadorCliente { get; set; }

		public decimal MontoPaypal { get; set; }
	}
}
