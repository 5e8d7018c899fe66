/*
 * Nested menu data. Each MenuItems category carries its country, a subscription flag, cities and
 * producers. Cities hold genres with their counts, and producers hold their subscription groups.
 * Each level holds an array of the next level down, ending at MenuGenero and MenuGrupoSuscripcion.
 */
namespace ZALLADOR.Objetos
{
	public class MenuItems
	{
		public string CategoriaNombre { get; set; }
		public string CategoriaNombreIngles { get; set; }
		public int CategoriaID { get; set; }
		public int paisid { get; set; }
		public MenuCiudad[] Ciudad { get; set; }
		public bool suscripcion { get; set; }
		public MenuProductora[] Productora { get; set; }
	}
	public class MenuProductora
	{
		public int ProductoraID { get; set; }
		public string ProductoraNombre { get; set; }
		public MenuGrupoSuscripcion[] GrupoSuscripcion { get; set; }
	}

	public class MenuGrupoSuscripcion
	{
		public int GrupoSuscripcionID { get; set; }
		public string GrupoSuscripcionNombre { get; set; }
	}

	public class MenuCiudad
	{
		public int CiudadID { get; set; }
		public string CiudadNombre { get; set; }
		public MenuGenero[] genero { get; set; }
	}

	public class MenuGenero
	{
		public int GeneroID { get; set; }
		public string GeneroNombre { get; set; }
		public string GeneroNombreIngles { get; set; }
		public int Cantidad { get; set; }
	}
}
