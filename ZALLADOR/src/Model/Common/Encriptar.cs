/*
 * Static helpers that turn a string into a hash string. Md5 and GetSHA1 hash the ASCII bytes and
 * return lowercase hex. EncriptarMd5 computes SHA-1, not MD5, over UTF-16 bytes and returns
 * Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZALLADOR.Model.Common
{
  public class Encriptar
  {
    public static string Md5(string str)
    {
      MD5 md5 = MD5.Create();
      // ASCIIEncoding turns each non-ASCII character into '?', so strings that differ only in such
      // characters hash the same.
      ASCIIEncoding asciiEncoding = new ASCIIEncoding();
      byte[] inputBuffer = (byte[]) null;
      StringBuilder stringBuilder = new StringBuilder();
      byte[] bytes = asciiEncoding.GetBytes(str);
      inputBuffer = md5.ComputeHash(bytes);
      for (int index = 0; index < inputBuffer.Length; ++index)
        stringBuilder.AppendFormat("{0:x2}", (object) inputBuffer[index]);
      return stringBuilder.ToString();
    }

    public static string EncriptarMd5(string str)
    {
      SHA1 shA1 = (SHA1) new SHA1CryptoServiceProvider();
      // UnicodeEncoding is UTF-16 little-endian, two bytes per character, so the hash differs from
      // GetSHA1 for the same text. The 20-byte digest becomes 28 Base64 characters.
      byte[] bytes = new UnicodeEncoding().GetBytes(str);
      byte[] inArray = shA1.ComputeHash(bytes);
      return Convert.ToBase64String(inArray);
    }

    public static string GetSHA1(string str)
    {
      SHA1 sha1 = SHA1.Create();
      ASCIIEncoding asciiEncoding = new ASCIIEncoding();
      byte[] inputBuffer = (byte[]) null;
      StringBuilder stringBuilder = new StringBuilder();
      byte[] bytes = asciiEncoding.GetBytes(str);
      inputBuffer = sha1.ComputeHash(bytes);
      for (int index = 0; index < inputBuffer.Length; ++index)
        stringBuilder.AppendFormat("{0:x2}", (object) inputBuffer[index]);
      return stringBuilder.ToString();
    }
  }
}
