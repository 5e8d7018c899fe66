/*
 * Maps each row of the dbo.ConfiguracionSGB table to one object through LINQ to SQL attributes.
 * Each property's Storage names its private field, so LINQ to SQL fills and reads those fields
 * directly instead of calling the setters. Setters only assign when the value differs and raise no
 * change events. The partial hooks let another part of the class add behaviour at creation, load
 * and validation.
 */
namespace ZALLADOR.Model
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ConfiguracionSGB")]
    public partial class ConfiguracionSGB
    {
        private string _Version;
        private bool _Obligatoria;
        private string _UrlDescarga;
        /// <summary>
        /// Nullable because the PaisID column is a plain Int that allows NULL, unlike the NOT NULL
        /// columns.
        /// </summary>
        private System.Nullable<int> _PaisID;
        private string _TaquillaURL;
        /// <summary>
        /// The database fills this through IDENTITY, so a new object keeps 0 until it is inserted.
        /// </summary>
        private int _ID;

        public ConfiguracionSGB()
        {
            // Runs after every field holds its default: null strings, false, a null PaisID and an
            // ID of 0.
            OnCreated();
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Version", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string Version
        {
            get
            {
                return this._Version;
            }
            set
            {
                if ((this._Version != value))
                {
                    this._Version = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Obligatoria", DbType="Bit NOT NULL")]
        public bool Obligatoria
        {
            get
            {
                return this._Obligatoria;
            }
            set
            {
                if ((this._Obligatoria != value))
                {
                    this._Obligatoria = value;
                }
            }
        }

        /// <summary>
        /// The column is VarChar(80) NOT NULL, so a value must be non-null and fit the column's 80
        /// characters to be stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UrlDescarga", DbType="VarChar(80) NOT NULL", CanBeNull=false)]
        public string UrlDescarga
        {
            get
            {
                return this._UrlDescarga;
            }
            set
            {
                if ((this._UrlDescarga != value))
                {
                    this._UrlDescarga = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int")]
        public System.Nullable<int> PaisID
        {
            get
            {
                return this._PaisID;
            }
            set
            {
                if ((this._PaisID != value))
                {
                    this._PaisID = value;
                }
            }
        }

        /// <summary>
        /// TaquillaURL is the only string column that may be NULL, with room for 100 characters.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaquillaURL", DbType="VarChar(100)")]
        public string TaquillaURL
        {
            get
            {
                return this._TaquillaURL;
            }
            set
            {
                if ((this._TaquillaURL != value))
                {
                    this._TaquillaURL = value;
                }
            }
        }

        /// <summary>
        /// With AutoSync.Always, LINQ to SQL reads the generated ID back into this property after
        /// an insert or an update.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.Always, DbType="Int NOT NULL IDENTITY", IsDbGenerated=true)]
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

        /// <summary>
        /// LINQ to SQL invokes OnLoaded after it builds an object from a row, and OnValidate with
        /// the pending ChangeAction while it submits changes.
        /// </summary>
        partial void OnLoaded();
        partial void OnValidate(ChangeAction action);
        partial void OnCreated();
    }
}
