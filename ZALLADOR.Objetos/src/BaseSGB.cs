/*
 * Minimal name and ID pair; unlike most records here, it does not derive from Base.
 */
namespace ZALLADOR.Objetos
{
    public class BaseSGB
    {
        public string Nombre { get; set; }
        public int ID { get; set; }
    }
}
