/*
 * Holds one integer ID column, mapped Int NOT NULL, from a LINQ to SQL result row; as a plain int
 * it starts at 0 and cannot be null.
 */
namespace ZALLADOR.Model {
    
    
    public class sp_BuscarUsuariosFiltrosProductoraEmpresaResult {

        private int _ID;

        public sp_BuscarUsuariosFiltrosProductoraEmpresaResult()
        {
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int NOT NULL")]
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
