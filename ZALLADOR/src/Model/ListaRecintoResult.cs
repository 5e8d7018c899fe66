/*
 * Carries two integer columns of a LINQ to SQL result row: RecintoID, mapped NOT NULL and typed
 * int, and DireccionID, nullable and typed int?.
 */
namespace ZALLADOR.Model
{

    public class ListaRecintoResult
    {

        private int _RecintoID;

        private System.Nullable<int> _DireccionID;

        public ListaRecintoResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_RecintoID", DbType = "Int NOT NULL")]
        public int RecintoID
        {
            get
            {
                return this._RecintoID;
            }
            set
            {
                if ((this._RecintoID != value))
                {
                    this._RecintoID = value;
                }
            }
        }

        /// <summary>
        /// A row can have a RecintoID with no DireccionID; check HasValue before reading .Value,
        /// which throws on null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DireccionID", DbType = "Int")]
        public System.Nullable<int> DireccionID
        {
            get
            {
                return this._DireccionID;
            }
            set
            {
                if ((this._DireccionID != value))
                {
                    this._DireccionID = value;
                }
            }
        }
    }
}
