/*
 * Holds a single nullable integer column from a query result, so LINQ to SQL can return the rows
 * as a list of ID values. A NULL in that column gives a null ID rather than a load failure.
 */
namespace ZALLADOR.Model
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System;

    public class FuncionesByUsuarioIDBetweenDateResult
    {
        
        private System.Nullable<int> _ID;
        
        public FuncionesByUsuarioIDBetweenDateResult()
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
                if ((this._ID != value))
                {
                    this._ID = value;
                }
            }
        }
    }
}
