/*
 * Named record tied to a section, holding arrays of the seats, sections and zones it lists, plus
 * the fields of Base.
 */
namespace ZALLADOR.Objetos
{
    public class Bloqueo : Base
    {
        #region PROPIEDADES

        public int SeccionID { get; set; }

        public string Nombre { get; set; }

        public Puesto[] Puestos { get; set; }

        public Seccion[] Secciones { get; set; }

        public Zona[] Zonas { get; set; }

        #endregion
    }
}
