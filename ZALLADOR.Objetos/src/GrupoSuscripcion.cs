/*
 * Describes a subscription group with its producer, category (as both an ID and an object),
 * bilingual titles and descriptions, image and events. A second type pairs an array of such groups
 * with a page count for paged listings.
 */
namespace ZALLADOR.Objetos
{
	public class GrupoSuscripcion : Base
	{
		public Productora Productor { get; set; }
		public string Nombre { get; set; }

		public string DescripcionIngles { get; set; }

		public int CategorisID { get; set; }
		public string DescripcionEspanol { get; set; }

		public string TituloIngles { get; set; }

		public string TituloEspanol { get; set; }
		public Categoria categoria { get; set; }
		public string Imagen { get; set; }
		public Evento[] Evento { get; set; }
	}

	public class GrupoSuscripcionPaginado
	{
		public GrupoSuscripcion[] GrupoSuscripcion { get; set; }
		public int CantidadPaginas { get; set; }
	}
}
