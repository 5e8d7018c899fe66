/*
 * Groups per-RUT validity entries under a RecintoID, plus a single-RUT record with a message.
 */
namespace ZALLADOR.Objetos
{
    public class RutValido
    {
        public DetailRutValido[] Ruts { get; set; }
        public string RecintoID { get; set; }
    }

    public class DetailRutValido
    {
        /// <summary>
        /// A new entry starts with an empty Rut and Valido true, so it counts as valid until set to
        /// false.
        /// </summary>
        public DetailRutValido()
        {
            this.Rut = string.Empty;
            Valido = true;
        }

        public string Rut { get; set; }
        public bool Valido { get; set; }
    }

    public class Rut
    {
        public Rut()
        {
            RutNumero = string.Empty;
            Mensaje = string.Empty;
        }
        public string RutNumero { get; set; }
        public string Mensaje { get; set; }
    }
}
