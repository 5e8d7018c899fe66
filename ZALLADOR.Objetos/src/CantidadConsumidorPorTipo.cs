/*
 * Holds two counts, Guest and Registrado, as plain integer properties.
 */
namespace ZALLADOR.Objetos
{
    public class CantidadConsumidorPorTipo
    {
        public int Guest { get; set; }
        public int Registrado { get; set; }
    }
}
