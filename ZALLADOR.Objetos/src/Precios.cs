/*
 * A section's name, display color and price.
 */
namespace ZALLADOR.Objetos
{
	public class Precios
	{
		public string Seccion { get; set; }
		public decimal precio { get; set; }
		public string SeccionColor { get; set; }
	}
}
