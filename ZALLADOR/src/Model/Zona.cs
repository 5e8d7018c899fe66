/*
 * Maps rows of the dbo.Zona table to objects that LINQ to SQL can query, track and save. Each
 * column property keeps its value in a private field. When a value really changes, the property
 * raises PropertyChanging before the write and PropertyChanged after it, so a change tracker sees
 * the old state first. Three foreign-key references (MapaSeccion, Status, Distribucion) are kept
 * in step with their raw ID columns. Two child collections (FuncionSuscripcions, CodeZones) set or
 * clear each child's Zona back-reference as items are added or removed. Once a reference has been
 * loaded or assigned, its raw ID can no longer be set directly.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Zona")]
	public class Zona : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument object serves every PropertyChanging event, so no allocation is
		/// needed per change; its empty property name tells listeners only that something on this
		/// object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Raw key column behind MapaSeccion; the MapaSeccion setter writes it directly, e.g.
		/// assigning a section whose ID is 7 stores 7, and assigning null stores null.
		/// </summary>
		private System.Nullable<int> _ZonaWebIDSVG;
		
		private int _ID;
		
		private int _StatusID;
		
		private string _Color;
		
		private int _DistribucionID;
		
		private System.Data.Linq.Binary _Foto;
		
		private string _Generado;
		
		private System.Data.Linq.Binary _Imagen;
		
		private System.Nullable<System.DateTime> _LastModified;
		
		private string _Nombre;
		
		private string _Numerada;
		
		private int _Orden;
		
		private int _Peso;
		
		private string _Puerta;
		
		private System.Nullable<int> _ZonaWebID;
		
		private EntitySet<FuncionSuscripcion> _FuncionSuscripcions;
		
		private EntitySet<CodeZone> _CodeZones;
		
		/// <summary>
		/// A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false until
		/// the reference is loaded from the database or assigned.
		/// </summary>
		private EntityRef<MapaSeccion> _MapaSeccion;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Distribucion> _Distribucion;
		
		public Zona()
		{
			// EntitySet invokes the attach callback on every add and the detach callback on every
			// remove, which keeps each child's Zona reference pointing at the set that holds it.
			this._FuncionSuscripcions = new EntitySet<FuncionSuscripcion>(new Action<FuncionSuscripcion>(this.attach_FuncionSuscripcions), new Action<FuncionSuscripcion>(this.detach_FuncionSuscripcions));
			this._CodeZones = new EntitySet<CodeZone>(new Action<CodeZone>(this.attach_CodeZones), new Action<CodeZone>(this.detach_CodeZones));
			this._MapaSeccion = default(EntityRef<MapaSeccion>);
			this._Status = default(EntityRef<Status>);
			this._Distribucion = default(EntityRef<Distribucion>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZonaWebIDSVG", DbType="Int")]
		public System.Nullable<int> ZonaWebIDSVG
		{
			get
			{
				return this._ZonaWebIDSVG;
			}
			set
			{
				if ((this._ZonaWebIDSVG != value))
				{
					// Once the MapaSeccion reference is loaded or assigned, the key must be
					// changed through that reference, so the raw ID and the entity cannot
					// disagree.
					if (this._MapaSeccion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ZonaWebIDSVG = value;
					this.SendPropertyChanged("ZonaWebIDSVG");
				}
			}
		}
		
		/// <summary>
		/// Identity primary key: the database assigns it on insert and AutoSync.OnInsert copies it
		/// back, so a new object keeps its default until the row is saved.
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
					// Changing is raised before the write and Changed after it; without the first,
					// a tracker would never capture the old value.
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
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
					// Same rule as ZonaWebIDSVG: while Status is loaded or assigned, change the
					// status through the Status property.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Color", DbType="VarChar(MAX)")]
		public string Color
		{
			get
			{
				return this._Color;
			}
			set
			{
				if ((this._Color != value))
				{
					this.SendPropertyChanging();
					this._Color = value;
					this.SendPropertyChanged("Color");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DistribucionID", DbType="Int NOT NULL")]
		public int DistribucionID
		{
			get
			{
				return this._DistribucionID;
			}
			set
			{
				if ((this._DistribucionID != value))
				{
					// Same rule for the Distribucion reference.
					if (this._Distribucion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DistribucionID = value;
					this.SendPropertyChanged("DistribucionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Foto", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary Foto
		{
			get
			{
				return this._Foto;
			}
			set
			{
				// Binary values compare by content, so assigning an equal byte sequence raises no
				// events.
				if ((this._Foto != value))
				{
					this.SendPropertyChanging();
					this._Foto = value;
					this.SendPropertyChanged("Foto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Generado", DbType="VarChar(MAX)")]
		public string Generado
		{
			get
			{
				return this._Generado;
			}
			set
			{
				if ((this._Generado != value))
				{
					this.SendPropertyChanging();
					this._Generado = value;
					this.SendPropertyChanged("Generado");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Imagen", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary Imagen
		{
			get
			{
				return this._Imagen;
			}
			set
			{
				if ((this._Imagen != value))
				{
					this.SendPropertyChanging();
					this._Imagen = value;
					this.SendPropertyChanged("Imagen");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastModified", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastModified
		{
			get
			{
				return this._LastModified;
			}
			set
			{
				// Two nulls compare equal, so clearing an already empty date raises no events.
				if ((this._LastModified != value))
				{
					this.SendPropertyChanging();
					this._LastModified = value;
					this.SendPropertyChanged("LastModified");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Numerada", DbType="VarChar(MAX)")]
		public string Numerada
		{
			get
			{
				return this._Numerada;
			}
			set
			{
				if ((this._Numerada != value))
				{
					this.SendPropertyChanging();
					this._Numerada = value;
					this.SendPropertyChanged("Numerada");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Orden", DbType="Int NOT NULL")]
		public int Orden
		{
			get
			{
				return this._Orden;
			}
			set
			{
				if ((this._Orden != value))
				{
					this.SendPropertyChanging();
					this._Orden = value;
					this.SendPropertyChanged("Orden");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Peso", DbType="Int NOT NULL")]
		public int Peso
		{
			get
			{
				return this._Peso;
			}
			set
			{
				if ((this._Peso != value))
				{
					this.SendPropertyChanging();
					this._Peso = value;
					this.SendPropertyChanged("Peso");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Puerta", DbType="VarChar(MAX)")]
		public string Puerta
		{
			get
			{
				return this._Puerta;
			}
			set
			{
				if ((this._Puerta != value))
				{
					this.SendPropertyChanging();
					this._Puerta = value;
					this.SendPropertyChanged("Puerta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZonaWebID", DbType="Int")]
		public System.Nullable<int> ZonaWebID
		{
			get
			{
				return this._ZonaWebID;
			}
			set
			{
				if ((this._ZonaWebID != value))
				{
					this.SendPropertyChanging();
					this._ZonaWebID = value;
					this.SendPropertyChanged("ZonaWebID");
				}
			}
		}
		
		/// <summary>
		/// Children are matched by their DescuentoZonaID column against this zone's ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Zona_FuncionSuscripcion", Storage="_FuncionSuscripcions", ThisKey="ID", OtherKey="DescuentoZonaID")]
		public EntitySet<FuncionSuscripcion> FuncionSuscripcions
		{
			get
			{
				return this._FuncionSuscripcions;
			}
			set
			{
				// Assign replaces the set's contents, so the detach and attach callbacks below run
				// for each entity removed or added.
				this._FuncionSuscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Zona_CodeZone", Storage="_CodeZones", ThisKey="ID", OtherKey="ZoneID")]
		public EntitySet<CodeZone> CodeZones
		{
			get
			{
				return this._CodeZones;
			}
			set
			{
				this._CodeZones.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MapaSeccion_Zona", Storage="_MapaSeccion", ThisKey="ZonaWebIDSVG", OtherKey="ID", IsForeignKey=true)]
		public MapaSeccion MapaSeccion
		{
			get
			{
				return this._MapaSeccion.Entity;
			}
			set
			{
				MapaSeccion previousValue = this._MapaSeccion.Entity;
				// The body also runs when the value is unchanged but the reference was never
				// loaded or assigned, so a first assignment, even of null, marks it assigned and
				// fires the events.
				if (((previousValue != value) 
							|| (this._MapaSeccion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this zone is removed from the old
						// section's Zonas. Any nested call to this setter with null is then a
						// no-op, because the current value is already null and marked assigned.
						this._MapaSeccion.Entity = null;
						previousValue.Zonas.Remove(this);
					}
					this._MapaSeccion.Entity = value;
					if ((value != null))
					{
						value.Zonas.Add(this);
						// The field is written directly because the reference now counts as
						// assigned, so going through the ZonaWebIDSVG property would throw
						// whenever the ID changes.
						this._ZonaWebIDSVG = value.ID;
					}
					else
					{
						this._ZonaWebIDSVG = default(Nullable<int>);
					}
					this.SendPropertyChanged("MapaSeccion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Zona", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				// Works like MapaSeccion: the old status loses this zone from its Zonas, the new
				// one gains it, and StatusID follows; assigning null sets StatusID to 0.
				Status previousValue = this._Status.Entity;
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.Zonas.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Zonas.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Distribucion_Zona", Storage="_Distribucion", ThisKey="DistribucionID", OtherKey="ID", IsForeignKey=true)]
		public Distribucion Distribucion
		{
			get
			{
				return this._Distribucion.Entity;
			}
			set
			{
				Distribucion previousValue = this._Distribucion.Entity;
				if (((previousValue != value) 
							|| (this._Distribucion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Unlike MapaSeccion and Status, no collection on the Distribucion side is
					// touched; only the entity and DistribucionID change, e.g. a Distribucion with
					// ID 3 gives DistribucionID 3, and null gives 0.
					this._Distribucion.Entity = value;
					if ((value != null))
					{
						this._DistribucionID = value.ID;
					}
					else
					{
						this._DistribucionID = default(int);
					}
					this.SendPropertyChanged("Distribucion");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Listeners run synchronously, before the caller writes the field.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike Changing, each call allocates arguments carrying the real property name, e.g.
		/// "Nombre".
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by the FuncionSuscripcions set when a child is added; Changing is raised on this
		/// zone first, then the child's back-reference is pointed here.
		/// </summary>
		private void attach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Zona = this;
		}
		
		/// <summary>
		/// Called when a child leaves the set; the child's Zona is cleared rather than reassigned.
		/// </summary>
		private void detach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Zona = null;
		}
		
		/// <summary>
		/// Same pair of callbacks for CodeZones, whose children match on ZoneID.
		/// </summary>
		private void attach_CodeZones(CodeZone entity)
		{
			this.SendPropertyChanging();
			entity.Zona = this;
		}
		
		private void detach_CodeZones(CodeZone entity)
		{
			this.SendPropertyChanging();
			entity.Zona = null;
		}
	}
}
