/*
 * Holds a seat count, web zone, show, optional section and sales channel for a seat search.
 */
namespace ZALLADOR.Objetos
{
	public class MejorPuesto
	{
		public int Cantidad { get; set; }
		public int ZonaWebID { get; set; }
		public int FuncionID { get; set; }
		public int? SeccionID { get; set; }

		public Canal canal { get; set; }
	}
}
