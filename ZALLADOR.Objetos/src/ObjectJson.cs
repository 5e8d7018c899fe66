/*
 * Pairs a name with JSON content held as a string.
 */
namespace ZALLADOR.Objetos
{
    public class ObjectJson
    {
        public string Nombre { get; set; }

        public string FileJson { get; set; }
    }
}
