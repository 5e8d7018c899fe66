/*
 * Carries the amount, buy order, session, return and final URLs, merchant URL, token, show ID and
 * cash-desk value for starting a payment transaction.
 */
namespace ZALLADOR.Objetos
{
	public class InicialTransbank
	{
		public decimal Amount { get; set; }
		public string BuyOrder { get; set; }
		public string SessionID { get; set; }
		public string urlReturn { get; set; }
		public string urlFinal { get; set; }
		/// <summary>
		/// Read-only alias that returns BuyOrder, so setting BuyOrder is the only way to change it.
		/// </summary>
		public string DetalleRegistroID { get { return BuyOrder; } }
		public string Merchanturl { get; set; }
		public string Token { get; set; }
		public int funcionID { get; set; }
		public string transbankcaja { get; set; }
	}
}
