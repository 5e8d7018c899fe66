#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Row of dbo.mapas that owns four child collections (sections, images, paths, elements), all
	/// keyed by the children's MapaID pointing at this ID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.mapas")]
	public class mapa : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args object with an empty property name is reused for every PropertyChanging
		/// raise, so no allocation happens per change; listeners learn only that something on this
		/// entity is about to change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Descripcion;
		
		private string _Nombre;
		
		private string _num;
		
		private int _cont_filas;
		
		private int _RecNumber;
		
		private int _LblNum;
		
		/// <summary>
		/// Filled by LINQ to SQL with rows whose MapaID equals this ID; the set is created in the
		/// constructor, so the getter never returns null.
		/// </summary>
		private EntitySet<MapaSeccion> _MapaSeccions;
		
		private EntitySet<Imagen_Mapa> _Imagen_Mapas;
		
		private EntitySet<Path> _Paths;
		
		private EntitySet<MapaElemento> _MapaElementos;
		
		public mapa()
		{
			// Each EntitySet gets an attach and a detach callback: adding a child to the set runs
			// attach, removing it runs detach, and these keep the child's mapa reference matching
			// the collection it sits in.
			this._MapaSeccions = new EntitySet<MapaSeccion>(new Action<MapaSeccion>(this.attach_MapaSeccions), new Action<MapaSeccion>(this.detach_MapaSeccions));
			this._Imagen_Mapas = new EntitySet<Imagen_Mapa>(new Action<Imagen_Mapa>(this.attach_Imagen_Mapas), new Action<Imagen_Mapa>(this.detach_Imagen_Mapas));
			this._Paths = new EntitySet<Path>(new Action<Path>(this.attach_Paths), new Action<Path>(this.detach_Paths));
			this._MapaElementos = new EntitySet<MapaElemento>(new Action<MapaElemento>(this.attach_MapaElementos), new Action<MapaElemento>(this.detach_MapaElementos));
		}
		
		/// <summary>
		/// Identity primary key assigned by the database; AutoSync.OnInsert makes LINQ to SQL read
		/// it back into _ID after an insert, so a new mapa holds 0 until that insert is submitted.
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
				// Because of this equality check, assigning the current value raises no events and
				// does not mark the entity as changed.
				if ((this._ID != value))
				{
					// Changing is raised before the field is written, because a change tracker
					// listening to it copies the entity's original values at that moment;
					// reversing the order would record the new value as the original.
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(100)")]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				if ((this._Descripcion != value))
				{
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(200)")]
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
					this.SendPropertyChanging();
					this._Nombre = value;
					this.SendPropertyChanged("Nombre");
				}
			}
		}
		
		/// <summary>
		/// num is the only string column of mapa mapped NOT NULL with CanBeNull=false; Descripcion
		/// and Nombre may be null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_num", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string num
		{
			get
			{
				return this._num;
			}
			set
			{
				if ((this._num != value))
				{
					this.SendPropertyChanging();
					this._num = value;
					this.SendPropertyChanged("num");
				}
			}
		}
		
		/// <summary>
		/// cont_filas, RecNumber and LblNum are NOT NULL ints, so a new mapa inserts 0 for any of
		/// them left unset.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cont_filas", DbType="Int NOT NULL")]
		public int cont_filas
		{
			get
			{
				return this._cont_filas;
			}
			set
			{
				if ((this._cont_filas != value))
				{
					this.SendPropertyChanging();
					this._cont_filas = value;
					this.SendPropertyChanged("cont_filas");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecNumber", DbType="Int NOT NULL")]
		public int RecNumber
		{
			get
			{
				return this._RecNumber;
			}
			set
			{
				if ((this._RecNumber != value))
				{
					this.SendPropertyChanging();
					this._RecNumber = value;
					this.SendPropertyChanged("RecNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LblNum", DbType="Int NOT NULL")]
		public int LblNum
		{
			get
			{
				return this._LblNum;
			}
			set
			{
				if ((this._LblNum != value))
				{
					this.SendPropertyChanging();
					this._LblNum = value;
					this.SendPropertyChanged("LblNum");
				}
			}
		}
		
		/// <summary>
		/// ThisKey ID and OtherKey MapaID: a MapaSeccion belongs to this mapa when its MapaID
		/// equals this ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="mapa_MapaSeccion", Storage="_MapaSeccions", ThisKey="ID", OtherKey="MapaID")]
		public EntitySet<MapaSeccion> MapaSeccions
		{
			get
			{
				return this._MapaSeccions;
			}
			set
			{
				// Assign replaces the contents of the existing set instead of swapping the field,
				// so the attach and detach callbacks wired in the constructor keep running for the
				// items it brings in or drops.
				this._MapaSeccions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="mapa_Imagen_Mapa", Storage="_Imagen_Mapas", ThisKey="ID", OtherKey="MapaID")]
		public EntitySet<Imagen_Mapa> Imagen_Mapas
		{
			get
			{
				return this._Imagen_Mapas;
			}
			set
			{
				this._Imagen_Mapas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="mapa_Path", Storage="_Paths", ThisKey="ID", OtherKey="MapaID")]
		public EntitySet<Path> Paths
		{
			get
			{
				return this._Paths;
			}
			set
			{
				this._Paths.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="mapa_MapaElemento", Storage="_MapaElementos", ThisKey="ID", OtherKey="MapaID")]
		public EntitySet<MapaElemento> MapaElementos
		{
			get
			{
				return this._MapaElementos;
			}
			set
			{
				this._MapaElementos.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so a subclass can intercept change notification; with no subscribers the event
		/// is null and nothing is raised.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new args object per call carries the property name, unlike the shared empty-name args
		/// used for Changing.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by _MapaSeccions when a section is added: this mapa raises Changing first, then
		/// the child's mapa reference is pointed here so both sides of the relation agree.
		/// </summary>
		private void attach_MapaSeccions(MapaSeccion entity)
		{
			this.SendPropertyChanging();
			entity.mapa = this;
		}
		
		/// <summary>
		/// Counterpart for removal: the child's mapa reference is cleared so it no longer names
		/// this mapa.
		/// </summary>
		private void detach_MapaSeccions(MapaSeccion entity)
		{
			this.SendPropertyChanging();
			entity.mapa = null;
		}
		
		/// <summary>
		/// The image, path and element callbacks below repeat the section pattern for their own
		/// child types and sets.
		/// </summary>
		private void attach_Imagen_Mapas(Imagen_Mapa entity)
		{
			this.SendPropertyChanging();
			entity.mapa = this;
		}
		
		private void detach_Imagen_Mapas(Imagen_Mapa entity)
		{
			this.SendPropertyChanging();
			entity.mapa = null;
		}
		
		private void attach_Paths(Path entity)
		{
			this.SendPropertyChanging();
			entity.mapa = this;
		}
		
		private void detach_Paths(Path entity)
		{
			this.SendPropertyChanging();
			entity.mapa = null;
		}
		
		private void attach_MapaElementos(MapaElemento entity)
		{
			this.SendPropertyChanging();
			entity.mapa = this;
		}
		
		private void detach_MapaElementos(MapaElemento entity)
		{
			this.SendPropertyChanging();
			entity.mapa = null;
		}
	}
	
	/// <summary>
	/// Row of dbo.Temporada_Teatro; parent of Membresia rows through their Temporada_TeatroID
	/// column, with the same notification and attach/detach scheme as mapa.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Temporada_Teatro")]
	public class Temporada_Teatro : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Each class keeps its own shared empty-name args instance, used the same way as in mapa.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private string _Descripcion;
		
		private EntitySet<Membresia> _Membresias;
		
		public Temporada_Teatro()
		{
			this._Membresias = new EntitySet<Membresia>(new Action<Membresia>(this.attach_Membresias), new Action<Membresia>(this.detach_Membresias));
		}
		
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// Nombre and Descripcion are both mapped NOT NULL with CanBeNull=false here, unlike the
		/// same-named columns of mapa.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._Nombre = value;
					this.SendPropertyChanged("Nombre");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(200) NOT NULL", CanBeNull=false)]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				if ((this._Descripcion != value))
				{
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
		/// <summary>
		/// Membresia rows belong to this season when their Temporada_TeatroID equals this ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Temporada_Teatro_Membresia", Storage="_Membresias", ThisKey="ID", OtherKey="Temporada_TeatroID")]
		public EntitySet<Membresia> Membresias
		{
			get
			{
				return this._Membresias;
			}
			set
			{
				this._Membresias.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Adding a Membresia to Membresias points its Temporada_Teatro back at this season;
		/// removing it clears that reference.
		/// </summary>
		private void attach_Membresias(Membresia entity)
		{
			this.SendPropertyChanging();
			entity.Temporada_Teatro = this;
		}
		
		private void detach_Membresias(Membresia entity)
		{
			this.SendPropertyChanging();
			entity.Temporada_Teatro = null;
		}
	}
	
	/// <summary>
	/// Row of dbo.caracteristicas_Membresia: a required description that can hang off a Membresia,
	/// a MembresiaAgrupacion, both or neither, since both foreign keys are nullable.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.caracteristicas_Membresia")]
	public class caracteristicas_Membresia : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Descripcion;
		
		private System.Nullable<int> _MembresiaID;
		
		private System.Nullable<int> _MembresiaAgrupacionID;
		
		/// <summary>
		/// Each EntityRef caches the related object; it starts as the default with nothing loaded
		/// or assigned, which is what lets the ID properties be written directly on a fresh
		/// instance.
		/// </summary>
		private EntityRef<Membresia> _Membresia;
		
		private EntityRef<MembresiaAgrupacion> _MembresiaAgrupacion;
		
		public caracteristicas_Membresia()
		{
			this._Membresia = default(EntityRef<Membresia>);
			this._MembresiaAgrupacion = default(EntityRef<MembresiaAgrupacion>);
		}
		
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(200) NOT NULL", CanBeNull=false)]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				if ((this._Descripcion != value))
				{
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
		/// <summary>
		/// Nullable foreign key to Membresia.ID; null means no owning Membresia.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MembresiaID", DbType="Int")]
		public System.Nullable<int> MembresiaID
		{
			get
			{
				return this._MembresiaID;
			}
			set
			{
				if ((this._MembresiaID != value))
				{
					// Once the Membresia object has been loaded or assigned, the key may only
					// change through the Membresia property; writing a different ID here would
					// leave object and key disagreeing, so
					// ForeignKeyReferenceAlreadyHasValueException is thrown. Writing the same
					// value passes, because the equality check runs first.
					if (this._Membresia.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MembresiaID = value;
					this.SendPropertyChanged("MembresiaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MembresiaAgrupacionID", DbType="Int")]
		public System.Nullable<int> MembresiaAgrupacionID
		{
			get
			{
				return this._MembresiaAgrupacionID;
			}
			set
			{
				if ((this._MembresiaAgrupacionID != value))
				{
					if (this._MembresiaAgrupacion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MembresiaAgrupacionID = value;
					this.SendPropertyChanged("MembresiaAgrupacionID");
				}
			}
		}
		
		/// <summary>
		/// Foreign-key side of the association: MembresiaID here must equal ID on the referenced
		/// Membresia.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Membresia_caracteristicas_Membresia", Storage="_Membresia", ThisKey="MembresiaID", OtherKey="ID", IsForeignKey=true)]
		public Membresia Membresia
		{
			get
			{
				return this._Membresia.Entity;
			}
			set
			{
				Membresia previousValue = this._Membresia.Entity;
				// Proceeds when the object differs, or when the reference has never been loaded or
				// assigned, so even a first assignment of null goes through and marks the
				// reference as assigned.
				if (((previousValue != value) 
							|| (this._Membresia.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the removal, so if the old parent's
						// collection handler calls back into this setter with null, the nested
						// call sees nothing to change and returns.
						this._Membresia.Entity = null;
						previousValue.caracteristicas_Membresias.Remove(this);
					}
					this._Membresia.Entity = value;
					if ((value != null))
					{
						// Adding to the new parent's collection may call back into this setter
						// with the same object; Entity already holds it, so that nested call does
						// nothing. The key is then copied from value.ID as it stands at this
						// moment.
						value.caracteristicas_Membresias.Add(this);
						this._MembresiaID = value.ID;
					}
					else
					{
						// Clearing the parent sets the nullable key to null, e.g. assigning null
						// after a Membresia with ID 5 turns MembresiaID from 5 to null.
						this._MembresiaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Membresia");
				}
			}
		}
		
		/// <summary>
		/// Same sequence as Membresia, for the optional grouping link through
		/// MembresiaAgrupacionID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MembresiaAgrupacion_caracteristicas_Membresia", Storage="_MembresiaAgrupacion", ThisKey="MembresiaAgrupacionID", OtherKey="ID", IsForeignKey=true)]
		public MembresiaAgrupacion MembresiaAgrupacion
		{
			get
			{
				return this._MembresiaAgrupacion.Entity;
			}
			set
			{
				MembresiaAgrupacion previousValue = this._MembresiaAgrupacion.Entity;
				if (((previousValue != value) 
							|| (this._MembresiaAgrupacion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._MembresiaAgrupacion.Entity = null;
						previousValue.caracteristicas_Membresias.Remove(this);
					}
					this._MembresiaAgrupacion.Entity = value;
					if ((value != null))
					{
						value.caracteristicas_Membresias.Add(this);
						this._MembresiaAgrupacionID = value.ID;
					}
					else
					{
						this._MembresiaAgrupacionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("MembresiaAgrupacion");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	/// <summary>
	/// Row of dbo.TicketMembresia: a dated, priced record with a required Status and optional links
	/// to a Membresia and a FacturaMembresia, each held as a key plus EntityRef pair.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TicketMembresia")]
	public class TicketMembresia : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private System.Nullable<int> _MembresiaID;
		
		private System.DateTime _Fecha;
		
		/// <summary>
		/// Required key to Status; a plain int to match the NOT NULL column.
		/// </summary>
		private int _StatusID;
		
		/// <summary>
		/// Precio and Comision map to SQL money columns and are held as decimal.
		/// </summary>
		private decimal _Precio;
		
		private decimal _Comision;
		
		private System.Nullable<int> _FacturaMembresiaID;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Membresia> _Membresia;
		
		private EntityRef<FacturaMembresia> _FacturaMembresia;
		
		public TicketMembresia()
		{
			this._Status = default(EntityRef<Status>);
			this._Membresia = default(EntityRef<Membresia>);
			this._FacturaMembresia = default(EntityRef<FacturaMembresia>);
		}
		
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MembresiaID", DbType="Int")]
		public System.Nullable<int> MembresiaID
		{
			get
			{
				return this._MembresiaID;
			}
			set
			{
				if ((this._MembresiaID != value))
				{
					if (this._Membresia.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MembresiaID = value;
					this.SendPropertyChanged("MembresiaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		public System.DateTime Fecha
		{
			get
			{
				return this._Fecha;
			}
			set
			{
				if ((this._Fecha != value))
				{
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int NOT NULL")]
		public int StatusID
		{
			get
			{
				return this._StatusID;
			}
			set
			{
				if ((this._StatusID != value))
				{
					// Same guard as the other keys: after Status is loaded or assigned, the status
					// must be changed through the Status property.
					if (this._Status.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._StatusID = value;
					this.SendPropertyChanged("StatusID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Precio", DbType="Money NOT NULL")]
		public decimal Precio
		{
			get
			{
				return this._Precio;
			}
			set
			{
				if ((this._Precio != value))
				{
					this.SendPropertyChanging();
					this._Precio = value;
					this.SendPropertyChanged("Precio");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comision", DbType="Money NOT NULL")]
		public decimal Comision
		{
			get
			{
				return this._Comision;
			}
			set
			{
				if ((this._Comision != value))
				{
					this.SendPropertyChanging();
					this._Comision = value;
					this.SendPropertyChanged("Comision");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaMembresiaID", DbType="Int")]
		public System.Nullable<int> FacturaMembresiaID
		{
			get
			{
				return this._FacturaMembresiaID;
			}
			set
			{
				if ((this._FacturaMembresiaID != value))
				{
					if (this._FacturaMembresia.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FacturaMembresiaID = value;
					this.SendPropertyChanged("FacturaMembresiaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_TicketMembresia", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.TicketMembresias.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.TicketMembresias.Add(this);
						// Copying value.ID keeps StatusID equal to the new status's key, e.g.
						// assigning a Status with ID 2 sets StatusID to 2 and appends this ticket
						// to that status's TicketMembresias.
						this._StatusID = value.ID;
					}
					else
					{
						// StatusID cannot hold null, so clearing Status writes 0: a ticket whose
						// StatusID was 3 and whose Status is set to null ends with StatusID 0 and
						// Status null.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		/// <summary>
		/// Membresia and FacturaMembresia follow the Status logic, but their keys are nullable, so
		/// clearing either sets its key to null rather than 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Membresia_TicketMembresia", Storage="_Membresia", ThisKey="MembresiaID", OtherKey="ID", IsForeignKey=true)]
		public Membresia Membresia
		{
			get
			{
				return this._Membresia.Entity;
			}
			set
			{
				Membresia previousValue = this._Membresia.Entity;
				if (((previousValue != value) 
							|| (this._Membresia.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Membresia.Entity = null;
						previousValue.TicketMembresias.Remove(this);
					}
					this._Membresia.Entity = value;
					if ((value != null))
					{
						value.TicketMembresias.Add(this);
						this._MembresiaID = value.ID;
					}
					else
					{
						this._MembresiaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Membresia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FacturaMembresia_TicketMembresia", Storage="_FacturaMembresia", ThisKey="FacturaMembresiaID", OtherKey="ID", IsForeignKey=true)]
		public FacturaMembresia FacturaMembresia
		{
			get
			{
				return this._FacturaMembresia.Entity;
			}
			set
			{
				FacturaMembresia previousValue = this._FacturaMembresia.Entity;
				if (((previousValue != value) 
							|| (this._FacturaMembresia.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._FacturaMembresia.Entity = null;
						previousValue.TicketMembresias.Remove(this);
					}
					this._FacturaMembresia.Entity = value;
					if ((value != null))
					{
						value.TicketMembresias.Add(this);
						this._FacturaMembresiaID = value.ID;
					}
					else
					{
						this._FacturaMembresiaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("FacturaMembresia");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	/// <summary>
	/// Row of the link table dbo.Membresia_MembresiaAgrupacion between Membresia and
	/// MembresiaAgrupacion; the two IDs together form the primary key, so a given pair fills
	/// exactly one row.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Membresia_MembresiaAgrupacion")]
	public class Membresia_MembresiaAgrupacion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _MembresiaID;
		
		private int _AgrupacionMembresiaID;
		
		private EntityRef<Membresia> _Membresia;
		
		private EntityRef<MembresiaAgrupacion> _MembresiaAgrupacion;
		
		public Membresia_MembresiaAgrupacion()
		{
			this._Membresia = default(EntityRef<Membresia>);
			this._MembresiaAgrupacion = default(EntityRef<MembresiaAgrupacion>);
		}
		
		/// <summary>
		/// Primary-key member and foreign key at once; it is not database generated, so the caller
		/// supplies it, either directly or by assigning Membresia.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MembresiaID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int MembresiaID
		{
			get
			{
				return this._MembresiaID;
			}
			set
			{
				if ((this._MembresiaID != value))
				{
					if (this._Membresia.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MembresiaID = value;
					this.SendPropertyChanged("MembresiaID");
				}
			}
		}
		
		/// <summary>
		/// Second key member; it points at MembresiaAgrupacion.ID, as ThisKey in the
		/// MembresiaAgrupacion association below shows.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgrupacionMembresiaID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int AgrupacionMembresiaID
		{
			get
			{
				return this._AgrupacionMembresiaID;
			}
			set
			{
				if ((this._AgrupacionMembresiaID != value))
				{
					if (this._MembresiaAgrupacion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgrupacionMembresiaID = value;
					this.SendPropertyChanged("AgrupacionMembresiaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Membresia_Membresia_MembresiaAgrupacion", Storage="_Membresia", ThisKey="MembresiaID", OtherKey="ID", IsForeignKey=true)]
		public Membresia Membresia
		{
			get
			{
				return this._Membresia.Entity;
			}
			set
			{
				Membresia previousValue = this._Membresia.Entity;
				if (((previousValue != value) 
							|| (this._Membresia.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Membresia.Entity = null;
						// The old Membresia drops this link row from its
						// Membresia_MembresiaAgrupacions before the new one gains it.
						previousValue.Membresia_MembresiaAgrupacions.Remove(this);
					}
					this._Membresia.Entity = value;
					if ((value != null))
					{
						value.Membresia_MembresiaAgrupacions.Add(this);
						this._MembresiaID = value.ID;
					}
					else
					{
						// The int key falls back to 0 when Membresia is cleared, because the
						// column allows no null.
						this._MembresiaID = default(int);
					}
					this.SendPropertyChanged("Membresia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MembresiaAgrupacion_Membresia_MembresiaAgrupacion", Storage="_MembresiaAgrupacion", ThisKey="AgrupacionMembresiaID", OtherKey="ID", IsForeignKey=true)]
		public MembresiaAgrupacion MembresiaAgrupacion
		{
			get
			{
				return this._MembresiaAgrupacion.Entity;
			}
			set
			{
				MembresiaAgrupacion previousValue = this._MembresiaAgrupacion.Entity;
				if (((previousValue != value) 
							|| (this._MembresiaAgrupacion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._MembresiaAgrupacion.Entity = null;
						previousValue.Membresia_MembresiaAgrupacions.Remove(this);
					}
					this._MembresiaAgrupacion.Entity = value;
					if ((value != null))
					{
						value.Membresia_MembresiaAgrupacions.Add(this);
						this._AgrupacionMembresiaID = value.ID;
					}
					else
					{
						// Likewise AgrupacionMembresiaID becomes 0 when the grouping is cleared.
						this._AgrupacionMembresiaID = default(int);
					}
					this.SendPropertyChanged("MembresiaAgrupacion");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before any key or reference here changes, so a tracker can record the original
		/// composite key before it moves.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
