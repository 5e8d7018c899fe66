/*
 * Maps a row of dbo.EventosGratuitos to an entity that reports every real change, firing
 * PropertyChanging before the write and PropertyChanged after it. Two foreign keys,
 * CiudadRecintoID and TimeZoneID, are each paired with a reference property. The key setters
 * refuse to run once their reference is loaded or assigned. The reference setters write the key
 * field directly and keep the other side's EventosGratuitos collection in step. ID is filled by
 * the database on insert.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EventosGratuitos")]
	public class EventosGratuito : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance serves every changing notification, since the property name it
		/// carries is always empty.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Nullable<int> _CiudadRecintoID;
		
		private string _TimeZoneID;
		
		private string _Descripcion;
		
		private string _DescripcionIngles;
		
		private int _ID;
		
		private System.Data.Linq.Binary _Imagen;
		
		private string _Nombre;
		
		private EntityRef<CiudadRecinto> _CiudadRecinto;
		
		private EntityRef<TimeZone> _TimeZone;
		
		/// <summary>
		/// Both references start as empty EntityRef values, so HasLoadedOrAssignedValue is false
		/// until one is loaded or assigned.
		/// </summary>
		public EventosGratuito()
		{
			this._CiudadRecinto = default(EntityRef<CiudadRecinto>);
			this._TimeZone = default(EntityRef<TimeZone>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CiudadRecintoID", DbType="Int")]
		public System.Nullable<int> CiudadRecintoID
		{
			get
			{
				return this._CiudadRecintoID;
			}
			set
			{
				if ((this._CiudadRecintoID != value))
				{
					// Once the CiudadRecinto reference holds a value, the key can only change
					// through that reference; changing the key alone would leave the two
					// disagreeing, so this throws instead.
					if (this._CiudadRecinto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CiudadRecintoID = value;
					this.SendPropertyChanged("CiudadRecintoID");
				}
			}
		}
		
		/// <summary>
		/// A VarChar(10) string key, so clearing the TimeZone reference sets it to null rather than
		/// to a number.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionIngles", DbType="VarChar(MAX)")]
		public string DescripcionIngles
		{
			get
			{
				return this._DescripcionIngles;
			}
			set
			{
				if ((this._DescripcionIngles != value))
				{
					this.SendPropertyChanging();
					this._DescripcionIngles = value;
					this.SendPropertyChanged("DescripcionIngles");
				}
			}
		}
		
		/// <summary>
		/// The database generates this identity value and AutoSync copies it back after insert, so
		/// a new entity reads 0 until then.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CiudadRecinto_EventosGratuito", Storage="_CiudadRecinto", ThisKey="CiudadRecintoID", OtherKey="ID", IsForeignKey=true)]
		public CiudadRecinto CiudadRecinto
		{
			get
			{
				return this._CiudadRecinto.Entity;
			}
			set
			{
				CiudadRecinto previousValue = this._CiudadRecinto.Entity;
				// Proceeds when the entity differs, or when the reference was never loaded or
				// assigned, so assigning null to an untouched reference still marks it as
				// assigned.
				if (((previousValue != value) 
							|| (this._CiudadRecinto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removing from the old collection; if
						// that removal's handler sets this property back to null, the nested call
						// sees null on both sides and returns without recursing.
						this._CiudadRecinto.Entity = null;
						previousValue.EventosGratuitos.Remove(this);
					}
					this._CiudadRecinto.Entity = value;
					if ((value != null))
					{
						// Example: assigning a CiudadRecinto whose ID is 7 adds this entity to its
						// EventosGratuitos and sets the key field to 7 directly, so only a
						// "CiudadRecinto" change is reported, never "CiudadRecintoID".
						value.EventosGratuitos.Add(this);
						this._CiudadRecintoID = value.ID;
					}
					else
					{
						this._CiudadRecintoID = default(Nullable<int>);
					}
					this.SendPropertyChanged("CiudadRecinto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_EventosGratuito", Storage="_TimeZone", ThisKey="TimeZoneID", OtherKey="ID", IsForeignKey=true)]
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
						// Same ordering as CiudadRecinto: clear first, then remove from the old
						// TimeZone's EventosGratuitos, so a re-entrant set back to null finds
						// nothing left to do.
						this._TimeZone.Entity = null;
						previousValue.EventosGratuitos.Remove(this);
					}
					this._TimeZone.Entity = value;
					if ((value != null))
					{
						value.EventosGratuitos.Add(this);
						this._TimeZoneID = value.ID;
					}
					else
					{
						this._TimeZoneID = default(string);
					}
					this.SendPropertyChanged("TimeZone");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before any field is written, so a listener can capture the old values; nothing
		/// happens when no handler is attached.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates fresh arguments carrying the changed property's name, unlike the shared empty
		/// arguments used for the changing event.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
