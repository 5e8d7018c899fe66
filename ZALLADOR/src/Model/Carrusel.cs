/*
 * Maps dbo.Carrusel rows, each tying an Url, a FechaInicio/FechaFin pair, a Posicion and two flags
 * to five related rows: Status, CiudadRecinto, Region, TimeZone and Evento. Every relation has a
 * raw key column (StatusID, CiudadID, PaisID, TimeZoneID, EventoID) and an EntityRef. The key
 * setters refuse changes once the matching reference is loaded or assigned, and the reference
 * setters rewrite the key. Four of the reference setters also move this Carrusel between the other
 * side's Carrusels collections, while the Evento setter updates only the reference and EventoID.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Carrusel")]
	public class Carrusel : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _StatusID;
		
		/// <summary>
		/// Nullable key, so a row may have no CiudadRecinto; that case is stored as NULL.
		/// </summary>
		private System.Nullable<int> _CiudadID;
		
		/// <summary>
		/// Holds the key of the Region row, as the Region association's ThisKey shows, even though
		/// the column and the reference have different names.
		/// </summary>
		private int _PaisID;
		
		/// <summary>
		/// String key that the column limits to 10 characters, matched against TimeZone.ID.
		/// </summary>
		private string _TimeZoneID;
		
		private bool _Categoria;
		
		private int _EventoID;
		
		private System.DateTime _FechaFin;
		
		private System.DateTime _FechaInicio;
		
		private int _ID;
		
		private int _Posicion;
		
		private bool _Principal;
		
		private string _Url;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<CiudadRecinto> _CiudadRecinto;
		
		private EntityRef<Region> _Region;
		
		private EntityRef<TimeZone> _TimeZone;
		
		private EntityRef<Evento> _Evento;
		
		public Carrusel()
		{
			// All five references start empty, so each raw key column can still be set directly
			// until its object is loaded or assigned.
			this._Status = default(EntityRef<Status>);
			this._CiudadRecinto = default(EntityRef<CiudadRecinto>);
			this._Region = default(EntityRef<Region>);
			this._TimeZone = default(EntityRef<TimeZone>);
			this._Evento = default(EntityRef<Evento>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CiudadID", DbType="Int")]
		public System.Nullable<int> CiudadID
		{
			get
			{
				return this._CiudadID;
			}
			set
			{
				// For a Nullable<int>, null against null counts as equal and null against 5 as
				// different. So clearing an already empty city raises nothing.
				if ((this._CiudadID != value))
				{
					// Same rule as StatusID: a loaded or assigned CiudadRecinto owns this key.
					if (this._CiudadRecinto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CiudadID = value;
					this.SendPropertyChanged("CiudadID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int NOT NULL")]
		public int PaisID
		{
			get
			{
				return this._PaisID;
			}
			set
			{
				if ((this._PaisID != value))
				{
					if (this._Region.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PaisID = value;
					this.SendPropertyChanged("PaisID");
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
				if ((this._TimeZoneID != value))
				{
					// Throws once a TimeZone object is loaded or assigned, since that object's ID
					// would disagree with the new string.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Categoria", DbType="Bit NOT NULL")]
		public bool Categoria
		{
			get
			{
				return this._Categoria;
			}
			set
			{
				// A Bit NOT NULL column maps to bool, so there is no NULL state: false and true
				// are the only values.
				if ((this._Categoria != value))
				{
					this.SendPropertyChanging();
					this._Categoria = value;
					this.SendPropertyChanged("Categoria");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoID", DbType="Int NOT NULL")]
		public int EventoID
		{
			get
			{
				return this._EventoID;
			}
			set
			{
				if ((this._EventoID != value))
				{
					if (this._Evento.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EventoID = value;
					this.SendPropertyChanged("EventoID");
				}
			}
		}
		
		/// <summary>
		/// Both dates are NOT NULL. An unset value is DateTime.MinValue, which lies before the
		/// earliest date a SQL Server DateTime can hold, so both must be set before submitting.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFin", DbType="DateTime NOT NULL")]
		public System.DateTime FechaFin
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaInicio", DbType="DateTime NOT NULL")]
		public System.DateTime FechaInicio
		{
			get
			{
				return this._FechaInicio;
			}
			set
			{
				if ((this._FechaInicio != value))
				{
					this.SendPropertyChanging();
					this._FechaInicio = value;
					this.SendPropertyChanged("FechaInicio");
				}
			}
		}
		
		/// <summary>
		/// The database generates this key on insert, and the value is read back into _ID.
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// Posicion is a plain int; nothing in this class checks its range or whether other rows
		/// share it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Posicion", DbType="Int NOT NULL")]
		public int Posicion
		{
			get
			{
				return this._Posicion;
			}
			set
			{
				if ((this._Posicion != value))
				{
					this.SendPropertyChanging();
					this._Posicion = value;
					this.SendPropertyChanged("Posicion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Principal", DbType="Bit NOT NULL")]
		public bool Principal
		{
			get
			{
				return this._Principal;
			}
			set
			{
				if ((this._Principal != value))
				{
					this.SendPropertyChanging();
					this._Principal = value;
					this.SendPropertyChanged("Principal");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Carrusel", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// The block runs when the Status changes or on the first assignment to an unloaded
				// reference, so the key and both collections stay in step.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared first, so if Remove calls back into this setter
						// with null, the setter finds nothing to change and stops instead of
						// removing twice.
						this._Status.Entity = null;
						previousValue.Carrusels.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Carrusels.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CiudadRecinto_Carrusel", Storage="_CiudadRecinto", ThisKey="CiudadID", OtherKey="ID", IsForeignKey=true)]
		public CiudadRecinto CiudadRecinto
		{
			get
			{
				return this._CiudadRecinto.Entity;
			}
			set
			{
				CiudadRecinto previousValue = this._CiudadRecinto.Entity;
				if (((previousValue != value) 
							|| (this._CiudadRecinto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CiudadRecinto.Entity = null;
						previousValue.Carrusels.Remove(this);
					}
					// Example: assigning a CiudadRecinto with ID 7 sets CiudadID to 7. Assigning
					// null sets CiudadID to null, not 0, because the column is nullable.
					this._CiudadRecinto.Entity = value;
					if ((value != null))
					{
						value.Carrusels.Add(this);
						this._CiudadID = value.ID;
					}
					else
					{
						this._CiudadID = default(Nullable<int>);
					}
					this.SendPropertyChanged("CiudadRecinto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Region_Carrusel", Storage="_Region", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
		public Region Region
		{
			get
			{
				return this._Region.Entity;
			}
			set
			{
				Region previousValue = this._Region.Entity;
				if (((previousValue != value) 
							|| (this._Region.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Region.Entity = null;
						previousValue.Carrusels.Remove(this);
					}
					this._Region.Entity = value;
					if ((value != null))
					{
						// The Region's ID goes into PaisID, the key named in this association's
						// ThisKey. With no Region, PaisID falls back to 0.
						value.Carrusels.Add(this);
						this._PaisID = value.ID;
					}
					else
					{
						this._PaisID = default(int);
					}
					this.SendPropertyChanged("Region");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_Carrusel", Storage="_TimeZone", ThisKey="TimeZoneID", OtherKey="ID", IsForeignKey=true)]
		public TimeZone TimeZone
		{
			get
			{
				return this._TimeZone.Entity;
			}
			set
			{
				TimeZone previousValue = this._TimeZone.Entity;
				if (((previousValue != value) 
							|| (this._TimeZone.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TimeZone.Entity = null;
						previousValue.Carrusels.Remove(this);
					}
					this._TimeZone.Entity = value;
					if ((value != null))
					{
						value.Carrusels.Add(this);
						this._TimeZoneID = value.ID;
					}
					else
					{
						// With no TimeZone the string key becomes null.
						this._TimeZoneID = default(string);
					}
					this.SendPropertyChanged("TimeZone");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Evento_Carrusel", Storage="_Evento", ThisKey="EventoID", OtherKey="ID", IsForeignKey=true)]
		public Evento Evento
		{
			get
			{
				return this._Evento.Entity;
			}
			set
			{
				Evento previousValue = this._Evento.Entity;
				if (((previousValue != value) 
							|| (this._Evento.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// No Remove or Add on an Evento collection happens here; only this side's
					// reference and EventoID change. So an Evento object does not learn of this
					// Carrusel through this setter.
					this._Evento.Entity = value;
					if ((value != null))
					{
						this._EventoID = value.ID;
					}
					else
					{
						// EventoID is an Int NOT NULL column, so clearing the Evento leaves 0 as
						// the key to be saved.
						this._EventoID = default(int);
					}
					this.SendPropertyChanged("Evento");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Every setter, including the reference setters, raises this with the empty-name argument
		/// before it writes.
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
