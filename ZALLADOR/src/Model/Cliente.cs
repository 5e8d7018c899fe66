/*
 * Maps one dbo.Cliente row to an object with change notification, holding a name, an email, an
 * optional Identificador and links to a Status and an optional DireccionConsumidor. Every setter
 * that sees a new value raises PropertyChanging, writes the field, then raises PropertyChanged
 * with the property name. Each link is held twice, as an id column and as an entity reference. The
 * reference setters rewrite the id and add or remove this Cliente in the other side's Clientes
 * collection. The id setters refuse to change once the matching reference has been loaded or
 * assigned.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Cliente")]
	public class Cliente : INotifyPropertyChanging, INotifyPropertyChanged
	{

		/// <summary>
		/// Shared args with an empty property name are reused for every PropertyChanging raise, so
		/// the event does not say which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private string _Email;
		
		private int _StatusID;
		
		private string _Identificador;
		
		private System.Nullable<int> _DireccionConsumidorID;
		
		private EntityRef<DireccionConsumidor> _DireccionConsumidor;
		
		private EntityRef<Status> _Status;
		
		public Cliente()
		{
			this._DireccionConsumidor = default(EntityRef<DireccionConsumidor>);
			this._Status = default(EntityRef<Status>);
		}
		
		/// <summary>
		/// The identity value comes from the database, and AutoSync.OnInsert copies it back after
		/// insert. Until then, a new Cliente has ID 0.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Nombre
		{
			get
			{
				return this._Nombre;
			}
			set
			{
				// String != compares by value, so assigning an equal string held in a different
				// instance raises no events.
				if ((this._Nombre != value))
				{
					this.SendPropertyChanging();
					this._Nombre = value;
					this.SendPropertyChanged("Nombre");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Email
		{
			get
			{
				return this._Email;
			}
			set
			{
				if ((this._Email != value))
				{
					this.SendPropertyChanging();
					this._Email = value;
					this.SendPropertyChanged("Email");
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
					// Example: after Status is set to a Status whose ID is 3, StatusID reads 3,
					// and assigning StatusID = 4 throws
					// ForeignKeyReferenceAlreadyHasValueException. Before any Status is loaded or
					// assigned, the same assignment simply stores 4.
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
		
		/// <summary>
		/// The column is nullable and holds up to 20 characters. The setter itself checks neither
		/// of these.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Identificador", DbType="VarChar(20)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DireccionConsumidorID", DbType="Int")]
		public System.Nullable<int> DireccionConsumidorID
		{
			get
			{
				return this._DireccionConsumidorID;
			}
			set
			{
				if ((this._DireccionConsumidorID != value))
				{
					// The rule is the same as for StatusID: this id can only be written while the
					// DireccionConsumidor reference is still untouched.
					if (this._DireccionConsumidor.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DireccionConsumidorID = value;
					this.SendPropertyChanged("DireccionConsumidorID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DireccionConsumidor_Cliente", Storage="_DireccionConsumidor", ThisKey="DireccionConsumidorID", OtherKey="ID", IsForeignKey=true)]
		public DireccionConsumidor DireccionConsumidor
		{
			get
			{
				return this._DireccionConsumidor.Entity;
			}
			set
			{
				DireccionConsumidor previousValue = this._DireccionConsumidor.Entity;
				// The body runs on a different object, or on the first assignment even of null,
				// which marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._DireccionConsumidor.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old DireccionConsumidor removes this
						// Cliente from its Clientes. A callback that sets this property to null
						// then sees no change and does not re-enter.
						this._DireccionConsumidor.Entity = null;
						previousValue.Clientes.Remove(this);
					}
					this._DireccionConsumidor.Entity = value;
					if ((value != null))
					{
						value.Clientes.Add(this);
						// The id is written to the field directly, because the
						// DireccionConsumidorID setter would throw now that the reference is
						// assigned. Clearing the reference leaves the id null.
						this._DireccionConsumidorID = value.ID;
					}
					else
					{
						this._DireccionConsumidorID = default(Nullable<int>);
					}
					this.SendPropertyChanged("DireccionConsumidor");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Cliente", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.Clientes.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Clientes.Add(this);
						// The id is copied from the Status as it is now. Assigning Status 3 sets
						// StatusID to 3 without going through the StatusID setter.
						this._StatusID = value.ID;
					}
					else
					{
						// StatusID is not nullable, so removing the Status leaves it at 0 rather
						// than null.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// This is called before a field is written, so a listener can read the old value.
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
