/*
 * Move of a purchase to another show: the moved seats, the original invoice-show ID, old and new
 * show IDs, a price difference and a cash flag.
 */
namespace ZALLADOR.Objetos
{
	public class Mudanza : Base
	{
		public PuestoMudado[] Puestos { get; set; }
		public int FacturaFuncionIDOriginal { get; set; }
		public int FuncionIDNueva { get; set; }
        public int FuncionIDVieja { get; set; }
		public string Descripcion { get; set; }
		public decimal Diferencia { get; set; }
		public bool Efectivo { get; set; }
	}
}
