/*
 * Censura record with names in two languages, and ListaCensura, one page of them with the page
 * count.
 */
namespace ZALLADOR.Objetos
{
    public class Censura : Base
    {
        #region PROPIEDADES
        public string Nombre { get; set; }

        public string NombreIngles { get; set; }

        #endregion
    }

    public class ListaCensura
    {
        public Censura[] censura { get; set; }
        public int cantidadPaginas { get; set; }

    }
}
