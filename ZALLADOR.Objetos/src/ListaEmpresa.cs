/*
 * Wraps one page of Empresa results together with the number of pages.
 */
namespace ZALLADOR.Objetos
{
    public class ListaEmpresa
    {
        public Empresa[] Empresas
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
