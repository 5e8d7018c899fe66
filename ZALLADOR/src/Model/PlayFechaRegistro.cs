/*
 * Maps one row of table dbo.PlayFechaRegistro to an object that LINQ to SQL can track. The row has
 * an identity primary key, a nullable date, a nullable integer and a string column. Each setter
 * does nothing if the value is unchanged. Otherwise it runs its partial Changing hook, raises
 * PropertyChanging, stores the value, raises PropertyChanged with the property name and runs its
 * partial Changed hook. PropertyChanging fires before the field is overwritten, which lets a
 * change tracker capture the old state, so that order must be kept.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PlayFechaRegistro")]
    public partial class PlayFechaRegistro : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging event of
        /// every object of this class. Listeners learn that the object is about to change, but not
        /// which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ID;

        private System.Nullable<System.DateTime> _FechaSinc;

        private System.Nullable<int> _UtimoRegistro;

        private string _UltimoRegistroFecha;

    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void IDChanging(int value);
    partial void IDChanged();
    partial void FechaSincChanging(System.Nullable<System.DateTime> value);
    partial void FechaSincChanged();
    partial void UtimoRegistroChanging(System.Nullable<int> value);
    partial void UtimoRegistroChanged();
    partial void UltimoRegistroFechaChanging(string value);
    partial void UltimoRegistroFechaChanged();
    #endregion

        public PlayFechaRegistro()
        {
            OnCreated();
        }

        /// <summary>
        /// Identity primary key; AutoSync.OnInsert makes LINQ to SQL read the database-generated
        /// number back into _ID after an insert, so a value assigned before submitting is replaced.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
                    this.IDChanging(value);
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                    this.IDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaSinc", DbType="DateTime")]
        public System.Nullable<System.DateTime> FechaSinc
        {
            get
            {
                return this._FechaSinc;
            }
            set
            {
                // Lifted comparison on Nullable<DateTime>: null against null counts as equal and
                // raises nothing, while null against a date, either way round, counts as a change.
                if ((this._FechaSinc != value))
                {
                    this.FechaSincChanging(value);
                    this.SendPropertyChanging();
                    this._FechaSinc = value;
                    this.SendPropertyChanged("FechaSinc");
                    this.FechaSincChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UtimoRegistro", DbType="Int")]
        public System.Nullable<int> UtimoRegistro
        {
            get
            {
                return this._UtimoRegistro;
            }
            set
            {
                if ((this._UtimoRegistro != value))
                {
                    this.UtimoRegistroChanging(value);
                    this.SendPropertyChanging();
                    this._UtimoRegistro = value;
                    this.SendPropertyChanged("UtimoRegistro");
                    this.UtimoRegistroChanged();
                }
            }
        }

        /// <summary>
        /// The column holds at most 50 characters, but this setter itself accepts a string of any
        /// length.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UltimoRegistroFecha", DbType="VarChar(50)")]
        public string UltimoRegistroFecha
        {
            get
            {
                return this._UltimoRegistroFecha;
            }
            set
            {
                // String inequality compares contents ordinally, so "a" to "A" is a change, while
                // a different string object with the same text is not.
                if ((this._UltimoRegistroFecha != value))
                {
                    this.UltimoRegistroFechaChanging(value);
                    this.SendPropertyChanging();
                    this._UltimoRegistroFecha = value;
                    this.SendPropertyChanged("UltimoRegistroFecha");
                    this.UltimoRegistroFechaChanged();
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; being virtual, a derived class can change how
        /// the notice is raised.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Unlike the changing notice, each call allocates fresh arguments carrying the specific
        /// property name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
