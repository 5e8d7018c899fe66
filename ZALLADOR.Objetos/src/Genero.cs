/*
 * Data holders for a genre with a name and an English name, and a paged list pairing an array of
 * genres with a page count.
 */
namespace ZALLADOR.Objetos
{
	public class Genero : Base
	{
		public string Nombre { get; set; }
		public string NombreIngles { get; set; }
	}

	public class ListaGenero
	{
		public Genero[] genero { get; set; }
		public int cantidadPaginas { get; set; }
	}
}
