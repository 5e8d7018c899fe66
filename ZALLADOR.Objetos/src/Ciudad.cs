/*
 * City record that can nest: GranCiudad points to a larger city and CiudadesAgrupadas holds the
 * cities grouped under it. It also carries a country, a state as text and as an object, an
 * abbreviation and image fields. CiudadPaginado wraps one page with the page count.
 */
namespace ZALLADOR.Objetos
{
    public class CiudadRecinto : Base
    {
        #region PROPIEDADES
        public string ciudad { get; set; }

        public string Estado { get; set; } = null;

        public Pais Pais { get; set; }

        public CiudadRecinto GranCiudad { get; set; }

        public Estado ObjEstado { get; set; } = null;

        public CiudadRecinto[] CiudadesAgrupadas { get; set; } = null;

        public string EstadoAbreviado { get; set; } = null;

        public bool Imagen { get; set; } = false;

        public string ImagenCargada { get; set; } = null;
        #endregion
    }

    public class CiudadPaginado
    {
        public CiudadRecinto[] Ciudad { get; set; }

        public int CantidadPaginas { get; set; }
    }
}
