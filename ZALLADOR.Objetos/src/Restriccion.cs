/*
 * Bundles a PuedeComprar flag with a RestriccionCompra, a description, and the consumer and card
 * it concerns.
 */
namespace ZALLADOR.Objetos
{
    public class Restriccion
    {
        public bool PuedeComprar;
        public RestriccionCompra Rectriccion;
        public string Descripcion;
        public Consumidor Usuario;
        public Tarjeta Tarjeta;
    }
}
