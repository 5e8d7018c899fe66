/*
 * Holds one row of a LINQ to SQL result with thirteen columns: five integers, four strings, one
 * date-time and three bit flags. Each ColumnAttribute names its private field through Storage, so
 * the mapping fills the fields directly, and the field names must keep matching those strings.
 * Every column is nullable, either as Nullable<T> or as a string, so any value may be null after
 * loading. The class only stores values; it computes and validates nothing.
 */
namespace ZALLADOR.Model {
    
    
    public class FuncionPorEventoYCiudadResult {

        private System.Nullable<int> _funcionID;

        private System.Nullable<int> _mapawebid;

        private System.Nullable<int> _eventoid;

        private string _extra;

        /// <summary>
        /// A null date means the row had none; reading fecha.Value then throws
        /// InvalidOperationException, so callers check HasValue first.
        /// </summary>
        private System.Nullable<System.DateTime> _fecha;

        private System.Nullable<int> _ciudadID;

        private string _cidudadNombre;

        private string _recintoNombre;

        private System.Nullable<int> _recintoID;

        /// <summary>
        /// Three-state flag from a Bit column: CiudadConsulta == true treats null like false, while
        /// CiudadConsulta != false treats null like true, so the test chosen decides how missing
        /// values behave.
        /// </summary>
        private System.Nullable<bool> _CiudadConsulta;

        private string _timezonenombre;

        private System.Nullable<bool> _Gratuito;

        private System.Nullable<bool> _ReservacionGratuito;

        /// <summary>
        /// Leaves all thirteen fields at their default of null, so an instance made by hand reads
        /// as an all-null row until properties are assigned.
        /// </summary>
        public FuncionPorEventoYCiudadResult()
        {
        }

        /// <summary>
        /// Because Storage names _funcionID, rows loaded by LINQ to SQL write the field directly,
        /// and this setter runs only when other code assigns the property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_funcionID", DbType="Int")]
        public System.Nullable<int> funcionID
        {
            get
            {
                return this._funcionID;
            }
            set
            {
                // Lifted inequality on int?: 5 over 5 or null over null skips the write, while 5
                // over null stores 5. With no change event raised, the outcome equals a plain
                // assignment.
                if ((this._funcionID != value))
                {
                    this._funcionID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mapawebid", DbType="Int")]
        public System.Nullable<int> mapawebid
        {
            get
            {
                return this._mapawebid;
            }
            set
            {
                if ((this._mapawebid != value))
                {
                    this._mapawebid = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventoid", DbType="Int")]
        public System.Nullable<int> eventoid
        {
            get
            {
                return this._eventoid;
            }
            set
            {
                if ((this._eventoid != value))
                {
                    this._eventoid = value;
                }
            }
        }
        
        /// <summary>
        /// VarChar(MAX) puts no length cap on the column, so this string may be any size, empty or
        /// null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_extra", DbType="VarChar(MAX)")]
        public string extra
        {
            get
            {
                return this._extra;
            }
            set
            {
                if ((this._extra != value))
                {
                    this._extra = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fecha", DbType="DateTime")]
        public System.Nullable<System.DateTime> fecha
        {
            get
            {
                return this._fecha;
            }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but
                // another Kind, Utc against Local, counts as equal and the field keeps its old
                // Kind.
                if ((this._fecha != value))
                {
                    this._fecha = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ciudadID", DbType="Int")]
        public System.Nullable<int> ciudadID
        {
            get
            {
                return this._ciudadID;
            }
            set
            {
                if ((this._ciudadID != value))
                {
                    this._ciudadID = value;
                }
            }
        }
        
        /// <summary>
        /// The Storage string must spell the field exactly as _cidudadNombre; renaming the field
        /// without updating that string breaks the mapping.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cidudadNombre", DbType="VarChar(MAX)")]
        public string cidudadNombre
        {
            get
            {
                return this._cidudadNombre;
            }
            set
            {
                if ((this._cidudadNombre != value))
                {
                    this._cidudadNombre = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recintoNombre", DbType="VarChar(MAX)")]
        public string recintoNombre
        {
            get
            {
                return this._recintoNombre;
            }
            set
            {
                if ((this._recintoNombre != value))
                {
                    this._recintoNombre = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recintoID", DbType="Int")]
        public System.Nullable<int> recintoID
        {
            get
            {
                return this._recintoID;
            }
            set
            {
                if ((this._recintoID != value))
                {
                    this._recintoID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CiudadConsulta", DbType="Bit")]
        public System.Nullable<bool> CiudadConsulta
        {
            get
            {
                return this._CiudadConsulta;
            }
            set
            {
                // For bool?, null and false differ, so assigning false over null does store false.
                if ((this._CiudadConsulta != value))
                {
                    this._CiudadConsulta = value;
                }
            }
        }
        
        /// <summary>
        /// Kept as raw text; nothing in this class parses it or checks its value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_timezonenombre", DbType="VarChar(MAX)")]
        public string timezonenombre
        {
            get
            {
                return this._timezonenombre;
            }
            set
            {
                if ((this._timezonenombre != value))
                {
                    this._timezonenombre = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Gratuito", DbType="Bit")]
        public System.Nullable<bool> Gratuito
        {
            get
            {
                return this._Gratuito;
            }
            set
            {
                if ((this._Gratuito != value))
                {
                    this._Gratuito = value;
                }
            }
        }
        
        /// <summary>
        /// Stored apart from Gratuito; nothing here keeps the two flags consistent, so any
        /// combination, including one null and one set, can appear.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReservacionGratuito", DbType="Bit")]
        public System.Nullable<bool> ReservacionGratuito
        {
            get
            {
                return this._ReservacionGratuito;
            }
            set
            {
                if ((this._ReservacionGratuito != value))
                {
                    this._ReservacionGratuito = value;
                }
            }
        }
    }
}
