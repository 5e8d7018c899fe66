/*
 * Channel record with an entity name in two languages, a user name, a password in text and numeric
 * form, and a status string.
 */
namespace ZALLADOR.Objetos
{
    public class Canal : Base
    {
        #region PROPIEDADES

        public string Ente { get; set; }

        public string Usuario { get; set; }

        public string Password { get; set; }

        public string Status { get; set; }
        public int PasswordNumerico { get; set; }
        public string EnteEspanol { get; set; }

        #endregion
    }
}
