/*
 * Wraps one page of invoices together with the page count and a total invoice count kept
 * separately from the array length.
 */
namespace ZALLADOR.Objetos
{
    public class ListaFactura
    {
        public Factura[] facturas
        {
            get;
            set;
        }

        public int cantidadPaginas
        {
            get;
            set;
        }

        public int cantidadTotalFacturas
        {
            get;
            set;
        }
    }
}
