/*
 * Carries a single non-nullable integer ID from a LINQ to SQL result row; until a value is loaded
 * or assigned, ID reads 0.
 */
namespace ZALLADOR.Model
{

    public class ListaEventoResult
    {

        private int _ID;

        public ListaEventoResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ID", DbType = "Int NOT NULL")]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this._ID = value;
                }
            }
        }
    }
}
