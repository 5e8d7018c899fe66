/*
 * Custom field definitions. Campo carries a field type ID, a name, a description, a regular
 * expression and an option; TipoCampo names a field type. Personalizacion ties a field, through
 * CampoID, to a function with a number, Spanish and English names and a display setting.
 * CampoPaginado wraps one page of fields with the page count.
 */
namespace ZALLADOR.Objetos
{
    public class Campo : Base
    {
        #region PROPIEDADES

        public int TipoCampoID { get; set; }

        public string Nombre { get; set; }

        public string Descripcion { get; set; }

        public string RegExp { get; set; }

        public string Opcion { get; set; }

        #endregion
    }

    public class TipoCampo
    {
        public int ID { get; set; }

        public string Nombre { get; set; }
    }

    public class Personalizacion : Base
    {
        public int FuncionID { get; set; }

        public int CampoID { get; set; }

        public int Numeracion { get; set; }

        public string Nombre { get; set; }

        public string NombreIngles { get; set; }

        public string Visualizacion { get; set; }
    }

    public class CampoPaginado
    {
        public Campo[] Campos { get; set; }

        public int CantidadPaginas { get; set; }
    }
}
