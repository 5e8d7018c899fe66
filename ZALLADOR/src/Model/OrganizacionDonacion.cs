/*
 * Maps one row of the dbo.OrganizacionDonacion table to an object that LINQ to SQL can load, track
 * and save. Each column has a private field and a public property. A setter does nothing when the
 * value is unchanged; otherwise it calls a Changing hook, raises PropertyChanging, writes the
 * field, raises PropertyChanged with the property name, then calls a Changed hook. Two EntitySet
 * collections hold FuncionOrganizacionDonacion and SkinOrganizacionDonacion rows keyed by this
 * row's ID, and an EntityRef holds the Pais row named by PaisID. The attach and detach callbacks
 * and the Pais setter keep both sides of each link, and the PaisID key, in step.
 */
namespace ZALLADOR.Model
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.ComponentModel;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.OrganizacionDonacion")]
    public partial class OrganizacionDonacion : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One args instance with an empty property name is shared by every PropertyChanging event
        /// of every instance, so a change notice never allocates. Listeners learn that the object
        /// is about to change, but not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Identity key backing field. On a new object it stays 0 until the database assigns a
        /// value on insert, as set up by the ID column mapping below.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Column fields start at their type defaults until the object is loaded or a setter runs:
        /// null for strings and nullable types, 0 for the int fields. Nombre, Descripcion and
        /// DescripcionIngles are NOT NULL in their mappings, so a new object needs them set before
        /// it is saved.
        /// </summary>
        private string _Nombre;
        private string _Descripcion;
        private string _DescripcionIngles;
        /// <summary>
        /// Foreign key to Pais. It is written through the PaisID property and also directly by the
        /// Pais setter, and it must agree with the entity held in _Pais.
        /// </summary>
        private int _PaisID;
        /// <summary>
        /// Montos and the two option columns are kept as plain text. Nothing in this class parses
        /// or checks them. MontosOpcion2 and MontosOpcion3 are limited to 50 characters, while
        /// Montos is VarChar(MAX).
        /// </summary>
        private string _Montos;
        private string _Mensaje;
        private string _MensajeIngles;
        private string _TituloDescriptionSkin1;
        private string _DescripcionSkin1;
        private string _TituloDescriptionSkin2;
        private string _DescripcionSkin2;
        private string _TituloDescriptionSkin3;
        private string _DescripcionSkin3;
        private string _NombreIngles;
        private string _TituloDescriptionSkin1Ingles;
        private string _DescripcionSkin1Ingles;
        private string _TituloDescriptionSkin2Ingles;
        private string _DescripcionSkin2Ingles;
        private string _TituloDescriptionSkin3Ingles;
        private string _DescripcionSkin3Ingles;
        private string _MontosOpcion2;
        private string _MontosOpcion3;
        /// <summary>
        /// Nullable ints hold null as a valid stored value. In the setters, null compares equal
        /// only to another null, so moving from null to 0 counts as a change and raises both
        /// events.
        /// </summary>
        private System.Nullable<int> _PaisIDOpcion2;
        private System.Nullable<int> _PaisIDOpcion3;
        private System.Nullable<int> _EmpresaID;
        private System.Nullable<int> _ProductoraID;
        /// <summary>
        /// From here on most string columns are VarChar(255). The class neither trims values nor
        /// checks their length, so the 255 limit is left to the database.
        /// </summary>
        private string _BannerDonacionGrande;
        private string _BannerDonacionGrande_en;
        private string _BannerDonacionPequeno;
        /// <summary>
        /// Three-state flag mapped to a nullable Bit column: null, false or true. This class gives
        /// null no default meaning, so each reader has to decide how to treat it.
        /// </summary>
        private System.Nullable<bool> _allowOtherAmount;
        private string _labelPayButton;
        private string _labelPayButton_en;
        private string _labelCart;
        private string _laberCart_en;
        private string _confirmacionTitle;
        private string _confirmacionTitle_en;
        private string _confirmacionText;
        private string _confirmacionText_en;
        private string _sendgridTemplate;
        private string _sendgridTemplate_en;
        private string _descripcionPDF1;
        private string _descripcionPDF2;
        private string _descripcionPDF3;
        private string _descripcionPDF1_en;
        private string _descripcionPDF2_en;
        private string _descripcionPDF3_en;
        private string _labelMontos;
        private string _labelMontos_en;
        private System.Nullable<bool> _allowMultipleSelection;
        /// <summary>
        /// Child rows whose OrganizacionDonacionID equals this row's ID. The constructor builds
        /// this set with attach and detach callbacks, so it is never null on an instance created
        /// through that constructor.
        /// </summary>
        private EntitySet<FuncionOrganizacionDonacion> _FuncionOrganizacionDonacions;

        private EntitySet<SkinOrganizacionDonacion> _SkinOrganizacionDonacions;

        /// <summary>
        /// Holds the Pais row once it is loaded or assigned. Its HasLoadedOrAssignedValue flag
        /// decides whether PaisID may still be changed directly through its setter.
        /// </summary>
        private EntityRef<Pais> _Pais;

        /// <summary>
        /// Partial hooks, one Changing/Changed pair per column. The matching setter calls the
        /// Changing hook with the new value before anything is written, and calls the Changed hook
        /// after PropertyChanged. A Changing body that throws therefore leaves the field and events
        /// untouched. The language removes calls to a partial method that has no body.
        /// </summary>
        partial void OnIDChanging(int value);
        partial void OnIDChanged();
        partial void OnNombreChanging(string value);
        partial void OnNombreChanged();
        partial void OnDescripcionChanging(string value);
        partial void OnDescripcionChanged();
        partial void OnDescripcionInglesChanging(string value);
        partial void OnDescripcionInglesChanged();
        partial void OnPaisIDChanging(int value);
        partial void OnPaisIDChanged();
        partial void OnMontosChanging(string value);
        partial void OnMontosChanged();
        partial void OnMensajeChanging(string value);
        partial void OnMensajeChanged();
        partial void OnMensajeInglesChanging(string value);
        partial void OnMensajeInglesChanged();
        partial void OnTituloDescriptionSkin1Changing(string value);
        partial void OnTituloDescriptionSkin1Changed();
        partial void OnDescripcionSkin1Changing(string value);
        partial void OnDescripcionSkin1Changed();
        partial void OnTituloDescriptionSkin2Changing(string value);
        partial void OnTituloDescriptionSkin2Changed();
        partial void OnDescripcionSkin2Changing(string value);
        partial void OnDescripcionSkin2Changed();
        partial void OnTituloDescriptionSkin3Changing(string value);
        partial void OnTituloDescriptionSkin3Changed();
        partial void OnDescripcionSkin3Changing(string value);
        partial void OnDescripcionSkin3Changed();
        partial void OnNombreInglesChanging(string value);
        partial void OnNombreInglesChanged();
        partial void OnTituloDescriptionSkin1InglesChanging(string value);
        partial void OnTituloDescriptionSkin1InglesChanged();
        partial void OnDescripcionSkin1InglesChanging(string value);
        partial void OnDescripcionSkin1InglesChanged();
        partial void OnTituloDescriptionSkin2InglesChanging(string value);
        partial void OnTituloDescriptionSkin2InglesChanged();
        partial void OnDescripcionSkin2InglesChanging(string value);
        partial void OnDescripcionSkin2InglesChanged();
        partial void OnTituloDescriptionSkin3InglesChanging(string value);
        partial void OnTituloDescriptionSkin3InglesChanged();
        partial void OnDescripcionSkin3InglesChanging(string value);
        partial void OnDescripcionSkin3InglesChanged();
        partial void OnMontosOpcion2Changing(string value);
        partial void OnMontosOpcion2Changed();
        partial void OnMontosOpcion3Changing(string value);
        partial void OnMontosOpcion3Changed();
        partial void OnPaisIDOpcion2Changing(System.Nullable<int> value);
        partial void OnPaisIDOpcion2Changed();
        partial void OnPaisIDOpcion3Changing(System.Nullable<int> value);
        partial void OnPaisIDOpcion3Changed();
        partial void OnEmpresaIDChanging(System.Nullable<int> value);
        partial void OnEmpresaIDChanged();
        partial void OnProductoraIDChanging(System.Nullable<int> value);
        partial void OnProductoraIDChanged();
        partial void OnBannerDonacionGrandeChanging(string value);
        partial void OnBannerDonacionGrandeChanged();
        partial void OnBannerDonacionGrande_enChanging(string value);
        partial void OnBannerDonacionGrande_enChanged();
        partial void OnBannerDonacionPequenoChanging(string value);
        partial void OnBannerDonacionPequenoChanged();
        partial void OnallowOtherAmountChanging(System.Nullable<bool> value);
        partial void OnallowOtherAmountChanged();
        partial void OnlabelPayButtonChanging(string value);
        partial void OnlabelPayButtonChanged();
        partial void OnlabelPayButton_enChanging(string value);
        partial void OnlabelPayButton_enChanged();
        partial void OnlabelCartChanging(string value);
        partial void OnlabelCartChanged();
        partial void OnlaberCart_enChanging(string value);
        partial void OnlaberCart_enChanged();
        partial void OnconfirmacionTitleChanging(string value);
        partial void OnconfirmacionTitleChanged();
        /// <summary>
        /// This pair, and the two pairs below with doubled prefixes, are the hooks that the setters
        /// of confirmacionTitle_en, confirmacionText_en and sendgridTemplate_en call. A hook body
        /// has to use these names exactly as they stand, not names built from the property.
        /// </summary>
        partial void Onconfirmacionconfirmacion_entitleChanging(string value);
        partial void Onconfirmacionconfirmacion_entitleChanged();
        partial void OnconfirmacionTextChanging(string value);
        partial void OnconfirmacionTextChanged();
        partial void Onconfirmacionconfirmacion_entextChanging(string value);
        partial void Onconfirmacionconfirmacion_entextChanged();
        partial void OnsendgridTemplateChanging(string value);
        partial void OnsendgridTemplateChanged();
        partial void Onsendgridsendgrid_entemplateChanging(string value);
        partial void Onsendgridsendgrid_entemplateChanged();
        partial void OndescripcionPDF1Changing(string value);
        partial void OndescripcionPDF1Changed();
        partial void OndescripcionPDF2Changing(string value);
        partial void OndescripcionPDF2Changed();
        partial void OndescripcionPDF3Changing(string value);
        partial void OndescripcionPDF3Changed();
        partial void OndescripcionPDF1_enChanging(string value);
        partial void OndescripcionPDF1_enChanged();
        partial void OndescripcionPDF2_enChanging(string value);
        partial void OndescripcionPDF2_enChanged();
        partial void OndescripcionPDF3_enChanging(string value);
        partial void OndescripcionPDF3_enChanged();
        partial void OnlabelMontosChanging(string value);
        partial void OnlabelMontosChanged();
        partial void OnlabelMontos_enChanging(string value);
        partial void OnlabelMontos_enChanged();
        partial void OnallowMultipleSelectionChanging(System.Nullable<bool> value);
        partial void OnallowMultipleSelectionChanged();

        /// <summary>
        /// Creates an unattached row. Both child sets start empty with this object's callbacks
        /// wired in. The Pais reference starts with no loaded or assigned value, so PaisID can
        /// still be set directly.
        /// </summary>
        public OrganizacionDonacion()
        {
            // The callbacks run whenever an entity is added to or removed from the set. This is
            // how adding a child here also sets the child's back-reference to this row.
            this._FuncionOrganizacionDonacions = new EntitySet<FuncionOrganizacionDonacion>(new Action<FuncionOrganizacionDonacion>(this.attach_FuncionOrganizacionDonacions), new Action<FuncionOrganizacionDonacion>(this.detach_FuncionOrganizacionDonacions));
            this._SkinOrganizacionDonacions = new EntitySet<SkinOrganizacionDonacion>(new Action<SkinOrganizacionDonacion>(this.attach_SkinOrganizacionDonacions), new Action<SkinOrganizacionDonacion>(this.detach_SkinOrganizacionDonacions));
            // A default EntityRef has HasLoadedOrAssignedValue false. The PaisID setter relies on
            // this to allow a raw key to be written before any Pais is assigned.
            this._Pais = default(EntityRef<Pais>);
        }

        /// <summary>
        /// IsDbGenerated with AutoSync.OnInsert means the database assigns the key and LINQ to SQL
        /// copies it back into _ID after the insert. Reading ID on a new object before it is
        /// submitted therefore returns 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID {
            get {
                return this._ID;
            }
            set {
                // Assigning the current value is a no-op: no hooks run and no events fire.
                // Otherwise the steps follow the order described above. The change tracker relies
                // on PropertyChanging arriving before the write so it can keep the original
                // values.
                if ((this._ID != value))
                {
                    this.OnIDChanging(value);
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                    this.OnIDChanged();
                }
            }
        }

        /// <summary>
        /// CanBeNull=false and the NOT NULL column mark Nombre as required, yet the setter itself
        /// accepts null. Only the mapping and the table rule null out. Unlike the VarChar(MAX)
        /// descriptions, this column is capped at 500 characters.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(500) NOT NULL", CanBeNull=false)]
        public string Nombre {
            get {
                return this._Nombre;
            }
            set {
                // String != compares by value, so assigning an equal string held in a different
                // instance is not a change and raises nothing.
                if ((this._Nombre != value))
                {
                    this.OnNombreChanging(value);
                    this.SendPropertyChanging();
                    this._Nombre = value;
                    this.SendPropertyChanged("Nombre");
                    this.OnNombreChanged();
                }
            }
        }

        /// <summary>
        /// Descripcion and DescripcionIngles are the only unlimited-length columns declared NOT
        /// NULL. Both must be non-null before an insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Descripcion {
            get {
                return this._Descripcion;
            }
            set {
                if ((this._Descripcion != value))
                {
                    this.OnDescripcionChanging(value);
                    this.SendPropertyChanging();
                    this._Descripcion = value;
                    this.SendPropertyChanged("Descripcion");
                    this.OnDescripcionChanged();
                }
            }
        }

        /// <summary>
        /// Independent of Descripcion. Setting one never updates the other, and neither falls back
        /// to the other anywhere in this class.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionIngles", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
        public string DescripcionIngles {
            get {
                return this._DescripcionIngles;
            }
            set {
                if ((this._DescripcionIngles != value))
                {
                    this.OnDescripcionInglesChanging(value);
                    this.SendPropertyChanging();
                    this._DescripcionIngles = value;
                    this.SendPropertyChanged("DescripcionIngles");
                    this.OnDescripcionInglesChanged();
                }
            }
        }

        /// <summary>
        /// PaisID is the key side of the Pais association declared below. Once _Pais holds a loaded
        /// or assigned entity, the key can change only by assigning a different Pais.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int NOT NULL")]
        public int PaisID {
            get {
                return this._PaisID;
            }
            set {
                if ((this._PaisID != value))
                {
                    // Keeps the key and the entity from disagreeing. Example: Pais is already set
                    // to a row with ID 3, and PaisID is then set to 5. This throws
                    // ForeignKeyReferenceAlreadyHasValueException instead of leaving key 5 next to
                    // an entity with ID 3. Setting PaisID to 3 again stops at the equality test
                    // above and never reaches this check.
                    if (this._Pais.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    // Hooks and events run only after the guard passes, so a rejected change
                    // leaves no notifications behind.
                    this.OnPaisIDChanging(value);
                    this.SendPropertyChanging();
                    this._PaisID = value;
                    this.SendPropertyChanged("PaisID");
                    this.OnPaisIDChanged();
                }
            }
        }

        /// <summary>
        /// Nullable VarChar(MAX). Null and the empty string are distinct values here, so switching
        /// between them counts as a change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Montos", DbType="VarChar(MAX)")]
        public string Montos {
            get {
                return this._Montos;
            }
            set {
                if ((this._Montos != value))
                {
                    this.OnMontosChanging(value);
                    this.SendPropertyChanging();
                    this._Montos = value;
                    this.SendPropertyChanged("Montos");
                    this.OnMontosChanged();
                }
            }
        }

        /// <summary>
        /// Mensaje and MensajeIngles are separate nullable columns. Setting one never touches the
        /// other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mensaje", DbType="VarChar(MAX)")]
        public string Mensaje {
            get {
                return this._Mensaje;
            }
            set {
                if ((this._Mensaje != value))
                {
                    this.OnMensajeChanging(value);
                    this.SendPropertyChanging();
                    this._Mensaje = value;
                    this.SendPropertyChanged("Mensaje");
                    this.OnMensajeChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MensajeIngles", DbType="VarChar(MAX)")]
        public string MensajeIngles {
            get {
                return this._MensajeIngles;
            }
            set {
                if ((this._MensajeIngles != value))
                {
                    this.OnMensajeInglesChanging(value);
                    this.SendPropertyChanging();
                    this._MensajeIngles = value;
                    this.SendPropertyChanged("MensajeIngles");
                    this.OnMensajeInglesChanged();
                }
            }
        }

        /// <summary>
        /// The Skin1 to Skin3 title and description columns, and their Ingles versions further
        /// down, are twelve independent nullable columns. No code here ties a title to its
        /// description or to the SkinOrganizacionDonacions set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TituloDescriptionSkin1", DbType="VarChar(MAX)")]
        public string TituloDescriptionSkin1 {
            get {
                return this._TituloDescriptionSkin1;
            }
            set {
                if ((this._TituloDescriptionSkin1 != value))
                {
                    this.OnTituloDescriptionSkin1Changing(value);
                    this.SendPropertyChanging();
                    this._TituloDescriptionSkin1 = value;
                    this.SendPropertyChanged("TituloDescriptionSkin1");
                    this.OnTituloDescriptionSkin1Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionSkin1", DbType="VarChar(MAX)")]
        public string DescripcionSkin1 {
            get {
                return this._DescripcionSkin1;
            }
            set {
                if ((this._DescripcionSkin1 != value))
                {
                    this.OnDescripcionSkin1Changing(value);
                    this.SendPropertyChanging();
                    this._DescripcionSkin1 = value;
                    this.SendPropertyChanged("DescripcionSkin1");
                    this.OnDescripcionSkin1Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TituloDescriptionSkin2", DbType="VarChar(MAX)")]
        public string TituloDescriptionSkin2 {
            get {
                return this._TituloDescriptionSkin2;
            }
            set {
                if ((this._TituloDescriptionSkin2 != value))
                {
                    this.OnTituloDescriptionSkin2Changing(value);
                    this.SendPropertyChanging();
                    this._TituloDescriptionSkin2 = value;
                    this.SendPropertyChanged("TituloDescriptionSkin2");
                    this.OnTituloDescriptionSkin2Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionSkin2", DbType="VarChar(MAX)")]
        public string DescripcionSkin2 {
            get {
                return this._DescripcionSkin2;
            }
            set {
                if ((this._DescripcionSkin2 != value))
                {
                    this.OnDescripcionSkin2Changing(value);
                    this.SendPropertyChanging();
                    this._DescripcionSkin2 = value;
                    this.SendPropertyChanged("DescripcionSkin2");
                    this.OnDescripcionSkin2Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TituloDescriptionSkin3", DbType="VarChar(MAX)")]
        public string TituloDescriptionSkin3 {
            get {
                return this._TituloDescriptionSkin3;
            }
            set {
                if ((this._TituloDescriptionSkin3 != value))
                {
                    this.OnTituloDescriptionSkin3Changing(value);
                    this.SendPropertyChanging();
                    this._TituloDescriptionSkin3 = value;
                    this.SendPropertyChanged("TituloDescriptionSkin3");
                    this.OnTituloDescriptionSkin3Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionSkin3", DbType="VarChar(MAX)")]
        public string DescripcionSkin3 {
            get {
                return this._DescripcionSkin3;
            }
            set {
                if ((this._DescripcionSkin3 != value))
                {
                    this.OnDescripcionSkin3Changing(value);
                    this.SendPropertyChanging();
                    this._DescripcionSkin3 = value;
                    this.SendPropertyChanged("DescripcionSkin3");
                    this.OnDescripcionSkin3Changed();
                }
            }
        }

        /// <summary>
        /// Unlike Nombre, NombreIngles is nullable and unlimited in length. A row can therefore be
        /// saved with only Nombre filled in.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreIngles", DbType="VarChar(MAX)")]
        public string NombreIngles {
            get {
                return this._NombreIngles;
            }
            set {
                if ((this._NombreIngles != value))
                {
                    this.OnNombreInglesChanging(value);
                    this.SendPropertyChanging();
                    this._NombreIngles = value;
                    this.SendPropertyChanged("NombreIngles");
                    this.OnNombreInglesChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TituloDescriptionSkin1Ingles", DbType="VarChar(MAX)")]
        public string TituloDescriptionSkin1Ingles {
            get {
                return this._TituloDescriptionSkin1Ingles;
            }
            set {
                if ((this._TituloDescriptionSkin1Ingles != value))
                {
                    this.OnTituloDescriptionSkin1InglesChanging(value);
                    this.SendPropertyChanging();
                    this._TituloDescriptionSkin1Ingles = value;
                    this.SendPropertyChanged("TituloDescriptionSkin1Ingles");
                    this.OnTituloDescriptionSkin1InglesChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionSkin1Ingles", DbType="VarChar(MAX)")]
        public string DescripcionSkin1Ingles {
            get {
                return this._DescripcionSkin1Ingles;
            }
            set {
                if ((this._DescripcionSkin1Ingles != value))
                {
                    this.OnDescripcionSkin1InglesChanging(value);
                    this.SendPropertyChanging();
                    this._DescripcionSkin1Ingles = value;
                    this.SendPropertyChanged("DescripcionSkin1Ingles");
                    this.OnDescripcionSkin1InglesChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TituloDescriptionSkin2Ingles", DbType="VarChar(MAX)")]
        public string TituloDescriptionSkin2Ingles {
            get {
                return this._TituloDescriptionSkin2Ingles;
            }
            set {
                if ((this._TituloDescriptionSkin2Ingles != value))
                {
                    this.OnTituloDescriptionSkin2InglesChanging(value);
                    this.SendPropertyChanging();
                    this._TituloDescriptionSkin2Ingles = value;
                    this.SendPropertyChanged("TituloDescriptionSkin2Ingles");
                    this.OnTituloDescriptionSkin2InglesChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionSkin2Ingles", DbType="VarChar(MAX)")]
        public string DescripcionSkin2Ingles {
            get {
                return this._DescripcionSkin2Ingles;
            }
            set {
                if ((this._DescripcionSkin2Ingles != value))
                {
                    this.OnDescripcionSkin2InglesChanging(value);
                    this.SendPropertyChanging();
                    this._DescripcionSkin2Ingles = value;
                    this.SendPropertyChanged("DescripcionSkin2Ingles");
                    this.OnDescripcionSkin2InglesChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TituloDescriptionSkin3Ingles", DbType="VarChar(MAX)")]
        public string TituloDescriptionSkin3Ingles {
            get {
                return this._TituloDescriptionSkin3Ingles;
            }
            set {
                if ((this._TituloDescriptionSkin3Ingles != value))
                {
                    this.OnTituloDescriptionSkin3InglesChanging(value);
                    this.SendPropertyChanging();
                    this._TituloDescriptionSkin3Ingles = value;
                    this.SendPropertyChanged("TituloDescriptionSkin3Ingles");
                    this.OnTituloDescriptionSkin3InglesChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionSkin3Ingles", DbType="VarChar(MAX)")]
        public string DescripcionSkin3Ingles {
            get {
                return this._DescripcionSkin3Ingles;
            }
            set {
                if ((this._DescripcionSkin3Ingles != value))
                {
                    this.OnDescripcionSkin3InglesChanging(value);
                    this.SendPropertyChanging();
                    this._DescripcionSkin3Ingles = value;
                    this.SendPropertyChanged("DescripcionSkin3Ingles");
                    this.OnDescripcionSkin3InglesChanged();
                }
            }
        }

        /// <summary>
        /// Capped at 50 characters, unlike Montos. Otherwise it is the same unchecked text.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontosOpcion2", DbType="VarChar(50)")]
        public string MontosOpcion2 {
            get {
                return this._MontosOpcion2;
            }
            set {
                if ((this._MontosOpcion2 != value))
                {
                    this.OnMontosOpcion2Changing(value);
                    this.SendPropertyChanging();
                    this._MontosOpcion2 = value;
                    this.SendPropertyChanged("MontosOpcion2");
                    this.OnMontosOpcion2Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontosOpcion3", DbType="VarChar(50)")]
        public string MontosOpcion3 {
            get {
                return this._MontosOpcion3;
            }
            set {
                if ((this._MontosOpcion3 != value))
                {
                    this.OnMontosOpcion3Changing(value);
                    this.SendPropertyChanging();
                    this._MontosOpcion3 = value;
                    this.SendPropertyChanged("MontosOpcion3");
                    this.OnMontosOpcion3Changed();
                }
            }
        }

        /// <summary>
        /// Comparison on Nullable&lt;int&gt; is lifted, so null != null is false and reassigning
        /// null does nothing. Going from null to 7, or from 7 to null, counts as a change. Unlike
        /// PaisID, this column has no association in this class, so no entity check guards it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisIDOpcion2", DbType="Int")]
        public System.Nullable<int> PaisIDOpcion2 {
            get {
                return this._PaisIDOpcion2;
            }
            set {
                if ((this._PaisIDOpcion2 != value))
                {
                    this.OnPaisIDOpcion2Changing(value);
                    this.SendPropertyChanging();
                    this._PaisIDOpcion2 = value;
                    this.SendPropertyChanged("PaisIDOpcion2");
                    this.OnPaisIDOpcion2Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisIDOpcion3", DbType="Int")]
        public System.Nullable<int> PaisIDOpcion3 {
            get {
                return this._PaisIDOpcion3;
            }
            set {
                if ((this._PaisIDOpcion3 != value))
                {
                    this.OnPaisIDOpcion3Changing(value);
                    this.SendPropertyChanging();
                    this._PaisIDOpcion3 = value;
                    this.SendPropertyChanged("PaisIDOpcion3");
                    this.OnPaisIDOpcion3Changed();
                }
            }
        }

        /// <summary>
        /// EmpresaID and ProductoraID are plain nullable ints. No association is mapped for them
        /// here, so setting them loads nothing and checks nothing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmpresaID", DbType="Int")]
        public System.Nullable<int> EmpresaID {
            get {
                return this._EmpresaID;
            }
            set {
                if ((this._EmpresaID != value))
                {
                    this.OnEmpresaIDChanging(value);
                    this.SendPropertyChanging();
                    this._EmpresaID = value;
                    this.SendPropertyChanged("EmpresaID");
                    this.OnEmpresaIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoraID", DbType="Int")]
        public System.Nullable<int> ProductoraID {
            get {
                return this._ProductoraID;
            }
            set {
                if ((this._ProductoraID != value))
                {
                    this.OnProductoraIDChanging(value);
                    this.SendPropertyChanging();
                    this._ProductoraID = value;
                    this.SendPropertyChanged("ProductoraID");
                    this.OnProductoraIDChanged();
                }
            }
        }

        /// <summary>
        /// Banner columns are stored exactly as given, up to 255 characters. The large banner has
        /// an _en column, but the small one does not.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BannerDonacionGrande", DbType="VarChar(255)")]
        public string BannerDonacionGrande {
            get {
                return this._BannerDonacionGrande;
            }
            set {
                if ((this._BannerDonacionGrande != value))
                {
                    this.OnBannerDonacionGrandeChanging(value);
                    this.SendPropertyChanging();
                    this._BannerDonacionGrande = value;
                    this.SendPropertyChanged("BannerDonacionGrande");
                    this.OnBannerDonacionGrandeChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BannerDonacionGrande_en", DbType="VarChar(255)")]
        public string BannerDonacionGrande_en {
            get {
                return this._BannerDonacionGrande_en;
            }
            set {
                if ((this._BannerDonacionGrande_en != value))
                {
                    this.OnBannerDonacionGrande_enChanging(value);
                    this.SendPropertyChanging();
                    this._BannerDonacionGrande_en = value;
                    this.SendPropertyChanged("BannerDonacionGrande_en");
                    this.OnBannerDonacionGrande_enChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BannerDonacionPequeno", DbType="VarChar(255)")]
        public string BannerDonacionPequeno {
            get {
                return this._BannerDonacionPequeno;
            }
            set {
                if ((this._BannerDonacionPequeno != value))
                {
                    this.OnBannerDonacionPequenoChanging(value);
                    this.SendPropertyChanging();
                    this._BannerDonacionPequeno = value;
                    this.SendPropertyChanged("BannerDonacionPequeno");
                    this.OnBannerDonacionPequenoChanged();
                }
            }
        }

        /// <summary>
        /// The != test treats null, false and true as three distinct values. For example, going
        /// from false to null raises both events and both hooks.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_allowOtherAmount", DbType="Bit")]
        public System.Nullable<bool> allowOtherAmount {
            get {
                return this._allowOtherAmount;
            }
            set {
                if ((this._allowOtherAmount != value))
                {
                    this.OnallowOtherAmountChanging(value);
                    this.SendPropertyChanging();
                    this._allowOtherAmount = value;
                    this.SendPropertyChanged("allowOtherAmount");
                    this.OnallowOtherAmountChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_labelPayButton", DbType="VarChar(255)")]
        public string labelPayButton {
            get {
                return this._labelPayButton;
            }
            set {
                if ((this._labelPayButton != value))
                {
                    this.OnlabelPayButtonChanging(value);
                    this.SendPropertyChanging();
                    this._labelPayButton = value;
                    this.SendPropertyChanged("labelPayButton");
                    this.OnlabelPayButtonChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_labelPayButton_en", DbType="VarChar(255)")]
        public string labelPayButton_en {
            get {
                return this._labelPayButton_en;
            }
            set {
                if ((this._labelPayButton_en != value))
                {
                    this.OnlabelPayButton_enChanging(value);
                    this.SendPropertyChanging();
                    this._labelPayButton_en = value;
                    this.SendPropertyChanged("labelPayButton_en");
                    this.OnlabelPayButton_enChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_labelCart", DbType="VarChar(255)")]
        public string labelCart {
            get {
                return this._labelCart;
            }
            set {
                if ((this._labelCart != value))
                {
                    this.OnlabelCartChanging(value);
                    this.SendPropertyChanging();
                    this._labelCart = value;
                    this.SendPropertyChanged("labelCart");
                    this.OnlabelCartChanged();
                }
            }
        }

        /// <summary>
        /// The property, field, column and hooks all use the spelling laberCart_en. Queries and
        /// data bindings must use that name as written, not labelCart_en.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_laberCart_en", DbType="VarChar(255)")]
        public string laberCart_en {
            get {
                return this._laberCart_en;
            }
            set {
                if ((this._laberCart_en != value))
                {
                    this.OnlaberCart_enChanging(value);
                    this.SendPropertyChanging();
                    this._laberCart_en = value;
                    this.SendPropertyChanged("laberCart_en");
                    this.OnlaberCart_enChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_confirmacionTitle", DbType="VarChar(255)")]
        public string confirmacionTitle {
            get {
                return this._confirmacionTitle;
            }
            set {
                if ((this._confirmacionTitle != value))
                {
                    this.OnconfirmacionTitleChanging(value);
                    this.SendPropertyChanging();
                    this._confirmacionTitle = value;
                    this.SendPropertyChanged("confirmacionTitle");
                    this.OnconfirmacionTitleChanged();
                }
            }
        }

        /// <summary>
        /// The setter calls Onconfirmacionconfirmacion_entitleChanging and its Changed partner
        /// instead of hooks named after the property. The PropertyChanged name is still
        /// confirmacionTitle_en.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_confirmacionTitle_en", DbType="VarChar(255)")]
        public string confirmacionTitle_en {
            get {
                return this._confirmacionTitle_en;
            }
            set {
                if ((this._confirmacionTitle_en != value))
                {
                    this.Onconfirmacionconfirmacion_entitleChanging(value);
                    this.SendPropertyChanging();
                    this._confirmacionTitle_en = value;
                    this.SendPropertyChanged("confirmacionTitle_en");
                    this.Onconfirmacionconfirmacion_entitleChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_confirmacionText", DbType="VarChar(255)")]
        public string confirmacionText {
            get {
                return this._confirmacionText;
            }
            set {
                if ((this._confirmacionText != value))
                {
                    this.OnconfirmacionTextChanging(value);
                    this.SendPropertyChanging();
                    this._confirmacionText = value;
                    this.SendPropertyChanged("confirmacionText");
                    this.OnconfirmacionTextChanged();
                }
            }
        }

        /// <summary>
        /// Uses the Onconfirmacionconfirmacion_entext hook pair, while PropertyChanged is raised as
        /// confirmacionText_en.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_confirmacionText_en", DbType="VarChar(255)")]
        public string confirmacionText_en {
            get {
                return this._confirmacionText_en;
            }
            set {
                if ((this._confirmacionText_en != value))
                {
                    this.Onconfirmacionconfirmacion_entextChanging(value);
                    this.SendPropertyChanging();
                    this._confirmacionText_en = value;
                    this.SendPropertyChanged("confirmacionText_en");
                    this.Onconfirmacionconfirmacion_entextChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sendgridTemplate", DbType="VarChar(255)")]
        public string sendgridTemplate {
            get {
                return this._sendgridTemplate;
            }
            set {
                if ((this._sendgridTemplate != value))
                {
                    this.OnsendgridTemplateChanging(value);
                    this.SendPropertyChanging();
                    this._sendgridTemplate = value;
                    this.SendPropertyChanged("sendgridTemplate");
                    this.OnsendgridTemplateChanged();
                }
            }
        }

        /// <summary>
        /// Uses the Onsendgridsendgrid_entemplate hook pair, while PropertyChanged is raised as
        /// sendgridTemplate_en.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sendgridTemplate_en", DbType="VarChar(255)")]
        public string sendgridTemplate_en {
            get {
                return this._sendgridTemplate_en;
            }
            set {
                if ((this._sendgridTemplate_en != value))
                {
                    this.Onsendgridsendgrid_entemplateChanging(value);
                    this.SendPropertyChanging();
                    this._sendgridTemplate_en = value;
                    this.SendPropertyChanged("sendgridTemplate_en");
                    this.Onsendgridsendgrid_entemplateChanged();
                }
            }
        }

        /// <summary>
        /// descripcionPDF1 to descripcionPDF3 and their _en forms are six separate VarChar(255)
        /// columns. Nothing here links them to the Skin description columns above.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcionPDF1", DbType="VarChar(255)")]
        public string descripcionPDF1 {
            get {
                return this._descripcionPDF1;
            }
            set {
                if ((this._descripcionPDF1 != value))
                {
                    this.OndescripcionPDF1Changing(value);
                    this.SendPropertyChanging();
                    this._descripcionPDF1 = value;
                    this.SendPropertyChanged("descripcionPDF1");
                    this.OndescripcionPDF1Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcionPDF2", DbType="VarChar(255)")]
        public string descripcionPDF2 {
            get {
                return this._descripcionPDF2;
            }
            set {
                if ((this._descripcionPDF2 != value))
                {
                    this.OndescripcionPDF2Changing(value);
                    this.SendPropertyChanging();
                    this._descripcionPDF2 = value;
                    this.SendPropertyChanged("descripcionPDF2");
                    this.OndescripcionPDF2Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcionPDF3", DbType="VarChar(255)")]
        public string descripcionPDF3 {
            get {
                return this._descripcionPDF3;
            }
            set {
                if ((this._descripcionPDF3 != value))
                {
                    this.OndescripcionPDF3Changing(value);
                    this.SendPropertyChanging();
                    this._descripcionPDF3 = value;
                    this.SendPropertyChanged("descripcionPDF3");
                    this.OndescripcionPDF3Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcionPDF1_en", DbType="VarChar(255)")]
        public string descripcionPDF1_en {
            get {
                return this._descripcionPDF1_en;
            }
            set {
                if ((this._descripcionPDF1_en != value))
                {
                    this.OndescripcionPDF1_enChanging(value);
                    this.SendPropertyChanging();
                    this._descripcionPDF1_en = value;
                    this.SendPropertyChanged("descripcionPDF1_en");
                    this.OndescripcionPDF1_enChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcionPDF2_en", DbType="VarChar(255)")]
        public string descripcionPDF2_en {
            get {
                return this._descripcionPDF2_en;
            }
            set {
                if ((this._descripcionPDF2_en != value))
                {
                    this.OndescripcionPDF2_enChanging(value);
                    this.SendPropertyChanging();
                    this._descripcionPDF2_en = value;
                    this.SendPropertyChanged("descripcionPDF2_en");
                    this.OndescripcionPDF2_enChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcionPDF3_en", DbType="VarChar(255)")]
        public string descripcionPDF3_en {
            get {
                return this._descripcionPDF3_en;
            }
            set {
                if ((this._descripcionPDF3_en != value))
                {
                    this.OndescripcionPDF3_enChanging(value);
                    this.SendPropertyChanging();
                    this._descripcionPDF3_en = value;
                    this.SendPropertyChanged("descripcionPDF3_en");
                    this.OndescripcionPDF3_enChanged();
                }
            }
        }

        /// <summary>
        /// labelMontos and labelMontos_en follow the same pattern. The _en value is not used as a
        /// fallback for the other one in this class.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_labelMontos", DbType="VarChar(255)")]
        public string labelMontos {
            get {
                return this._labelMontos;
            }
            set {
                if ((this._labelMontos != value))
                {
                    this.OnlabelMontosChanging(value);
                    this.SendPropertyChanging();
                    this._labelMontos = value;
                    this.SendPropertyChanged("labelMontos");
                    this.OnlabelMontosChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_labelMontos_en", DbType="VarChar(255)")]
        public string labelMontos_en {
            get {
                return this._labelMontos_en;
            }
            set {
                if ((this._labelMontos_en != value))
                {
                    this.OnlabelMontos_enChanging(value);
                    this.SendPropertyChanging();
                    this._labelMontos_en = value;
                    this.SendPropertyChanged("labelMontos_en");
                    this.OnlabelMontos_enChanged();
                }
            }
        }

        /// <summary>
        /// Second nullable Bit flag. It has the same three-state comparison as allowOtherAmount and
        /// is the last column property before the associations.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_allowMultipleSelection", DbType="Bit")]
        public System.Nullable<bool> allowMultipleSelection {
            get {
                return this._allowMultipleSelection;
            }
            set {
                if ((this._allowMultipleSelection != value))
                {
                    this.OnallowMultipleSelectionChanging(value);
                    this.SendPropertyChanging();
                    this._allowMultipleSelection = value;
                    this.SendPropertyChanged("allowMultipleSelection");
                    this.OnallowMultipleSelectionChanged();
                }
            }
        }

        /// <summary>
        /// One-to-many link. ThisKey ID and OtherKey OrganizacionDonacionID define the join, so
        /// each child whose OrganizacionDonacionID equals this ID belongs here.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="OrganizacionDonacion_FuncionOrganizacionDonacion", Storage="_FuncionOrganizacionDonacions", ThisKey="ID", OtherKey="OrganizacionDonacionID")]
        public EntitySet<FuncionOrganizacionDonacion> FuncionOrganizacionDonacions {
            get {
                return this._FuncionOrganizacionDonacions;
            }
            set {
                // Assign fills the existing set from the given sequence instead of replacing the
                // field. The callbacks wired in the constructor stay in place and run for the
                // entities moved in and out.
                this._FuncionOrganizacionDonacions.Assign(value);
            }
        }

        /// <summary>
        /// Same shape as the set above, for SkinOrganizacionDonacion rows joined on
        /// OrganizacionDonacionID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="OrganizacionDonacion_SkinOrganizacionDonacion", Storage="_SkinOrganizacionDonacions", ThisKey="ID", OtherKey="OrganizacionDonacionID")]
        public EntitySet<SkinOrganizacionDonacion> SkinOrganizacionDonacions {
            get {
                return this._SkinOrganizacionDonacions;
            }
            set {
                this._SkinOrganizacionDonacions.Assign(value);
            }
        }

        /// <summary>
        /// Many-to-one side of the Pais link. IsForeignKey with ThisKey PaisID means this row holds
        /// the key. The getter returns whatever entity _Pais holds.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_OrganizacionDonacion", Storage="_Pais", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
        public Pais Pais {
            get {
                return this._Pais.Entity;
            }
            set {
                Pais previousValue = this._Pais.Entity;
                // Proceeds when the entity differs, or when nothing has been loaded or assigned
                // yet. Even assigning null on a fresh object therefore records an assigned value.
                // After that, direct PaisID changes throw.
                if (((previousValue != value) 
                            || (this._Pais.HasLoadedOrAssignedValue == false)))
                {
                    // PropertyChanging is raised once, before any field or set is touched, so the
                    // tracker sees the old PaisID before it is overwritten below.
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before the old country's set is told. If that
                        // removal sets Pais to null on this object, the nested setter call finds
                        // no previous value and stops.
                        this._Pais.Entity = null;
                        previousValue.OrganizacionDonacions.Remove(this);
                    }
                    this._Pais.Entity = value;
                    if ((value != null))
                    {
                        // Adding to the new country's set keeps the reverse collection in step
                        // with this reference.
                        value.OrganizacionDonacions.Add(this);
                        // The key is written to the field, not through PaisID, because that setter
                        // would now throw with _Pais assigned. Example: assigning a Pais with ID
                        // 12 leaves PaisID at 12, without PaisID's hooks or its own
                        // PropertyChanged notice.
                        this._PaisID = value.ID;
                    }
                    else
                    {
                        // Clearing Pais sets the key to 0, not null, because PaisID is a
                        // non-nullable int.
                        this._PaisID = default(int);
                    }
                    // Only Pais is named in PropertyChanged. Listeners bound to PaisID receive no
                    // notice of the key change made above.
                    this.SendPropertyChanged("Pais");
                }
            }
        }

        /// <summary>
        /// Raised with the shared empty-name args before any mapped value, link or child set
        /// changes. LINQ to SQL change tracking can subscribe to it.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached. It is protected virtual, so a derived class
        /// can extend or replace the notification.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Unlike SendPropertyChanging, this builds new args carrying the property's name on each
        /// call. It does nothing when there are no handlers.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called by the _FuncionOrganizacionDonacions set when an entity is added. It raises
        /// PropertyChanging for this object, then points the child's OrganizacionDonacion reference
        /// here. Adding to the set and setting the child's reference thus end in the same link.
        /// </summary>
        private void attach_FuncionOrganizacionDonacions(FuncionOrganizacionDonacion entity)
        {
            this.SendPropertyChanging();
            entity.OrganizacionDonacion = this;
        }

        /// <summary>
        /// Counterpart of attach. On removal from the set, PropertyChanging is raised here and the
        /// child's OrganizacionDonacion reference is set to null.
        /// </summary>
        private void detach_FuncionOrganizacionDonacions(FuncionOrganizacionDonacion entity)
        {
            this.SendPropertyChanging();
            entity.OrganizacionDonacion = null;
        }

        /// <summary>
        /// Same as the Funcion attach, for entities added to the _SkinOrganizacionDonacions set.
        /// </summary>
        private void attach_SkinOrganizacionDonacions(SkinOrganizacionDonacion entity)
        {
            this.SendPropertyChanging();
            entity.OrganizacionDonacion = this;
        }

        /// <summary>
        /// Same as the Funcion detach, for entities removed from the _SkinOrganizacionDonacions
        /// set.
        /// </summary>
        private void detach_SkinOrganizacionDonacions(SkinOrganizacionDonacion entity)
        {
            this.SendPropertyChanging();
            entity.OrganizacionDonacion = null;
        }
    }
}
