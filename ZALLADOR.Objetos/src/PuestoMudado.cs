/*
 * Links a moved seat to its old and new ticket IDs.
 */
namespace ZALLADOR.Objetos
{
	public class PuestoMudado
	{
		public int TicketIDViejo { get; set; }
		public int TicketIDNuevo { get; set; }
		public int PuestoID { get; set; }
	}
}
