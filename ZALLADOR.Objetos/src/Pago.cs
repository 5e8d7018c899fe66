/*
 * One payment record: type, amount in local and US currency, date and attributes. It links to a
 * transaction either as an object or as a nullable ID, and also holds a local sale, an event and
 * an advance-payment flag.
 */
using System;

namespace ZALLADOR.Objetos
{
	public class Pago
	{
		public bool EsAnticipado { get; set; }
		public int ID { get; set; }

		public int TipoPagoID { get; set; }

		public decimal Monto { get; set; }

		public string TipoPago { get; set; }

		public DateTime Fecha { get; set; }

		public AtributoPago[] Atributos { get; set; }

		public Transaccion Transaccion { get; set; }

		public int? transaccionID { get; set; }

		public int ventaLocalID { get; set; }

		public int EventoID { get; set; }
		public decimal MontoUSD { get; set; }
	}
}
