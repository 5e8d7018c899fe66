/*
 * Parameters for an available-seat search: seat count, show, several zone IDs, an optional section
 * and ticket type, and a base price.
 */
namespace ZALLADOR.Objetos
{
    public class MejorPuestoDisponible
    {
        public int Cantidad { get; set; }

        public int FuncionID { get; set; }

        public int[] ZonasID { get; set; }

        public int? SeccionID { get; set; }

        public decimal PrecioBase { get; set; }

        public int? TipoEntradaID { get; set; }
    }
}
