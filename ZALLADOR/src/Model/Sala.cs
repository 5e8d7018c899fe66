/*
 * Maps one row of dbo.Sala as a LINQ to SQL entity and keeps the DataContext's change tracker
 * informed: every setter that changes a value raises PropertyChanging before the write and
 * PropertyChanged with the property's name after it. Two foreign keys, StatusID and RecintoID,
 * each pair with an EntityRef association. Once a reference is loaded or assigned, its key can
 * only change through the Status or Recinto setter, which also moves this Sala from the old
 * parent's Salas collection to the new one.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Sala")]
	public class Sala : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared, empty-named args object serves every PropertyChanging call, so no allocation
		/// happens per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _StatusID;
		
		private int _RecintoID;
		
		private int _Capacidad;
		
		private int _ID;
		
		private System.Data.Linq.Binary _Mapa;
		
		private string _Nombre;
		
		private string _TipoNumeracion;
		
		private System.Nullable<System.DateTime> _LastModified;
		
		/// <summary>
		/// Deferred references: until loaded or assigned they hold no entity, and reading Status or
		/// Recinto lets the DataContext fetch the row by StatusID or RecintoID.
		/// </summary>
		private EntityRef<Status> _Status;
		
		private EntityRef<Recinto> _Recinto;
		
		public Sala()
		{
			// default(EntityRef<T>) is an empty, unloaded reference, which is what lets StatusID
			// and RecintoID be set freely on a new Sala.
			this._Status = default(EntityRef<Status>);
			this._Recinto = default(EntityRef<Recinto>);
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
					// Once Status is loaded or assigned, changing the raw key would leave the
					// reference pointing at another row, so it throws; assign Status instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecintoID", DbType="Int NOT NULL")]
		public int RecintoID
		{
			get
			{
				return this._RecintoID;
			}
			set
			{
				if ((this._RecintoID != value))
				{
					if (this._Recinto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RecintoID = value;
					this.SendPropertyChanged("RecintoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Capacidad", DbType="Int NOT NULL")]
		public int Capacidad
		{
			get
			{
				return this._Capacidad;
			}
			set
			{
				if ((this._Capacidad != value))
				{
					this.SendPropertyChanging();
					this._Capacidad = value;
					this.SendPropertyChanged("Capacidad");
				}
			}
		}
		
		/// <summary>
		/// IDENTITY column: the database picks the value and AutoSync.OnInsert copies it back after
		/// SubmitChanges inserts the row.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mapa", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary Mapa
		{
			get
			{
				return this._Mapa;
			}
			set
			{
				// Binary's != compares byte contents, so assigning an equal map image raises no
				// events.
				if ((this._Mapa != value))
				{
					this.SendPropertyChanging();
					this._Mapa = value;
					this.SendPropertyChanged("Mapa");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoNumeracion", DbType="VarChar(MAX)")]
		public string TipoNumeracion
		{
			get
			{
				return this._TipoNumeracion;
			}
			set
			{
				if ((this._TipoNumeracion != value))
				{
					this.SendPropertyChanging();
					this._TipoNumeracion = value;
					this.SendPropertyChanged("TipoNumeracion");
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
				if ((this._LastModified != value))
				{
					this.SendPropertyChanging();
					this._LastModified = value;
					this.SendPropertyChanged("LastModified");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Sala", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// The second test also runs the body when the reference was never loaded, so
				// assigning null or the same entity still marks it assigned and syncs StatusID.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove means a call back into this setter
						// with null during Remove finds previousValue null and
						// HasLoadedOrAssignedValue true, so it exits.
						this._Status.Entity = null;
						previousValue.Salas.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Salas.Add(this);
						// Writes the field, not StatusID, so the foreign-key guard is skipped and
						// no StatusID event is raised; assigning a Status whose ID is 4 leaves
						// StatusID at 4.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Recinto_Sala", Storage="_Recinto", ThisKey="RecintoID", OtherKey="ID", IsForeignKey=true)]
		public Recinto Recinto
		{
			get
			{
				return this._Recinto.Entity;
			}
			set
			{
				// Same steps as the Status setter, with Recinto.Salas as the parent collection and
				// RecintoID as the key.
				Recinto previousValue = this._Recinto.Entity;
				if (((previousValue != value) 
							|| (this._Recinto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Recinto.Entity = null;
						previousValue.Salas.Remove(this);
					}
					this._Recinto.Entity = value;
					if ((value != null))
					{
						value.Salas.Add(this);
						this._RecintoID = value.ID;
					}
					else
					{
						this._RecintoID = default(int);
					}
					this.SendPropertyChanged("Recinto");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// The sender is this Sala; the empty name says only that some property is about to
				// change.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Passes the property's name so listeners can tell which value changed.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
