/*
 * Maps one row of table dbo.VIdeoPlay_uploaded to a LINQ to SQL entity with twelve column
 * properties: a database-generated identity key, two nullable integers and nine strings. Most
 * values, including Duration and created_at, are kept as plain text, so nothing here parses,
 * validates or bounds them; the declared VarChar sizes apply only in the database. Every setter
 * follows one sequence. It returns early if the value is unchanged. Otherwise it calls the partial
 * Changing hook with the new value, raises PropertyChanging, assigns the field, raises
 * PropertyChanged with the property's name, then calls the partial Changed hook.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.VIdeoPlay_uploaded")]
    public partial class VIdeoPlay_uploaded : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared across all instances and reused for every changing notice; its empty property
        /// name means a listener cannot tell which column is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ID;

        private System.Nullable<int> _ID_Externo;

        private string _Filename;

        private string _Duration;

        private string _Source;

        private string _created_at;

        private string _preview_image_url;

        private System.Nullable<int> _Auhor_id;

        private string _auhtor_title;

        private string _author_description;

        private string _author_image;

        private string _middleKey;

    #region Extensibility Method Definitions
    /// <summary>
    /// Optional hook points. A Changing hook sees the incoming value while the field still holds
    /// the old one, and a Changed hook runs after both notices. Calls to hooks with no body in any
    /// part of the class are dropped by the language.
    /// </summary>
    partial void OnCreated();
    partial void IDChanging(int value);
    partial void IDChanged();
    partial void ID_ExternoChanging(System.Nullable<int> value);
    partial void ID_ExternoChanged();
    partial void FilenameChanging(string value);
    partial void FilenameChanged();
    partial void DurationChanging(string value);
    partial void DurationChanged();
    partial void SourceChanging(string value);
    partial void SourceChanged();
    partial void created_atChanging(string value);
    partial void created_atChanged();
    partial void preview_image_urlChanging(string value);
    partial void preview_image_urlChanged();
    partial void Auhor_idChanging(System.Nullable<int> value);
    partial void Auhor_idChanged();
    partial void auhtor_titleChanging(string value);
    partial void auhtor_titleChanged();
    partial void author_descriptionChanging(string value);
    partial void author_descriptionChanged();
    partial void author_imageChanging(string value);
    partial void author_imageChanged();
    partial void middleKeyChanging(string value);
    partial void middleKeyChanged();
    #endregion

        /// <summary>
        /// OnCreated runs once per construction. Fields start at their defaults, so ID is 0 and
        /// every nullable or string column is null until set or loaded.
        /// </summary>
        public VIdeoPlay_uploaded()
        {
            OnCreated();
        }

        /// <summary>
        /// Identity primary key; AutoSync.OnInsert copies the value the database assigns back into
        /// _ID after insert, replacing whatever was set before.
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
                // Equal values skip the block, so reassigning the current ID raises no events and
                // runs no hooks.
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

        /// <summary>
        /// Nullable int column; under the lifted != comparison, null over null is unchanged, while
        /// 5 over null counts as a change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_Externo", DbType="Int")]
        public System.Nullable<int> ID_Externo
        {
            get
            {
                return this._ID_Externo;
            }
            set
            {
                if ((this._ID_Externo != value))
                {
                    this.ID_ExternoChanging(value);
                    this.SendPropertyChanging();
                    this._ID_Externo = value;
                    this.SendPropertyChanged("ID_Externo");
                    this.ID_ExternoChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Filename", DbType="VarChar(500)")]
        public string Filename
        {
            get
            {
                return this._Filename;
            }
            set
            {
                // String != compares text, not references, and is case-sensitive, so assigning an
                // equal copy of the current filename is ignored.
                if ((this._Filename != value))
                {
                    this.FilenameChanging(value);
                    this.SendPropertyChanging();
                    this._Filename = value;
                    this.SendPropertyChanged("Filename");
                    this.FilenameChanged();
                }
            }
        }

        /// <summary>
        /// Duration is text of up to 10 characters in the database; no time format is imposed or
        /// checked here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Duration", DbType="VarChar(10)")]
        public string Duration
        {
            get
            {
                return this._Duration;
            }
            set
            {
                if ((this._Duration != value))
                {
                    this.DurationChanging(value);
                    this.SendPropertyChanging();
                    this._Duration = value;
                    this.SendPropertyChanged("Duration");
                    this.DurationChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Source", DbType="VarChar(20)")]
        public string Source
        {
            get
            {
                return this._Source;
            }
            set
            {
                if ((this._Source != value))
                {
                    this.SourceChanging(value);
                    this.SendPropertyChanging();
                    this._Source = value;
                    this.SendPropertyChanged("Source");
                    this.SourceChanged();
                }
            }
        }

        /// <summary>
        /// created_at is a string, not a DateTime, so any ordering or comparison on it is textual
        /// rather than chronological.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_created_at", DbType="VarChar(100)")]
        public string created_at
        {
            get
            {
                return this._created_at;
            }
            set
            {
                if ((this._created_at != value))
                {
                    this.created_atChanging(value);
                    this.SendPropertyChanging();
                    this._created_at = value;
                    this.SendPropertyChanged("created_at");
                    this.created_atChanged();
                }
            }
        }

        /// <summary>
        /// VarChar(MAX) column, so the database imposes no practical length bound on the stored URL
        /// text.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_preview_image_url", DbType="VarChar(MAX)")]
        public string preview_image_url
        {
            get
            {
                return this._preview_image_url;
            }
            set
            {
                if ((this._preview_image_url != value))
                {
                    this.preview_image_urlChanging(value);
                    this.SendPropertyChanging();
                    this._preview_image_url = value;
                    this.SendPropertyChanged("preview_image_url");
                    this.preview_image_urlChanged();
                }
            }
        }

        /// <summary>
        /// Nullable integer; as with ID_Externo, null and a number are distinct states for the
        /// change check.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Auhor_id", DbType="Int")]
        public System.Nullable<int> Auhor_id
        {
            get
            {
                return this._Auhor_id;
            }
            set
            {
                if ((this._Auhor_id != value))
                {
                    this.Auhor_idChanging(value);
                    this.SendPropertyChanging();
                    this._Auhor_id = value;
                    this.SendPropertyChanged("Auhor_id");
                    this.Auhor_idChanged();
                }
            }
        }

        /// <summary>
        /// One of three VarChar(MAX) text columns set independently of Auhor_id; this class keeps
        /// no link between them.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_auhtor_title", DbType="VarChar(MAX)")]
        public string auhtor_title
        {
            get
            {
                return this._auhtor_title;
            }
            set
            {
                if ((this._auhtor_title != value))
                {
                    this.auhtor_titleChanging(value);
                    this.SendPropertyChanging();
                    this._auhtor_title = value;
                    this.SendPropertyChanged("auhtor_title");
                    this.auhtor_titleChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_author_description", DbType="VarChar(MAX)")]
        public string author_description
        {
            get
            {
                return this._author_description;
            }
            set
            {
                if ((this._author_description != value))
                {
                    this.author_descriptionChanging(value);
                    this.SendPropertyChanging();
                    this._author_description = value;
                    this.SendPropertyChanged("author_description");
                    this.author_descriptionChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_author_image", DbType="VarChar(MAX)")]
        public string author_image
        {
            get
            {
                return this._author_image;
            }
            set
            {
                if ((this._author_image != value))
                {
                    this.author_imageChanging(value);
                    this.SendPropertyChanging();
                    this._author_image = value;
                    this.SendPropertyChanged("author_image");
                    this.author_imageChanged();
                }
            }
        }

        /// <summary>
        /// middleKey is limited to 300 characters by the database column, not by this setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_middleKey", DbType="VarChar(300)")]
        public string middleKey
        {
            get
            {
                return this._middleKey;
            }
            set
            {
                if ((this._middleKey != value))
                {
                    this.middleKeyChanging(value);
                    // Raised before the assignment, so a tracker reacting to it still sees the old
                    // middleKey value.
                    this.SendPropertyChanging();
                    this._middleKey = value;
                    this.SendPropertyChanged("middleKey");
                    this.middleKeyChanged();
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips raising when no handler is attached; protected virtual lets a derived class
        /// replace how the notice is sent.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Builds new arguments on each call naming the exact property, unlike the shared changing
        /// arguments.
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
