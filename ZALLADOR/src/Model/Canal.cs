/*
 * Maps dbo.Canal rows to objects that point to one Status through StatusID and own two child
 * collections, DetalleRegistros and DetalleRegistroSuscripcions, both joined on their CanalID. The
 * constructor wires each EntitySet to attach and detach callbacks, so adding or removing a child
 * rewrites that child's Canal reference. The Status setter keeps the Status side's Canals
 * collection and the StatusID column in step. Once the Status is loaded, change the relation
 * through the Status property, because writing StatusID after that throws.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Canal")]
	public class Canal : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _StatusID;
		
		private string _Ente;
		
		private string _EnteEspañol;
		
		private System.Data.Linq.Binary _Password;
		
		private string _Usuario;
		
		private EntitySet<DetalleRegistro> _DetalleRegistros;
		
		private EntitySet<DetalleRegistroSuscripcion> _DetalleRegistroSuscripcions;
		
		private EntityRef<Status> _Status;
		
		public Canal()
		{
			// The two Action delegates run whenever an item enters or leaves the set, which keeps
			// each child's back reference in line with the collection it is in.
			this._DetalleRegistros = new EntitySet<DetalleRegistro>(new Action<DetalleRegistro>(this.attach_DetalleRegistros), new Action<DetalleRegistro>(this.detach_DetalleRegistros));
			this._DetalleRegistroSuscripcions = new EntitySet<DetalleRegistroSuscripcion>(new Action<DetalleRegistroSuscripcion>(this.attach_DetalleRegistroSuscripcions), new Action<DetalleRegistroSuscripcion>(this.detach_DetalleRegistroSuscripcions));
			// Starts as an empty EntityRef: no Status is loaded or assigned yet, so StatusID may
			// still be written directly.
			this._Status = default(EntityRef<Status>);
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
					// Once the Status object has been loaded or set, that reference owns StatusID.
					// Changing the raw key would leave the two disagreeing, so the setter throws
					// instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ente", DbType="VarChar(MAX)")]
		public string Ente
		{
			get
			{
				return this._Ente;
			}
			set
			{
				if ((this._Ente != value))
				{
					this.SendPropertyChanging();
					this._Ente = value;
					this.SendPropertyChanged("Ente");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnteEspañol", DbType="VarChar(MAX)")]
		public string EnteEspañol
		{
			get
			{
				return this._EnteEspañol;
			}
			set
			{
				if ((this._EnteEspañol != value))
				{
					this.SendPropertyChanging();
					this._EnteEspañol = value;
					this.SendPropertyChanged("EnteEspañol");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Password", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary Password
		{
			get
			{
				return this._Password;
			}
			set
			{
				if ((this._Password != value))
				{
					this.SendPropertyChanging();
					this._Password = value;
					this.SendPropertyChanged("Password");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Usuario", DbType="VarChar(MAX)")]
		public string Usuario
		{
			get
			{
				return this._Usuario;
			}
			set
			{
				if ((this._Usuario != value))
				{
					this.SendPropertyChanging();
					this._Usuario = value;
					this.SendPropertyChanged("Usuario");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Canal_DetalleRegistro", Storage="_DetalleRegistros", ThisKey="ID", OtherKey="CanalID")]
		public EntitySet<DetalleRegistro> DetalleRegistros
		{
			get
			{
				return this._DetalleRegistros;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than swapping the
				// EntitySet instance, so the attach and detach callbacks still run for each item
				// added or dropped.
				this._DetalleRegistros.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Canal_DetalleRegistroSuscripcion", Storage="_DetalleRegistroSuscripcions", ThisKey="ID", OtherKey="CanalID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Canal", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// The block runs when the value differs, or on the first assignment to a reference
				// that was never loaded. So even a first assignment of null zeroes StatusID.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old Status drops this Canal. If that
						// removal calls back into this setter with null, the guard sees no change
						// and stops.
						this._Status.Entity = null;
						previousValue.Canals.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						// If Add calls back into this setter with the same value, previousValue
						// now equals it and the guard ends the recursion. Example: moving from a
						// Status with ID 1 to one with ID 2 removes this Canal from the first
						// Canals set, adds it to the second, and leaves _StatusID at 2.
						value.Canals.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						// The field is written directly, bypassing the StatusID setter and its
						// exception. With no Status the key becomes 0.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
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
		
		private void attach_DetalleRegistros(DetalleRegistro entity)
		{
			this.SendPropertyChanging();
			// Points the child's Canal reference at this object, so the child and the collection
			// it just joined agree.
			entity.Canal = this;
		}
		
		private void detach_DetalleRegistros(DetalleRegistro entity)
		{
			this.SendPropertyChanging();
			// Removal from the set leaves the child with no Canal, rather than still pointing at
			// this object.
			entity.Canal = null;
		}
		
		private void attach_DetalleRegistroSuscripcions(DetalleRegistroSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Canal = this;
		}
		
		private void detach_DetalleRegistroSuscripcions(DetalleRegistroSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Canal = null;
		}
	}
}
