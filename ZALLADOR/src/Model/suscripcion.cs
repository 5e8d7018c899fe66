/*
 * Maps rows of the dbo.suscripcion table for LINQ to SQL. Each column property writes its private
 * field only when the value differs, raising PropertyChanging before the write and PropertyChanged
 * after it, so a change tracker can snapshot the object first. Three child collections
 * (EventoSuscripcion, DetalleRegistroSuscripcion, FacturaSuscripcion) link back here through their
 * SuscripcionID. Four parent references (GrupoSuscripcion, Status, Comision, TimeZone) each pair
 * an EntityRef with a plain key field. The reference setters and the collection attach/detach
 * callbacks keep both ends of every link and the key field in step, so changing a link from either
 * side updates the other. A key field cannot be set on its own once its reference has been loaded
 * or assigned; assign the reference instead.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.suscripcion")]
	public class suscripcion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument object with an empty property name is passed to every
		/// PropertyChanging event, so listeners learn that this object is about to change but not
		/// which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _GrupoSuscripcionID;
		
		private int _StatusID;
		
		private int _ComisionID;
		
		private string _TimeZoneID;
		
		/// <summary>
		/// Null here stands for a database NULL in the nullable Int column; the other counters are
		/// NOT NULL and start at 0 on a new object.
		/// </summary>
		private System.Nullable<int> _CantidadMaximaVender;
		
		private int _CantidadTicketsDescuento;
		
		private int _CantidadTicketsPorSuscripcion;
		
		private int _CantidadVendida;
		
		private int _ComisionWebID;
		
		private string _FantasyNameFechas;
		
		private System.Nullable<System.DateTime> _FechaDesde;
		
		private System.Nullable<System.DateTime> _FechaFin;
		
		private System.DateTime _FechaFinVenta;
		
		private System.DateTime _FechaInicioVenta;
		
		private string _Items;
		
		private string _ItemsIngles;
		
		private int _MaximoPortalWeb;
		
		private string _MensajeEspañol;
		
		private string _MensajeIngles;
		
		private decimal _MontoOriginal;
		
		private string _Nombre;
		
		private decimal _PrecioBase;
		
		private string _Url;
		
		/// <summary>
		/// Child collections; the constructor gives each one attach and detach callbacks that keep
		/// every child's suscripcion back-reference pointing at the collection that holds it.
		/// </summary>
		private EntitySet<EventoSuscripcion> _EventoSuscripcions;
		
		private EntitySet<DetalleRegistroSuscripcion> _DetalleRegistroSuscripcions;
		
		private EntitySet<FacturaSuscripcion> _FacturaSuscripcions;
		
		/// <summary>
		/// Parent references, each paired with a key field above (_GrupoSuscripcionID, _StatusID,
		/// _ComisionID, _TimeZoneID) that must hold the same id as the referenced object.
		/// </summary>
		private EntityRef<GrupoSuscripcion> _GrupoSuscripcion;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Comision> _Comision;
		
		private EntityRef<TimeZone> _TimeZone;
		
		public suscripcion()
		{
			// Adding an EventoSuscripcion to this set runs attach_EventoSuscripcions and removing
			// one runs detach_EventoSuscripcions; the two lines below wire the other child sets
			// the same way.
			this._EventoSuscripcions = new EntitySet<EventoSuscripcion>(new Action<EventoSuscripcion>(this.attach_EventoSuscripcions), new Action<EventoSuscripcion>(this.detach_EventoSuscripcions));
			this._DetalleRegistroSuscripcions = new EntitySet<DetalleRegistroSuscripcion>(new Action<DetalleRegistroSuscripcion>(this.attach_DetalleRegistroSuscripcions), new Action<DetalleRegistroSuscripcion>(this.detach_DetalleRegistroSuscripcions));
			this._FacturaSuscripcions = new EntitySet<FacturaSuscripcion>(new Action<FacturaSuscripcion>(this.attach_FacturaSuscripcions), new Action<FacturaSuscripcion>(this.detach_FacturaSuscripcions));
			// A default EntityRef holds no object and counts as neither loaded nor assigned, so
			// the key-field setters may still change the ids freely until a reference is set or
			// loaded.
			this._GrupoSuscripcion = default(EntityRef<GrupoSuscripcion>);
			this._Status = default(EntityRef<Status>);
			this._Comision = default(EntityRef<Comision>);
			this._TimeZone = default(EntityRef<TimeZone>);
		}
		
		/// <summary>
		/// The database generates this identity; AutoSync.OnInsert copies the new value back into
		/// _ID after the insert, so a new object reads 0 until it is submitted.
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
					// The value check comes first, so assigning an equal value raises neither
					// event and leaves the object unmarked.
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GrupoSuscripcionID", DbType="Int NOT NULL")]
		public int GrupoSuscripcionID
		{
			get
			{
				return this._GrupoSuscripcionID;
			}
			set
			{
				if ((this._GrupoSuscripcionID != value))
				{
					// Once the GrupoSuscripcion reference has been loaded or assigned, this id may
					// not change on its own because it would then disagree with the referenced
					// object; assigning GrupoSuscripcion updates the id instead.
					if (this._GrupoSuscripcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._GrupoSuscripcionID = value;
					this.SendPropertyChanged("GrupoSuscripcionID");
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
					// Same guard as GrupoSuscripcionID: with Status loaded or assigned, change the
					// id by assigning Status.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionID", DbType="Int NOT NULL")]
		public int ComisionID
		{
			get
			{
				return this._ComisionID;
			}
			set
			{
				if ((this._ComisionID != value))
				{
					// Throws once Comision is loaded or assigned; change Comision instead, whose
					// setter copies its ID here.
					if (this._Comision.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ComisionID = value;
					this.SendPropertyChanged("ComisionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZoneID", DbType="VarChar(10)")]
		public string TimeZoneID
		{
			get
			{
				return this._TimeZoneID;
			}
			set
			{
				// != on strings compares text rather than instances, so assigning an equal string
				// is a no-op; the guard below then applies as for the int keys.
				if ((this._TimeZoneID != value))
				{
					if (this._TimeZone.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TimeZoneID = value;
					this.SendPropertyChanged("TimeZoneID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaximaVender", DbType="Int")]
		public System.Nullable<int> CantidadMaximaVender
		{
			get
			{
				return this._CantidadMaximaVender;
			}
			set
			{
				// Lifted comparison on Nullable<int>: null against 5 counts as a change, null
				// against null does not.
				if ((this._CantidadMaximaVender != value))
				{
					this.SendPropertyChanging();
					this._CantidadMaximaVender = value;
					this.SendPropertyChanged("CantidadMaximaVender");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadTicketsDescuento", DbType="Int NOT NULL")]
		public int CantidadTicketsDescuento
		{
			get
			{
				return this._CantidadTicketsDescuento;
			}
			set
			{
				if ((this._CantidadTicketsDescuento != value))
				{
					this.SendPropertyChanging();
					this._CantidadTicketsDescuento = value;
					this.SendPropertyChanged("CantidadTicketsDescuento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadTicketsPorSuscripcion", DbType="Int NOT NULL")]
		public int CantidadTicketsPorSuscripcion
		{
			get
			{
				return this._CantidadTicketsPorSuscripcion;
			}
			set
			{
				if ((this._CantidadTicketsPorSuscripcion != value))
				{
					this.SendPropertyChanging();
					this._CantidadTicketsPorSuscripcion = value;
					this.SendPropertyChanged("CantidadTicketsPorSuscripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadVendida", DbType="Int NOT NULL")]
		public int CantidadVendida
		{
			get
			{
				return this._CantidadVendida;
			}
			set
			{
				if ((this._CantidadVendida != value))
				{
					this.SendPropertyChanging();
					this._CantidadVendida = value;
					this.SendPropertyChanged("CantidadVendida");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionWebID", DbType="Int NOT NULL")]
		public int ComisionWebID
		{
			get
			{
				return this._ComisionWebID;
			}
			set
			{
				if ((this._ComisionWebID != value))
				{
					this.SendPropertyChanging();
					this._ComisionWebID = value;
					this.SendPropertyChanged("ComisionWebID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FantasyNameFechas", DbType="VarChar(MAX)")]
		public string FantasyNameFechas
		{
			get
			{
				return this._FantasyNameFechas;
			}
			set
			{
				if ((this._FantasyNameFechas != value))
				{
					this.SendPropertyChanging();
					this._FantasyNameFechas = value;
					this.SendPropertyChanged("FantasyNameFechas");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaDesde", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaDesde
		{
			get
			{
				return this._FechaDesde;
			}
			set
			{
				if ((this._FechaDesde != value))
				{
					this.SendPropertyChanging();
					this._FechaDesde = value;
					this.SendPropertyChanged("FechaDesde");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFin", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaFin
		{
			get
			{
				return this._FechaFin;
			}
			set
			{
				if ((this._FechaFin != value))
				{
					this.SendPropertyChanging();
					this._FechaFin = value;
					this.SendPropertyChanged("FechaFin");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable, unlike FechaDesde and FechaFin, so a new object holds DateTime.MinValue
		/// here until it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFinVenta", DbType="DateTime NOT NULL")]
		public System.DateTime FechaFinVenta
		{
			get
			{
				return this._FechaFinVenta;
			}
			set
			{
				if ((this._FechaFinVenta != value))
				{
					this.SendPropertyChanging();
					this._FechaFinVenta = value;
					this.SendPropertyChanged("FechaFinVenta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaInicioVenta", DbType="DateTime NOT NULL")]
		public System.DateTime FechaInicioVenta
		{
			get
			{
				return this._FechaInicioVenta;
			}
			set
			{
				if ((this._FechaInicioVenta != value))
				{
					this.SendPropertyChanging();
					this._FechaInicioVenta = value;
					this.SendPropertyChanged("FechaInicioVenta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Items", DbType="VarChar(MAX)")]
		public string Items
		{
			get
			{
				return this._Items;
			}
			set
			{
				if ((this._Items != value))
				{
					this.SendPropertyChanging();
					this._Items = value;
					this.SendPropertyChanged("Items");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemsIngles", DbType="VarChar(MAX)")]
		public string ItemsIngles
		{
			get
			{
				return this._ItemsIngles;
			}
			set
			{
				if ((this._ItemsIngles != value))
				{
					this.SendPropertyChanging();
					this._ItemsIngles = value;
					this.SendPropertyChanged("ItemsIngles");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaximoPortalWeb", DbType="Int NOT NULL")]
		public int MaximoPortalWeb
		{
			get
			{
				return this._MaximoPortalWeb;
			}
			set
			{
				if ((this._MaximoPortalWeb != value))
				{
					this.SendPropertyChanging();
					this._MaximoPortalWeb = value;
					this.SendPropertyChanged("MaximoPortalWeb");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MensajeEspañol", DbType="VarChar(MAX)")]
		public string MensajeEspañol
		{
			get
			{
				return this._MensajeEspañol;
			}
			set
			{
				if ((this._MensajeEspañol != value))
				{
					this.SendPropertyChanging();
					this._MensajeEspañol = value;
					this.SendPropertyChanged("MensajeEspañol");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MensajeIngles", DbType="VarChar(MAX)")]
		public string MensajeIngles
		{
			get
			{
				return this._MensajeIngles;
			}
			set
			{
				if ((this._MensajeIngles != value))
				{
					this.SendPropertyChanging();
					this._MensajeIngles = value;
					this.SendPropertyChanged("MensajeIngles");
				}
			}
		}
		
		/// <summary>
		/// The column keeps two decimal places, so digits beyond the second do not survive a round
		/// trip through the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoOriginal", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoOriginal
		{
			get
			{
				return this._MontoOriginal;
			}
			set
			{
				if ((this._MontoOriginal != value))
				{
					this.SendPropertyChanging();
					this._MontoOriginal = value;
					this.SendPropertyChanged("MontoOriginal");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrecioBase", DbType="Decimal(18,2) NOT NULL")]
		public decimal PrecioBase
		{
			get
			{
				return this._PrecioBase;
			}
			set
			{
				if ((this._PrecioBase != value))
				{
					this.SendPropertyChanging();
					this._PrecioBase = value;
					this.SendPropertyChanged("PrecioBase");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Url", DbType="VarChar(MAX)")]
		public string Url
		{
			get
			{
				return this._Url;
			}
			set
			{
				if ((this._Url != value))
				{
					this.SendPropertyChanging();
					this._Url = value;
					this.SendPropertyChanged("Url");
				}
			}
		}
		
		/// <summary>
		/// One-to-many link: the children are the EventoSuscripcion rows whose SuscripcionID equals
		/// this ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="suscripcion_EventoSuscripcion", Storage="_EventoSuscripcions", ThisKey="ID", OtherKey="SuscripcionID")]
		public EntitySet<EventoSuscripcion> EventoSuscripcions
		{
			get
			{
				return this._EventoSuscripcions;
			}
			set
			{
				// Assign copies the given items into the existing set instead of replacing the
				// field, so the attach/detach callbacks wired in the constructor stay in place.
				this._EventoSuscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="suscripcion_DetalleRegistroSuscripcion", Storage="_DetalleRegistroSuscripcions", ThisKey="ID", OtherKey="SuscripcionID")]
		public EntitySet<DetalleRegistroSuscripcion> DetalleRegistroSuscripcions
		{
			get
			{
				return this._DetalleRegistroSuscripcions;
			}
			set
			{
				this._DetalleRegistroSuscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="suscripcion_FacturaSuscripcion", Storage="_FacturaSuscripcions", ThisKey="ID", OtherKey="SuscripcionID")]
		public EntitySet<FacturaSuscripcion> FacturaSuscripcions
		{
			get
			{
				return this._FacturaSuscripcions;
			}
			set
			{
				this._FacturaSuscripcions.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this side as holding the key: GrupoSuscripcionID here matches ID on
		/// GrupoSuscripcion.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="GrupoSuscripcion_suscripcion", Storage="_GrupoSuscripcion", ThisKey="GrupoSuscripcionID", OtherKey="ID", IsForeignKey=true)]
		public GrupoSuscripcion GrupoSuscripcion
		{
			get
			{
				return this._GrupoSuscripcion.Entity;
			}
			set
			{
				// Worked example: with group 3 loaded and value set to group 7, group 3's
				// suscripcions loses this object, group 7's gains it, GrupoSuscripcionID becomes
				// 7, and this setter raises one PropertyChanging and one
				// PropertyChanged("GrupoSuscripcion").
				GrupoSuscripcion previousValue = this._GrupoSuscripcion.Entity;
				// The second test lets the body run even when old and new are both null, as on a
				// fresh object; assigning null then marks the reference as assigned and resets the
				// key to 0.
				if (((previousValue != value) 
							|| (this._GrupoSuscripcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if removal from the old
						// parent's collection sets this property back to null, the nested call
						// finds nothing to change and stops.
						this._GrupoSuscripcion.Entity = null;
						// Keeps the old parent from still listing this object after it has moved.
						previousValue.suscripcions.Remove(this);
					}
					this._GrupoSuscripcion.Entity = value;
					if ((value != null))
					{
						value.suscripcions.Add(this);
						// The field is written directly because the GrupoSuscripcionID setter
						// would throw now that the reference is assigned, so no separate
						// GrupoSuscripcionID change event is raised.
						this._GrupoSuscripcionID = value.ID;
					}
					else
					{
						this._GrupoSuscripcionID = default(int);
					}
					this.SendPropertyChanged("GrupoSuscripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_suscripcion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Same rule as GrupoSuscripcion: runs on a real change, or on the first assignment
				// while nothing has been loaded.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.suscripcions.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.suscripcions.Add(this);
						// Same order as GrupoSuscripcion: detach from the old Status, attach to
						// the new one, then copy its ID into the key.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_suscripcion", Storage="_Comision", ThisKey="ComisionID", OtherKey="ID", IsForeignKey=true)]
		public Comision Comision
		{
			get
			{
				return this._Comision.Entity;
			}
			set
			{
				Comision previousValue = this._Comision.Entity;
				// Identical flow for Comision; ComisionID always ends equal to the new Comision's
				// ID, or 0 when cleared.
				if (((previousValue != value) 
							|| (this._Comision.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Comision.Entity = null;
						previousValue.suscripcions.Remove(this);
					}
					this._Comision.Entity = value;
					if ((value != null))
					{
						value.suscripcions.Add(this);
						this._ComisionID = value.ID;
					}
					else
					{
						this._ComisionID = default(int);
					}
					this.SendPropertyChanged("Comision");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_suscripcion", Storage="_TimeZone", ThisKey="TimeZoneID", OtherKey="ID", IsForeignKey=true)]
		public TimeZone TimeZone
		{
			get
			{
				return this._TimeZone.Entity;
			}
			set
			{
				TimeZone previousValue = this._TimeZone.Entity;
				// Same flow for TimeZone, whose key is a string.
				if (((previousValue != value) 
							|| (this._TimeZone.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TimeZone.Entity = null;
						previousValue.suscripcions.Remove(this);
					}
					this._TimeZone.Entity = value;
					if ((value != null))
					{
						value.suscripcions.Add(this);
						this._TimeZoneID = value.ID;
					}
					else
					{
						// The key is a string, so clearing the reference sets TimeZoneID to null
						// rather than 0.
						this._TimeZoneID = default(string);
					}
					this.SendPropertyChanged("TimeZone");
				}
			}
		}
		
		/// <summary>
		/// A DataContext tracking this object can listen here to copy the original values before
		/// the first change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises nothing when no handler is subscribed; protected virtual so a subclass can change
		/// how changes are announced.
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
				// A new argument object per call carries the property name, unlike the shared
				// empty one used for PropertyChanging.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when an EventoSuscripcion is added to EventoSuscripcions: raising PropertyChanging
		/// first marks this object as changing, then the child's back-reference is pointed here.
		/// </summary>
		private void attach_EventoSuscripcions(EventoSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.suscripcion = this;
		}
		
		/// <summary>
		/// Runs on removal from the set and clears the child's back-reference.
		/// </summary>
		private void detach_EventoSuscripcions(EventoSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.suscripcion = null;
		}
		
		/// <summary>
		/// Same pattern for DetalleRegistroSuscripcion children.
		/// </summary>
		private void attach_DetalleRegistroSuscripcions(DetalleRegistroSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.suscripcion = this;
		}
		
		private void detach_DetalleRegistroSuscripcions(DetalleRegistroSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.suscripcion = null;
		}
		
		/// <summary>
		/// Same pattern for FacturaSuscripcion children.
		/// </summary>
		private void attach_FacturaSuscripcions(FacturaSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.suscripcion = this;
		}
		
		/// <summary>
		/// Clears the FacturaSuscripcion's back-reference when it leaves the set.
		/// </summary>
		private void detach_FacturaSuscripcions(FacturaSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.suscripcion = null;
		}
	}
}
