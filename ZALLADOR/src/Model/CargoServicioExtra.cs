/*
 * Maps rows of the dbo.CargoServicioExtra table to objects for LINQ to SQL, with one property per
 * column plus references to a Status row and a Pais row. Every setter follows the same order: it
 * does nothing when the value is unchanged, otherwise it raises PropertyChanging, stores the
 * value, then raises PropertyChanged with the property's name, which is how a DataContext tracking
 * the object learns of edits. The two foreign-key integers share state with their EntityRef
 * fields: once an association is loaded or assigned, its key can no longer be changed directly.
 */
#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System;
	using System.ComponentModel;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CargoServicioExtra")]
	public class CargoServicioExtra : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance is shared by all objects of this class and by every setter, so raising
		/// PropertyChanging allocates nothing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Descripcion;
		
		private System.Nullable<decimal> _CostoFijo;
		
		private System.Nullable<decimal> _CostoVariable;
		
		private bool _AplicaProductora;

		private System.DateTime _FechaCreacion;
		
		private System.Nullable<System.DateTime> _FechaModificacion;
		
		private int _IdEstatus;
		
		private int _IdPais;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Pais> _Pais;
		

		/// <summary>
		/// Both EntityRef fields start at their default, which holds no loaded or assigned entity,
		/// so IdEstatus and IdPais can be set freely until Status or Pais is read or assigned.
		/// </summary>
		public CargoServicioExtra()
		{
			this._Status = default(EntityRef<Status>);
			this._Pais = default(EntityRef<Pais>);
		}

		/// <summary>
		/// IsDbGenerated with AutoSync.OnInsert means the database picks this value on insert and
		/// LINQ to SQL copies it back into _ID once the insert is submitted.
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
				// String inequality compares contents, so assigning an equal string held in a
				// different object raises no events.
				if ((this._Descripcion != value))
				{
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CostoFijo", DbType="Money")]
		public System.Nullable<decimal> CostoFijo
		{
			get
			{
				return this._CostoFijo;
			}
			set
			{
				// Nullable comparison is lifted: null to null counts as equal and raises nothing,
				// while null to 0 counts as a change and raises both events.
				if ((this._CostoFijo != value))
				{
					this.SendPropertyChanging();
					this._CostoFijo = value;
					this.SendPropertyChanged("CostoFijo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CostoVariable", DbType="Money")]
		public System.Nullable<decimal> CostoVariable
		{
			get
			{
				return this._CostoVariable;
			}
			set
			{
				if ((this._CostoVariable != value))
				{
					this.SendPropertyChanging();
					this._CostoVariable = value;
					this.SendPropertyChanged("CostoVariable");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AplicaProductora", DbType="Bit NOT NULL")]
		public bool AplicaProductora
		{
			get
			{
				return this._AplicaProductora;
			}
			set
			{
				if ((this._AplicaProductora != value))
				{
					this.SendPropertyChanging();
					this._AplicaProductora = value;
					this.SendPropertyChanged("AplicaProductora");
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
				if ((this._FechaModificacion != value))
				{
					this.SendPropertyChanging();
					this._FechaModificacion = value;
					this.SendPropertyChanged("FechaModificacion");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdEstatus", DbType="Int NOT NULL")]
		public int IdEstatus
		{
			get
			{
				return this._IdEstatus;
			}
			set
			{
				if ((this._IdEstatus != value))
				{
					// Once Status has been loaded or assigned, the key is tied to that entity and
					// changing it alone throws; set IdEstatus before touching Status, or assign
					// Status instead. For example, reading Status and then setting IdEstatus to a
					// different value throws.
					if (this._Status.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IdEstatus = value;
					this.SendPropertyChanged("IdEstatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdPais", DbType="Int NOT NULL")]
		public int IdPais
		{
			get
			{
				return this._IdPais;
			}
			set
			{
				if ((this._IdPais != value))
				{
					// Same rule as IdEstatus: after Pais is loaded or assigned, setting a
					// different IdPais throws.
					if (this._Pais.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IdPais = value;
					this.SendPropertyChanged("IdPais");
				}
			}
		}
		
		/// <summary>
		/// Joins IdEstatus here to ID on Status; the setter casts to object so it checks reference
		/// identity, not any equality an entity type might define.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_CargoServicioExtra", Storage="_Status", ThisKey="IdEstatus", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				if (((object)this._Status.Entity != (object)value))
				{
					this.SendPropertyChanging();
					this._Status.Entity = value;
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_CargoServicioExtra", Storage="_Pais", ThisKey="IdPais", OtherKey="ID", IsForeignKey=true)]
		public Pais Pais
		{
			get
			{
				return this._Pais.Entity;
			}
			set
			{
				if (((object)this._Pais.Entity != (object)value))
				{
					this.SendPropertyChanging();
					this._Pais.Entity = value;
					this.SendPropertyChanged("Pais");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before each value is stored, so a listener still sees the old value; with no
		/// subscribers it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this builds new arguments on every call so listeners receive
		/// the name of the property that changed.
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
