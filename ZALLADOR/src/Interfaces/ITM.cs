using ZALLADOR.Objetos;

namespace ZALLADOR.Interfaces
{
    /// <summary>
    /// Servicio de mapas de asientos: los puestos de una sección de un mapa web, y el recinto con
    /// sus zonas, sectores y puestos para sincronizarlo.
    /// </summary>
    public interface ITM
    {
        PuestasWeb[] GetPuestosBySectors(string mapId, string section, string zonaNombre, int zonaWebId);

        SincronizacionMapas ObtenerPuestoPorSector(int mapId);
    }
}
