/*
 * Maps one row of dbo.Pais for LINQ to SQL. A row holds a country's names, currency, a
 * three-character code, two display flags, a culture tag, a domain and a URL, plus nine
 * one-to-many collections of rows whose PaisID points at this ID. Scalar setters run the change
 * hook, PropertyChanging, the store, PropertyChanged and the changed hook, and skip all of it when
 * the value is equal. The constructor wires each collection to an attach and a detach callback.
 * Each callback raises PropertyChanging and then sets or clears the child's Pais reference, so
 * both ends of every link agree.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;

namespace ZALLADOR.Model
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Pais")]
	public partial class Pais : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared empty-name args. PropertyChanging from this class only signals that something on
		/// the object will change, not what.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private string _Moneda;
		
		private string _ISO;
		
		private string _NombreEspañol;
		
		private bool _PorDefecto;
		
		private bool _MostrarDecimales;
		
		private string _Language_Region;
		
		private string _Dominio;
		
		private string _UrlFuncion;

		/// <summary>
		/// Each EntitySet field is created once in the constructor. The association setters replace
		/// its contents through Assign and never replace the field itself.
		/// </summary>
		private EntitySet<TimeZone> _TimeZones;
	
		private EntitySet<TipoPagoPai> _TipoPagoPais;
	
		private EntitySet<Estado> _Estados;
	
		private EntitySet<Apertura> _Aperturas;
	
		private EntitySet<ConfiguracionComercioPai> _ConfiguracionComercioPais;
	
		private EntitySet<Consumidor> _Consumidors;
	
		private EntitySet<AgrupacionPaisesPorRegion> _AgrupacionPaisesPorRegions;
	
		private EntitySet<CiudadRecinto> _CiudadRecintos;
	
		private EntitySet<OrganizacionDonacion> _OrganizacionDonacions;

	#region Extensibility Method Definitions
	partial void OnIDChanging(int value);
	partial void OnIDChanged();
	partial void OnNombreChanging(string value);
	partial void OnNombreChanged();
	partial void OnMonedaChanging(string value);
	partial void OnMonedaChanged();
	partial void OnISOChanging(string value);
	partial void OnISOChanged();
	partial void OnNombreEspañolChanging(string value);
	partial void OnNombreEspañolChanged();
	partial void OnPorDefectoChanging(bool value);
	partial void OnPorDefectoChanged();
	partial void OnMostrarDecimalesChanging(bool value);
	partial void OnMostrarDecimalesChanged();
	partial void OnLanguage_RegionChanging(string value);
	partial void OnLanguage_RegionChanged();
	partial void OnDominioChanging(string value);
	partial void OnDominioChanged();
	partial void OnUrlFuncionChanging(string value);
	partial void OnUrlFuncionChanged();
	#endregion

		/// <summary>
		/// Each EntitySet gets its own attach and detach pair here. The set invokes them when items
		/// are added or removed, which is how a child added through a collection gets its Pais set.
		/// </summary>
		public Pais()
		{
			this._TimeZones = new EntitySet<TimeZone>(new Action<TimeZone>(this.attach_TimeZones), new Action<TimeZone>(this.detach_TimeZones));
			this._TipoPagoPais = new EntitySet<TipoPagoPai>(new Action<TipoPagoPai>(this.attach_TipoPagoPais), new Action<TipoPagoPai>(this.detach_TipoPagoPais));
			this._Estados = new EntitySet<Estado>(new Action<Estado>(this.attach_Estados), new Action<Estado>(this.detach_Estados));
			this._Aperturas = new EntitySet<Apertura>(new Action<Apertura>(this.attach_Aperturas), new Action<Apertura>(this.detach_Aperturas));
			this._ConfiguracionComercioPais = new EntitySet<ConfiguracionComercioPai>(new Action<ConfiguracionComercioPai>(this.attach_ConfiguracionComercioPais), new Action<ConfiguracionComercioPai>(this.detach_ConfiguracionComercioPais));
			this._Consumidors = new EntitySet<Consumidor>(new Action<Consumidor>(this.attach_Consumidors), new Action<Consumidor>(this.detach_Consumidors));
			this._AgrupacionPaisesPorRegions = new EntitySet<AgrupacionPaisesPorRegion>(new Action<AgrupacionPaisesPorRegion>(this.attach_AgrupacionPaisesPorRegions), new Action<AgrupacionPaisesPorRegion>(this.detach_AgrupacionPaisesPorRegions));
			this._CiudadRecintos = new EntitySet<CiudadRecinto>(new Action<CiudadRecinto>(this.attach_CiudadRecintos), new Action<CiudadRecinto>(this.detach_CiudadRecintos));
			this._OrganizacionDonacions = new EntitySet<OrganizacionDonacion>(new Action<OrganizacionDonacion>(this.attach_OrganizacionDonacions), new Action<OrganizacionDonacion>(this.detach_OrganizacionDonacions));
		}
		
		/// <summary>
		/// Identity primary key, read back after insert through AutoSync.OnInsert. Unlike
		/// MontoPaisDashboard.ID, this setter has no guard, because Pais holds no foreign-key
		/// reference.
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
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		/// <summary>
		/// For strings, != compares text by value, so reassigning the same name raises nothing.
		/// CanBeNull=false marks the column as required in the mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Nombre
		{
			get
			{
				return this._Nombre;
			}
			set
			{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Moneda", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Moneda
		{
			get
			{
				return this._Moneda;
			}
			set
			{
				if ((this._Moneda != value))
				{
					this.OnMonedaChanging(value);
					this.SendPropertyChanging();
					this._Moneda = value;
					this.SendPropertyChanged("Moneda");
					this.OnMonedaChanged();
				}
			}
		}
		
		/// <summary>
		/// VarChar(3) NOT NULL in the mapping. The setter itself checks neither length nor null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ISO", DbType="VarChar(3) NOT NULL", CanBeNull=false)]
		public string ISO
		{
			get
			{
				return this._ISO;
			}
			set
			{
				if ((this._ISO != value))
				{
					this.OnISOChanging(value);
					this.SendPropertyChanging();
					this._ISO = value;
					this.SendPropertyChanged("ISO");
					this.OnISOChanged();
				}
			}
		}
		
		/// <summary>
		/// Neither NOT NULL nor CanBeNull=false is given, so this column may hold null;
		/// Language_Region, Dominio and UrlFuncion are the same.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreEspañol", DbType="VarChar(50)")]
		public string NombreEspañol
		{
			get
			{
				return this._NombreEspañol;
			}
			set
			{
				if ((this._NombreEspañol != value))
				{
					this.OnNombreEspañolChanging(value);
					this.SendPropertyChanging();
					this._NombreEspañol = value;
					this.SendPropertyChanged("NombreEspañol");
					this.OnNombreEspañolChanged();
				}
			}
		}
		
		/// <summary>
		/// Bit columns map to bool. Setting true on a row that is already true raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PorDefecto", DbType="Bit NOT NULL")]
		public bool PorDefecto
		{
			get
			{
				return this._PorDefecto;
			}
			set
			{
				if ((this._PorDefecto != value))
				{
					this.OnPorDefectoChanging(value);
					this.SendPropertyChanging();
					this._PorDefecto = value;
					this.SendPropertyChanged("PorDefecto");
					this.OnPorDefectoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MostrarDecimales", DbType="Bit NOT NULL")]
		public bool MostrarDecimales
		{
			get
			{
				return this._MostrarDecimales;
			}
			set
			{
				if ((this._MostrarDecimales != value))
				{
					this.OnMostrarDecimalesChanging(value);
					this.SendPropertyChanging();
					this._MostrarDecimales = value;
					this.SendPropertyChanged("MostrarDecimales");
					this.OnMostrarDecimalesChanged();
				}
			}
		}
		
		/// <summary>
		/// The database column is named Language-Region. A hyphen is not legal in a C# identifier,
		/// so the property uses an underscore and Name supplies the bracketed SQL name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Language-Region]", Storage="_Language_Region", DbType="VarChar(10)")]
		public string Language_Region
		{
			get
			{
				return this._Language_Region;
			}
			set
			{
				if ((this._Language_Region != value))
				{
					this.OnLanguage_RegionChanging(value);
					this.SendPropertyChanging();
					this._Language_Region = value;
					this.SendPropertyChanged("Language_Region");
					this.OnLanguage_RegionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Dominio", DbType="VarChar(100)")]
		public string Dominio
		{
			get
			{
				return this._Dominio;
			}
			set
			{
				if ((this._Dominio != value))
				{
					this.OnDominioChanging(value);
					this.SendPropertyChanging();
					this._Dominio = value;
					this.SendPropertyChanged("Dominio");
					this.OnDominioChanged();
				}
			}
		}
		
		/// <summary>
		/// VarChar(MAX) gives the stored text no fixed length limit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UrlFuncion", DbType="VarChar(MAX)")]
		public string UrlFuncion
		{
			get
			{
				return this._UrlFuncion;
			}
			set
			{
				if ((this._UrlFuncion != value))
				{
					this.OnUrlFuncionChanging(value);
					this.SendPropertyChanging();
					this._UrlFuncion = value;
					this.SendPropertyChanged("UrlFuncion");
					this.OnUrlFuncionChanged();
				}
			}
		}
		
		/// <summary>
		/// ThisKey=ID and OtherKey=PaisID: TimeZone rows whose PaisID equals this ID belong to this
		/// set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_TimeZone", Storage="_TimeZones", ThisKey="ID", OtherKey="PaisID")]
		public EntitySet<TimeZone> TimeZones
		{
			get
			{
				return this._TimeZones;
			}
			set
			{
				// Assign replaces the set's contents with the given items rather than swapping the
				// field, so the detach and attach callbacks still run for the items involved.
				this._TimeZones.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_TipoPagoPai", Storage="_TipoPagoPais", ThisKey="ID", OtherKey="PaisID")]
		public EntitySet<TipoPagoPai> TipoPagoPais
		{
			get
			{
				return this._TipoPagoPais;
			}
			set
			{
				this._TipoPagoPais.Assign(value);
			}
		}
		
		/// <summary>
		/// The same ID-to-PaisID join as TimeZones, applied to Estado rows.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_Estado", Storage="_Estados", ThisKey="ID", OtherKey="PaisID")]
		public EntitySet<Estado> Estados
		{
			get
			{
				return this._Estados;
			}
			set
			{
				this._Estados.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_Apertura", Storage="_Aperturas", ThisKey="ID", OtherKey="PaisID")]
		public EntitySet<Apertura> Aperturas
		{
			get
			{
				return this._Aperturas;
			}
			set
			{
				this._Aperturas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_ConfiguracionComercioPai", Storage="_ConfiguracionComercioPais", ThisKey="ID", OtherKey="PaisID")]
		public EntitySet<ConfiguracionComercioPai> ConfiguracionComercioPais
		{
			get
			{
				return this._ConfiguracionComercioPais;
			}
			set
			{
				this._ConfiguracionComercioPais.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_Consumidor", Storage="_Consumidors", ThisKey="ID", OtherKey="PaisID")]
		public EntitySet<Consumidor> Consumidors
		{
			get
			{
				return this._Consumidors;
			}
			set
			{
				this._Consumidors.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_AgrupacionPaisesPorRegion", Storage="_AgrupacionPaisesPorRegions", ThisKey="ID", OtherKey="PaisID")]
		public EntitySet<AgrupacionPaisesPorRegion> AgrupacionPaisesPorRegions
		{
			get
			{
				return this._AgrupacionPaisesPorRegions;
			}
			set
			{
				this._AgrupacionPaisesPorRegions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_CiudadRecinto", Storage="_CiudadRecintos", ThisKey="ID", OtherKey="PaisID")]
		public EntitySet<CiudadRecinto> CiudadRecintos
		{
			get
			{
				return this._CiudadRecintos;
			}
			set
			{
				this._CiudadRecintos.Assign(value);
			}
		}
		
		/// <summary>
		/// This is the last of the nine collections, and it follows the same ID-to-PaisID join. Its
		/// setter also goes through Assign.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_OrganizacionDonacion", Storage="_OrganizacionDonacions", ThisKey="ID", OtherKey="PaisID")]
		public EntitySet<OrganizacionDonacion> OrganizacionDonacions
		{
			get
			{
				return this._OrganizacionDonacions;
			}
			set
			{
				this._OrganizacionDonacions.Assign(value);
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised from the column setters and from every attach and detach callback, always before
		/// the state changes.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raised after the store, with the property's own name. A new args object is built on each
		/// call.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Runs when a TimeZone is added to the set. PropertyChanging comes first so this Pais is
		/// marked as changing, and then the child's Pais reference is pointed here.
		/// </summary>
		private void attach_TimeZones(TimeZone entity)
		{
			this.SendPropertyChanging();
			entity.Pais = this;
		}
		
		/// <summary>
		/// Runs when a TimeZone leaves the set. Clearing entity.Pais breaks the link from the
		/// child's side as well.
		/// </summary>
		private void detach_TimeZones(TimeZone entity)
		{
			this.SendPropertyChanging();
			entity.Pais = null;
		}
		
		private void attach_TipoPagoPais(TipoPagoPai entity)
		{
			this.SendPropertyChanging();
			entity.Pais = this;
		}
		
		private void detach_TipoPagoPais(TipoPagoPai entity)
		{
			this.SendPropertyChanging();
			entity.Pais = null;
		}
		
		/// <summary>
		/// The Estado callbacks follow the same pattern: notify first, then set the child's Pais.
		/// </summary>
		private void attach_Estados(Estado entity)
		{
			this.SendPropertyChanging();
			entity.Pais = this;
		}
		
		private void detach_Estados(Estado entity)
		{
			this.SendPropertyChanging();
			entity.Pais = null;
		}
		
		private void attach_Aperturas(Apertura entity)
		{
			this.SendPropertyChanging();
			entity.Pais = this;
		}
		
		private void detach_Aperturas(Apertura entity)
		{
			this.SendPropertyChanging();
			entity.Pais = null;
		}
		
		private void attach_ConfiguracionComercioPais(ConfiguracionComercioPai entity)
		{
			this.SendPropertyChanging();
			entity.Pais = this;
		}
		
		private void detach_ConfiguracionComercioPais(ConfiguracionComercioPai entity)
		{
			this.SendPropertyChanging();
			entity.Pais = null;
		}
		
		private void attach_Consumidors(Consumidor entity)
		{
			this.SendPropertyChanging();
			entity.Pais = this;
		}
		
		private void detach_Consumidors(Consumidor entity)
		{
			this.SendPropertyChanging();
			entity.Pais = null;
		}
		
		private void attach_AgrupacionPaisesPorRegions(AgrupacionPaisesPorRegion entity)
		{
			this.SendPropertyChanging();
			entity.Pais = this;
		}
		
		private void detach_AgrupacionPaisesPorRegions(AgrupacionPaisesPorRegion entity)
		{
			this.SendPropertyChanging();
			entity.Pais = null;
		}
		
		private void attach_CiudadRecintos(CiudadRecinto entity)
		{
			this.SendPropertyChanging();
			entity.Pais = this;
		}
		
		private void detach_CiudadRecintos(CiudadRecinto entity)
		{
			this.SendPropertyChanging();
			entity.Pais = null;
		}
		
		/// <summary>
		/// Adding an OrganizacionDonacion through the collection routes here, so its Pais is set to
		/// this object.
		/// </summary>
		private void attach_OrganizacionDonacions(OrganizacionDonacion entity)
		{
			this.SendPropertyChanging();
			entity.Pais = this;
		}
		
		/// <summary>
		/// Because this runs once per removed item, calling Assign with an empty collection clears
		/// Pais on each former OrganizacionDonacion in turn.
		/// </summary>
		private void detach_OrganizacionDonacions(OrganizacionDonacion entity)
		{
			this.SendPropertyChanging();
			entity.Pais = null;
		}
	}
}
