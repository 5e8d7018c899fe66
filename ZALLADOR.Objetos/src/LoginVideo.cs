/*
 * Profile data for a video login: credentials, email, author name, bio and image, a video count,
 * and the person's first and last name.
 */
namespace ZALLADOR.Objetos
{
	public class LoginVideo : Base
	{
		public string Author { get; set; }
		public string AuthorBio { get; set; }
		public string AuthoName { get; set; }
		public string Imagen { get; set; }
		public string email { get; set; }
		public string Password { get; set; }

		public string login { get; set; }

		public int CantidadDeVideos { get; set; }

		public string Nombre { get; set; }
		public string Apellido { get; set; }
	}
}
