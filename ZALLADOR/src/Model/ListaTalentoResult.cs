/*
 * Carries three columns of a LINQ to SQL result row, all mapped NOT NULL: two integers and one
 * text value. The integers default to 0 and the string to null until loaded or assigned.
 */
namespace ZALLADOR.Model
{

    public class ListaTalentoResult
    {

        private int _CiudadrecintoID;

        private int _TalentoID;

        private string _TalentoNombre;

        public ListaTalentoResult()
        {
        }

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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TalentoID", DbType = "Int NOT NULL")]
        public int TalentoID
        {
            get
            {
                return this._TalentoID;
            }
            set
            {
                if ((this._TalentoID != value))
                {
                    this._TalentoID = value;
                }
            }
        }

        /// <summary>
        /// CanBeNull = false and NOT NULL describe the column only; the setter itself accepts null,
        /// so a hand-built instance can still hold one.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TalentoNombre", DbType = "VarChar(MAX) NOT NULL", CanBeNull = false)]
        public string TalentoNombre
        {
            get
            {
                return this._TalentoNombre;
            }
            set
            {
                // String inequality is ordinal and case-sensitive: "ABC" replacing "abc" is
                // stored, while an identical string skips the write.
                if ((this._TalentoNombre != value))
                {
                    this._TalentoNombre = value;
                }
            }
        }
    }
}
