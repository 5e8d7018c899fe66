/*
 * Wraps one page of FormatoBoleto entries together with the number of pages.
 */
namespace ZALLADOR.Objetos
{
    public class ListaFormatoBoleto
    {
        public FormatoBoleto[] FormatoBoleto
        {
            get;
            set;
        }

        public int cantidadPaginas
        {
            get;
            set;
        }
    }
}
