/*
 * Section records. Seccion inherits Base and carries map, display and capacity details plus its
 * availability array. SeccionTipoEntrada pairs a section's id, name and counts with its ticket
 * types.
 */
namespace ZALLADOR.Objetos
{
    public class Seccion : Base
    {
        public bool TieneMapa { get; set; }
        public bool MostrarMapaInvertido { get; set; }
        public int Capacidad { get; set; }
        public int Peso { get; set; }
        public int ZonaID { get; set; }
        public string Nombre { get; set; }
        public string Color { get; set; }
        public string Puerta { get; set; }
        public string Generado { get; set; }
        public string Status { get; set; }
        public string Flash { get; set; }
        public string Foto { get; set; }
        public string Imagen { get; set; }
        public string Coordenadas { get; set; }
        /// <summary>
        /// A string, like SeccionWeb.ID, not an int like ZonaID.
        /// </summary>
        public string SeccionWebID { get; set; }
        public Disponibilidad[] Disponibilidad { get; set; }
    }

    public class SeccionTipoEntrada
    {
        public int CantidadDisponible { get; set; }
        public string SeccionNombre { get; set; }
        public int SeccionID { get; set; }
        public int CapacidadSeccion { get; set; }
        public TipoEntrada[] tipoEntrada { get; set; }
    }
}
