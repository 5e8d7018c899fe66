/*
 * Report of a seat move between shows. MudanzaPuesto holds the new and original event and show,
 * plus an Order value. Each seat gets one MudanzaPuestoDetallePuesto with its row, number, section
 * and zone before and after the move, and whether it was moved.
 */
namespace ZALLADOR.Objetos
{
    public class MudanzaPuesto
    {
        public string EventoNombreNuevo { get; set; }

        public int EventoIDNuevo { get; set; }

        public System.DateTime FuncionFechaNuevo { get; set; }

        public int FuncionIDNuevo { get; set; }

        public string EventoNombreOriginal { get; set; }

        public int EventoIDOriginal { get; set; }

        public System.DateTime FuncionFechaOriginal { get; set; }

        public int FuncionIDOriginal { get; set; }

        public int Order { get; set; }

        public MudanzaPuestoDetallePuesto[] Puesto { get; set; }
    }

    public class MudanzaPuestoDetallePuesto
    {
        public bool Mudado { get; set; }

        public string FilaOriginal { get; set; }

        public string NumeroOriginal { get; set; }

        /// <summary>
        /// Builds "row number" from FilaOriginal and NumeroOriginal, so "B" and "12" give "B 12".
        /// An empty row gives an empty string even when a number is set.
        /// </summary>
        public string AsientoOriginal { get { return FilaOriginal == string.Empty ? string.Empty : (FilaOriginal + " " + NumeroOriginal); } }

        public string SeccionNombreOriginal { get; set; }

        public int SeccionIDOriginal { get; set; }

        public string ZonaNombreOriginal { get; set; }

        public int ZonaIDOriginal { get; set; }

        public string FilaNuevo { get; set; }

        public string NumeroNuevo { get; set; }

        /// <summary>
        /// Same rule for the new seat: "C" and "5" give "C 5", and an empty FilaNuevo gives an
        /// empty string.
        /// </summary>
        public string AsientoNuevo { get { return FilaNuevo == string.Empty ? string.Empty : (FilaNuevo + " " + NumeroNuevo); } }

        public string SeccionNombreNuevo { get; set; }

        public int SeccionIDNuevo { get; set; }

        public string ZonaNombreNuevo { get; set; }

        public int ZonaIDNuevo { get; set; }

    }
}
