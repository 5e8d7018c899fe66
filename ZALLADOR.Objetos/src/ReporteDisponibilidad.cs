/*
 * Groups availability by function, distribution, web map and zone, with one entry per section.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class ReporteDisponibilidad
    {
        public Int32 FuncionID { get; set; }
        public Int32 DistribucionID { get; set; }
        public Int32 mapawebID { get; set; }
        public Int32 ZonaID { get; set; }
        public String ZonaNombre { get; set; }
        public ReporteDisponibilidadSeccion[] SecionDisponibilidad { get; set; }
    }
}
