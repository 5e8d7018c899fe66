/*
 * Declares an empty internal class, visible only within its own assembly.
 */
namespace ZALLADOR.Objetos
{
    internal class Reportes
    {
    }
}
