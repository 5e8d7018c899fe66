/*
 * Maps rows of dbo.Empresa: a company with a name, identifier, phone, logo blob, Principal flag,
 * optional integration ID, a required Status and an optional Direccion. StatusID and DireccionID
 * each pair with an entity reference whose setter copies the parent's ID into the key. Once a
 * reference is loaded or assigned, writing its raw ID throws. The Status setter also moves this
 * company between Status objects' Empresas collections, while the Direccion setter changes only
 * this side. Setters raise change events only when the value actually differs.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Empresa")]
	public class Empresa : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _StatusID;
		
		/// <summary>
		/// Nullable because the Direccion link is optional; null means no address row is
		/// referenced.
		/// </summary>
		private System.Nullable<int> _DireccionID;
		
		private int _ID;
		
		private string _Nombre;
		
		private string _Identificador;
		
		/// <summary>
		/// Nullable and not backed by an entity reference, so it can be set freely.
		/// </summary>
		private System.Nullable<int> _IntegracionID;
		
		private System.Data.Linq.Binary _Logo;
		
		private bool _Principal;
		
		private string _Telefono;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Direccion> _Direccion;
		
		public Empresa()
		{
			// Both references start unloaded, which allows the raw keys to be set until one is
			// loaded or assigned.
			this._Status = default(EntityRef<Status>);
			this._Direccion = default(EntityRef<Direccion>);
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
					// Locked once Status is loaded or assigned; change the status through the
					// Status property instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DireccionID", DbType="Int")]
		public System.Nullable<int> DireccionID
		{
			get
			{
				return this._DireccionID;
			}
			set
			{
				// The comparison is on Nullable<int>, so going from null to 4 counts as a change;
				// once Direccion is loaded or assigned, the write throws.
				if ((this._DireccionID != value))
				{
					if (this._Direccion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DireccionID = value;
					this.SendPropertyChanged("DireccionID");
				}
			}
		}
		
		/// <summary>
		/// Identity key filled by the database and synced back on insert; it is 0 before that.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Identificador", DbType="VarChar(MAX)")]
		public string Identificador
		{
			get
			{
				return this._Identificador;
			}
			set
			{
				if ((this._Identificador != value))
				{
					this.SendPropertyChanging();
					this._Identificador = value;
					this.SendPropertyChanged("Identificador");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IntegracionID", DbType="Int")]
		public System.Nullable<int> IntegracionID
		{
			get
			{
				return this._IntegracionID;
			}
			set
			{
				if ((this._IntegracionID != value))
				{
					this.SendPropertyChanging();
					this._IntegracionID = value;
					this.SendPropertyChanged("IntegracionID");
				}
			}
		}
		
		/// <summary>
		/// Unbounded binary column; null is stored as NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Logo", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary Logo
		{
			get
			{
				return this._Logo;
			}
			set
			{
				if ((this._Logo != value))
				{
					this.SendPropertyChanging();
					this._Logo = value;
					this.SendPropertyChanged("Logo");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Telefono", DbType="VarChar(MAX)")]
		public string Telefono
		{
			get
			{
				return this._Telefono;
			}
			set
			{
				if ((this._Telefono != value))
				{
					this.SendPropertyChanging();
					this._Telefono = value;
					this.SendPropertyChanged("Telefono");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Empresa", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// The HasLoadedOrAssignedValue test lets the first assignment run even when it
				// matches, so null can be recorded as an explicit assignment.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference first means that if removal from the old Empresas
						// calls back into this setter with null, nothing further happens.
						this._Status.Entity = null;
						previousValue.Empresas.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						// A Status with ID 2 leaves StatusID at 2; null sets it to 0, which still
						// fills the NOT NULL column.
						value.Empresas.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Direccion_Empresa", Storage="_Direccion", ThisKey="DireccionID", OtherKey="ID", IsForeignKey=true)]
		public Direccion Direccion
		{
			get
			{
				return this._Direccion.Entity;
			}
			set
			{
				Direccion previousValue = this._Direccion.Entity;
				if (((previousValue != value) 
							|| (this._Direccion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Only this side changes. For an address with ID 9, DireccionID becomes 9;
					// null makes it null rather than 0, because the key is nullable.
					this._Direccion.Entity = value;
					if ((value != null))
					{
						this._DireccionID = value.ID;
					}
					else
					{
						this._DireccionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Direccion");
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
		
		/// <summary>
		/// Builds one argument per change naming the property, and only when a listener is
		/// attached.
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
