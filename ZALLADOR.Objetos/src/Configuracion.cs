/*
 * Defines plain settings objects with no logic: currency display settings, ConfiguracionComercio
 * with a login and the countries it covers, and SGB version and URL settings.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Configuracion
    {
        public string CurrencySymbol { get; set; }
        public string ISO { get; set; } 
        public decimal comisionFinanciera { get; set; } 
        public bool mostrarDecimales { get; set; }
    }

    public class ConfiguracionComercio
    {
        public int ID { get; set; }
        public string Descripcion { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public int StatusID { get; set; }
        public bool PorDefecto { get; set; }
        /// <summary>
        /// Array of per-country entries, each with its own StatusID; it is null until set, so
        /// callers must check it before iterating.
        /// </summary>
        public ConfiguracionComercioPais[] Paises { get; set; }  
    }

    public class ConfiguracionComercioPais
    { 
        public int ID { get; set; }
        public int PaisID { get; set; }
        public int StatusID { get; set; }
    }

    public class ConfiguracionSGB
    {
        public string Version { get; set; }
        public bool Obligatorio { get; set; }
        public string Url { get; set; }
        public int ID { get; set; }
        public string TaquillaURL { get; set; }        
        public int PaisID { get; set; }
    }
}
