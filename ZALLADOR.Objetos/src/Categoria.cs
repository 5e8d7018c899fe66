/*
 * Category with Spanish and English names, and CategoriaPaginado, one page of categories with the
 * total page count.
 */
namespace ZALLADOR.Objetos
{
    public class Categoria : Base
    {
        #region PROPIEDADES

        public string Nombre { get; set; }

        public string NombreIngles { get; set; }

        #endregion
    }

    public class CategoriaPaginado
    {
        public Categoria[] Categoria { get; set; }

        public int CantidadPaginas { get; set; }
    }
}
