/*
 * Describes a country: its names, currency, ISO code, decimal-display flag, language-region tag,
 * domain and function URL. PaisConCiudades is a flat row that joins one country to one city, with
 * default flags for each, so a country with several cities takes several rows.
 */
using System;


namespace ZALLADOR.Objetos
{
    public class Pais : Base
    {
        public String Nombre { get; set; }
        public String Moneda { get; set; }
        public String ISO { get; set; }
        public String NombreEspanol { get; set; }
        public Boolean MostrarDecimales { get; set; }
        public String Language_Region { get; set; }
        public String Dominio { get; set; }
        public string UrlFuncion { get; set; }
    }


    public class PaisConCiudades
    {
        public int PaisID { get;  set; }
        public string PaisNombre { get;  set; }
        public string PaisNombreIngles { get; set; }
        public bool PaisDefault { get;  set; }
        public int CiudadID { get;  set; }
        public string CiudadNombre { get;  set; }
        public bool CiudadDefault { get;  set; }
        public bool tieneImagen { get; set; }
        /// <summary>
        /// An int, unlike the bool flags around it.
        /// </summary>
        public int home { get; set; }
        public bool mostrar { get; set; }
    }
}
