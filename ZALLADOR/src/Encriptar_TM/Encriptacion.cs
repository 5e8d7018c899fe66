using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Encriptar_TM.EncriptarTM
{
    /// <summary>
    /// Cifra o resume un texto para los enlaces de recuperación de contraseña. La clave sale del
    /// appSetting EncriptarTMClave.
    /// </summary>
    public class Encriptacion
    {
        public enum Algoritmo
        {
            TripleDES,
            SHA512,
            SHA_256_STRING,
            GENERAR_KEY_CONTRASENIA
        }

        public string Encriptar(string texto, Algoritmo algoritmo)
        {
            byte[] datos = Encoding.UTF8.GetBytes(texto);
            switch (algoritmo)
            {
                case Algoritmo.TripleDES:
                    // Clave de 24 bytes y vector de 8 bytes tomados del SHA-256 de la clave.
                    byte[] hash;
                    using (SHA256 sha = SHA256.Create())
                        hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Clave()));
                    using (TripleDES des = TripleDES.Create())
                    using (ICryptoTransform cifrador = des.CreateEncryptor(hash.Take(24).ToArray(), hash.Skip(24).ToArray()))
                        return Convert.ToBase64String(cifrador.TransformFinalBlock(datos, 0, datos.Length));
                case Algoritmo.SHA512:
                    using (SHA512 sha = SHA512.Create())
                        return Convert.ToBase64String(sha.ComputeHash(datos));
                case Algoritmo.SHA_256_STRING:
                    using (SHA256 sha = SHA256.Create())
                        return string.Concat(sha.ComputeHash(datos).Select(b => b.ToString("x2")));
                case Algoritmo.GENERAR_KEY_CONTRASENIA:
                    // Deriva una llave de 32 bytes del texto, con la clave como sal.
                    using (Rfc2898DeriveBytes llave = new Rfc2898DeriveBytes(datos, Encoding.UTF8.GetBytes(Clave()), 1000))
                        return Convert.ToBase64String(llave.GetBytes(32));
                default:
                    throw new ArgumentOutOfRangeException("algoritmo");
            }
        }

        private static string Clave()
        {
            string clave = ConfigurationManager.AppSettings["EncriptarTMClave"];
            if (string.IsNullOrEmpty(clave))
                throw new ConfigurationErrorsException("Falta el appSetting EncriptarTMClave.");
            return clave;
        }
    }
}
