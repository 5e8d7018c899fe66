/*
 * Holds one nullable integer column of a LINQ to SQL result row, tied to the private _ID field
 * through Storage.
 */
namespace ZALLADOR.Model {
    
    
    public class FacturaFuncionporUsuarioyFuncionIDResult {

        private System.Nullable<int> _ID;

        public FacturaFuncionporUsuarioyFuncionIDResult()
        {
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int")]
        public System.Nullable<int> ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                // Lifted comparison on int?: null against null counts as equal and skips the
                // write.
                if ((this._ID != value))
                {
                    this._ID = value;
                }
            }
        }
    }
}
