/*
 * Location record that adds country and city IDs, country names in English and Spanish, a city
 * name, a domain and a URL to Base.
 */
namespace ZALLADOR.Objetos
{
    public class BaseUbicacion : Base
    {
        public int paisID { get; set; }
        public int ciudadID { get; set; }
        public string PaisNombreIngles { get; set; }
        public string PaisNombreEspanol { get; set; }
        public string ciudadNombre { get; set; }
        public string Dominio { get; set; }
        public string UrlFuncion { get; set; }
    }
}
