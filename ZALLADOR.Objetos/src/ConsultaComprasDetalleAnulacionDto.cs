/*
 * Declares a class with no members, so instances carry no data.
 */
namespace ZALLADOR.Objetos
{
    public class ConsultaComprasDetalleAnulacionDto
    {
    }
}
