/*
 * A flat row of availability counts for one section: assigned, available, sales, producer
 * withdrawals, selected, protected, courtesy, blocked and capacity, with web-map and zone IDs.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class ReporteDisponibilidadSP
    {
        public Int32 CantidadAsignada { get; set; }
        public Int32 CantidadDisponible { get; set; }
        public Int32 DisponibilidadId { get; set; }
        public Int32 TotalVentas { get; set; }
        public Int32 RetiroProductor { get; set; }
        public Int32 Seleccionados { get; set; }
        public Int32 Protegidos { get; set; }
        public Int32 VentasCortesia { get; set; }
        public Int32 Aforo { get; set; }
        public String SeccionNombre { get; set; }
        public int MapaWebID { get; set; }
        public int ZonaID { get; set; }
        public int bloqueados { get; set; }
    }
}
