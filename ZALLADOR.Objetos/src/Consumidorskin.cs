/*
 * Plain data carriers for a skin-related consumer record and for the result returned for it, with
 * no logic beyond the result's starting values.
 */
namespace ZALLADOR.Objetos
{
   public class Consumidorskin
    {
        public int id;
        public string email;
        public string nombre;
        public string apellido;
        public int detalleregistroId;
        public bool enviarEticket;
        public int skinId;
        public int paisId;
        public string idioma;
    }

    public class Retornoskin
    {
        public int transaccionId;
        public string error;

        /// <summary>
        /// Starts error as an empty string and transaccionId at zero, so a new result reads as no
        /// error and no id instead of null.
        /// </summary>
        public Retornoskin()
        {
            error = string.Empty;
            transaccionId = 0;
        }
    }
}
