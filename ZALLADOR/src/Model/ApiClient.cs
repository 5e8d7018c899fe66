using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace ZALLADOR.Model
{
    /// <summary>
    /// Cliente HTTP de las APIs propias y de terceros. Los recursos se piden a ApiUrl + recurso:
    /// Post envía los parámetros como formulario (los servicios los reciben en un
    /// NameValueCollection) y Get como query string; las respuestas vienen en JSON.
    /// </summary>
    public class ApiClient
    {
        /// <summary>
        /// Base de las URLs; el recurso se le concatena tal cual.
        /// </summary>
        public string ApiUrl { get; set; }

        public string ConvertToJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// POST de los parámetros como formulario a ApiUrl + recurso; deserializa la respuesta.
        /// </summary>
        public T Post<T>(string recurso, Dictionary<string, string> parametros)
        {
            using (WebClient cliente = new WebClient())
            {
                cliente.Encoding = Encoding.UTF8;
                NameValueCollection formulario = new NameValueCollection();
                foreach (var parametro in parametros)
                    formulario.Add(parametro.Key, parametro.Value);
                byte[] respuesta = cliente.UploadValues(ApiUrl + recurso, "POST", formulario);
                return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(respuesta));
            }
        }

        /// <summary>
        /// POST de un cuerpo JSON a una URL completa (la pasarela PayU); deserializa la respuesta.
        /// </summary>
        public T PostPayU<T>(string json, string url)
        {
            using (WebClient cliente = new WebClient())
            {
                cliente.Encoding = Encoding.UTF8;
                cliente.Headers[HttpRequestHeader.ContentType] = "application/json";
                cliente.Headers[HttpRequestHeader.Accept] = "application/json";
                return JsonConvert.DeserializeObject<T>(cliente.UploadString(url, "POST", json));
            }
        }

        /// <summary>
        /// GET de ApiUrl + recurso con los parámetros en el query string; devuelve el cuerpo.
        /// </summary>
        public string Get(string recurso, Dictionary<string, string> parametros)
        {
            string query = string.Join("&", parametros.Select(p => WebUtility.UrlEncode(p.Key) + "=" + WebUtility.UrlEncode(p.Value)));
            using (WebClient cliente = new WebClient())
            {
                cliente.Encoding = Encoding.UTF8;
                return cliente.DownloadString(ApiUrl + recurso + (query.Length > 0 ? "?" + query : string.Empty));
            }
        }

        public T Get<T>(string recurso, Dictionary<string, string> parametros)
        {
            return JsonConvert.DeserializeObject<T>(Get(recurso, parametros));
        }

        /// <summary>
        /// Envía el JSON con el método dado y devuelve las cabeceras de la respuesta (el login de
        /// Luka entrega ahí el token y el id).
        /// </summary>
        public WebHeaderCollection CallHeader(string metodo, string url, string json)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = metodo;
            request.ContentType = "application/json";
            byte[] cuerpo = Encoding.UTF8.GetBytes(json);
            request.ContentLength = cuerpo.Length;
            using (Stream stream = request.GetRequestStream())
                stream.Write(cuerpo, 0, cuerpo.Length);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                return response.Headers;
        }
    }
}
