/*
 * Common fields of the classes that derive from it: a record ID, a user ID, a status ID, and an
 * error flag with two message strings.
 */
namespace ZALLADOR.Objetos
{
    public class Base
    {
        public int UsuarioID { get; set; }

        public int ID { get; set; }

        public int StatusID { get; set; }

        public string MensajeError { get; set; }
        public string ErrorMerchantShort {  get; set; }

        public bool Error { get; set; }
    }
}
