/*
 * Maps rows of the dbo.CargoServicioExtraRelacional table for LINQ to SQL; each row ties one
 * Productora to one CargoServicioExtra through IdProductora and IdCargoServicioExtra and carries
 * three required bit flags, a description and creation and modification dates. Setters skip
 * unchanged values and otherwise raise PropertyChanging, store the value and raise
 * PropertyChanged, in that order. Each key integer shares state with its EntityRef, so a key
 * cannot be changed directly after its entity has been loaded or assigned.
 */
#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System;
	using System.ComponentModel;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CargoServicioExtraRelacional")]
	public class CargoServicioExtraRelacional : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Reused by every setter on every instance, so no argument object is built per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Descripcion;
		
		private int _IdProductora;
		
		private int _IdCargoServicioExtra;
		
		private bool _bAplicaMontoTicket;
		
		private bool _bAplicaMontoComision;
		
		private bool _bAplicaMontoTotal;
		
		private System.DateTime _FechaCreacion;

		private System.Nullable<System.DateTime> _FechaModificacion;
		
		private EntityRef<Productora> _Productora;
		
		private EntityRef<CargoServicioExtra> _CargoServicioExtra;
		
		/// <summary>
		/// Default EntityRef values hold no entity, which leaves HasLoadedOrAssignedValue false and
		/// the key setters usable until an association is touched.
		/// </summary>
		public CargoServicioExtraRelacional()
		{
			this._Productora = default(EntityRef<Productora>);
			this._CargoServicioExtra = default(EntityRef<CargoServicioExtra>);
		}
		
		/// <summary>
		/// The database generates this key on insert and AutoSync.OnInsert copies it back into _ID,
		/// so a new object's ID holds the database value only after the insert is submitted.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdProductora", DbType="Int NOT NULL")]
		public int IdProductora
		{
			get
			{
				return this._IdProductora;
			}
			set
			{
				if ((this._IdProductora != value))
				{
					// Throws ForeignKeyReferenceAlreadyHasValueException if Productora was loaded
					// or assigned; for example, after reading Productora, setting IdProductora
					// from 4 to 5 throws, while setting it to 4 again fails the outer check and
					// does nothing.
					if (this._Productora.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IdProductora = value;
					this.SendPropertyChanged("IdProductora");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdCargoServicioExtra", DbType="Int NOT NULL")]
		public int IdCargoServicioExtra
		{
			get
			{
				return this._IdCargoServicioExtra;
			}
			set
			{
				if ((this._IdCargoServicioExtra != value))
				{
					// The same guard for CargoServicioExtra: change IdCargoServicioExtra only
					// before that association is read or assigned.
					if (this._CargoServicioExtra.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IdCargoServicioExtra = value;
					this.SendPropertyChanged("IdCargoServicioExtra");
				}
			}
		}
		
		/// <summary>
		/// The three flags map to Bit NOT NULL columns and start as false on a new object, so a
		/// flag never set is stored as 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bAplicaMontoTicket", DbType="Bit NOT NULL")]
		public bool bAplicaMontoTicket
		{
			get
			{
				return this._bAplicaMontoTicket;
			}
			set
			{
				if ((this._bAplicaMontoTicket != value))
				{
					this.SendPropertyChanging();
					this._bAplicaMontoTicket = value;
					this.SendPropertyChanged("bAplicaMontoTicket");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bAplicaMontoComision", DbType="Bit NOT NULL")]
		public bool bAplicaMontoComision
		{
			get
			{
				return this._bAplicaMontoComision;
			}
			set
			{
				if ((this._bAplicaMontoComision != value))
				{
					this.SendPropertyChanging();
					this._bAplicaMontoComision = value;
					this.SendPropertyChanged("bAplicaMontoComision");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bAplicaMontoTotal", DbType="Bit NOT NULL")]
		public bool bAplicaMontoTotal
		{
			get
			{
				return this._bAplicaMontoTotal;
			}
			set
			{
				if ((this._bAplicaMontoTotal != value))
				{
					this.SendPropertyChanging();
					this._bAplicaMontoTotal = value;
					this.SendPropertyChanged("bAplicaMontoTotal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaCreacion", DbType="DateTime NOT NULL")]
		public System.DateTime FechaCreacion
		{
			get
			{
				return this._FechaCreacion;
			}
			set
			{
				// DateTime is a value type and the column is NOT NULL, so a new object left unset
				// carries DateTime.MinValue into the insert.
				if ((this._FechaCreacion != value))
				{
					this.SendPropertyChanging();
					this._FechaCreacion = value;
					this.SendPropertyChanged("FechaCreacion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaModificacion", DbType="DateTime NULL")]
		public System.Nullable<System.DateTime> FechaModificacion
		{
			get
			{
				return this._FechaModificacion;
			}
			set
			{
				// Nullable comparison: going from null to a date, or back to null, raises both
				// events; null to null raises none.
				if ((this._FechaModificacion != value))
				{
					this.SendPropertyChanging();
					this._FechaModificacion = value;
					this.SendPropertyChanged("FechaModificacion");
				}
			}
		}
		
		/// <summary>
		/// Links IdProductora to Productora.ID; the setter compares references through object
		/// casts, so only a different instance raises events.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_CargoServicioExtraRelacional", Storage="_Productora", ThisKey="IdProductora", OtherKey="ID", IsForeignKey=true)]
		public Productora Productora
		{
			get
			{
				return this._Productora.Entity;
			}
			set
			{
				if (((object)this._Productora.Entity != (object)value))
				{
					this.SendPropertyChanging();
					this._Productora.Entity = value;
					this.SendPropertyChanged("Productora");
				}
			}
		}
		
		/// <summary>
		/// Links IdCargoServicioExtra to the ID of a CargoServicioExtra row; replacing it with a
		/// different instance raises the changing and changed events around the assignment.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CargoServicioExtra_CargoServicioExtraRelacional", Storage="_CargoServicioExtra", ThisKey="IdCargoServicioExtra", OtherKey="ID", IsForeignKey=true)]
		public CargoServicioExtra CargoServicioExtra
		{
			get
			{
				return this._CargoServicioExtra.Entity;
			}
			set
			{
				if (((object)this._CargoServicioExtra.Entity != (object)value))
				{
					this.SendPropertyChanging();
					this._CargoServicioExtra.Entity = value;
					this.SendPropertyChanged("CargoServicioExtra");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before each write so a tracker listening here can record the value about to be
		/// replaced; without subscribers nothing happens.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Creates fresh arguments on each call carrying the property name passed by the setter.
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
#pragma warning restore 1591
