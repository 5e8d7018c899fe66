/*
 * Gathers everything one home-page view needs: country and city rows, start configuration,
 * carousel items, upcoming, free and temporary home events, and the search index.
 */
namespace ZALLADOR.Objetos
{
    public class PortalWebHome
    {
        public PaisConCiudades[] VerificarCiudadPais { get; set; }
        public Configuracion Inicio { get; set; }
        public Carrusel[] Carrusel { get; set; }
        public Evento[] ProximosEventos { get; set; }
        public Evento[] EventoGratuitos { get; set; }
        public objetoBusqueda Buscador { get; set; }
        public Evento[] EventoHomeTemporal { set; get; }
    }
}
