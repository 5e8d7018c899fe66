/*
 * Carries one non-nullable integer column of a LINQ to SQL result row, stored in _CiudadrecintoID.
 */
namespace ZALLADOR.Model
{

    public class ListaCiudadResult
    {

        private int _CiudadrecintoID;

        public ListaCiudadResult()
        {
        }

        /// <summary>
        /// Int NOT NULL maps to plain int, so the field starts at 0 and cannot hold null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CiudadrecintoID", DbType = "Int NOT NULL")]
        public int CiudadrecintoID
        {
            get
            {
                return this._CiudadrecintoID;
            }
            set
            {
                if ((this._CiudadrecintoID != value))
                {
                    this._CiudadrecintoID = value;
                }
            }
        }
    }
}
