/*
 * Carries four nullable columns of a LINQ to SQL result row: two integer IDs, a date-time and a
 * text value of up to 50 characters. Storage ties each column to its private field, so loading
 * fills fields without calling the setters.
 */
namespace ZALLADOR.Model {
    
    
    public class ObtenerGratuitosPorCiudadResult {

        private System.Nullable<int> _FuncionID;

        /// <summary>
        /// Null when the row has no date; reading FuncionFecha.Value on such a row throws
        /// InvalidOperationException.
        /// </summary>
        private System.Nullable<System.DateTime> _FuncionFecha;

        private System.Nullable<int> _EventoID;

        private string _timezone;

        public ObtenerGratuitosPorCiudadResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int")]
        public System.Nullable<int> FuncionID
        {
            get
            {
                return this._FuncionID;
            }
            set
            {
                if ((this._FuncionID != value))
                {
                    this._FuncionID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionFecha", DbType="DateTime")]
        public System.Nullable<System.DateTime> FuncionFecha
        {
            get
            {
                return this._FuncionFecha;
            }
            set
            {
                // Same-tick DateTime values are equal even if their Kind differs, so such an
                // assignment leaves the stored Kind unchanged.
                if ((this._FuncionFecha != value))
                {
                    this._FuncionFecha = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoID", DbType="Int")]
        public System.Nullable<int> EventoID
        {
            get
            {
                return this._EventoID;
            }
            set
            {
                if ((this._EventoID != value))
                {
                    this._EventoID = value;
                }
            }
        }
        
        /// <summary>
        /// VarChar(50) describes the column; the setter does not trim or check length, so a longer
        /// string assigned in code is kept whole.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_timezone", DbType="VarChar(50)")]
        public string timezone
        {
            get
            {
                return this._timezone;
            }
            set
            {
                if ((this._timezone != value))
                {
                    this._timezone = value;
                }
            }
        }
    }
}
