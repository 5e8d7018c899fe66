using System.Collections.Generic;
using System.Configuration;
using ZALLADOR.Interfaces;
using ZALLADOR.Model;
using ZALLADOR.Objetos;

namespace ZALLADOR.IntegracionMapasTM
{
    /// <summary>
    /// Cliente del servicio de mapas en ApiMapasTM (JSON por GET). El código no nombra sus
    /// recursos; PuestosPorSector y Sincronizacion son los de este cliente.
    /// </summary>
    public class Mapas : ITM
    {
        private readonly ApiClient api = new ApiClient { ApiUrl = ConfigurationManager.AppSettings["ApiMapasTM"] };

        public PuestasWeb[] GetPuestosBySectors(string mapId, string section, string zonaNombre, int zonaWebId)
        {
            var parametros = new Dictionary<string, string>
            {
                { "mapid", mapId },
                { "seccion", section },
                { "zona", zonaNombre },
                { "zonawebid", zonaWebId.ToString() }
            };
            return api.Get<PuestasWeb[]>("PuestosPorSector", parametros);
        }

        public SincronizacionMapas ObtenerPuestoPorSector(int mapId)
        {
            var parametros = new Dictionary<string, string> { { "mapid", mapId.ToString() } };
            return api.Get<SincronizacionMapas>("Sincronizacion", parametros);
        }
    }
}
