/*
 * Maps rows of dbo.ConfiguracionComercioPais, which link a ConfiguracionComercio to a Pais, each
 * with its own Status. Each of the three integer keys has a navigation reference, and every
 * reference setter follows the same steps: raise PropertyChanging, leave the old parent's
 * collection, store the new parent, join its collection, copy its ID into the key field, raise
 * PropertyChanged. StatusID and PaisID refuse a raw change once their reference is loaded or
 * assigned. Assigning ConfiguracionComercio here and adding this row to that object's
 * ConfiguracionComercioPais set reach the same state, because each side calls the other.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ConfiguracionComercioPais")]
	public class ConfiguracionComercioPai : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _StatusID;
		
		private int _PaisID;
		
		private int _ConfiguracionComercioID;
		
		/// <summary>
		/// The three references are independent; each starts with no loaded or assigned value, so
		/// its key can be set directly until the reference is touched.
		/// </summary>
		private EntityRef<Status> _Status;
		
		private EntityRef<Pais> _Pais;
		
		private EntityRef<ConfiguracionComercio> _ConfiguracionComercio;
		
		public ConfiguracionComercioPai()
		{
			this._Status = default(EntityRef<Status>);
			this._Pais = default(EntityRef<Pais>);
			this._ConfiguracionComercio = default(EntityRef<ConfiguracionComercio>);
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
					// A loaded or assigned Status makes a raw StatusID change throw
					// ForeignKeyReferenceAlreadyHasValueException; assign Status instead.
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
					// The same guard for Pais: once it is loaded or assigned, change the link by
					// assigning Pais, which rewrites PaisID.
					if (this._Pais.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PaisID = value;
					this.SendPropertyChanged("PaisID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConfiguracionComercioID", DbType="Int NOT NULL")]
		public int ConfiguracionComercioID
		{
			get
			{
				return this._ConfiguracionComercioID;
			}
			set
			{
				if ((this._ConfiguracionComercioID != value))
				{
					this.SendPropertyChanging();
					this._ConfiguracionComercioID = value;
					this.SendPropertyChanged("ConfiguracionComercioID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ConfiguracionComercioPai", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Proceeds for a different Status object, or for the first assignment even if same
				// or null, so null becomes an assigned value.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						// Cleared before Remove, so any callback from the old Status into this
						// setter sees no previous value and returns.
						previousValue.ConfiguracionComercioPais.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.ConfiguracionComercioPais.Add(this);
						// A Status whose ID is 4 sets StatusID to 4; null sets it to 0. The field
						// is written directly because the guarded setter would now throw.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_ConfiguracionComercioPai", Storage="_Pais", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
		public Pais Pais
		{
			get
			{
				return this._Pais.Entity;
			}
			set
			{
				Pais previousValue = this._Pais.Entity;
				// Same rule as Status: a repeated assignment of the same Pais does nothing once
				// the reference is loaded or assigned.
				if (((previousValue != value) 
							|| (this._Pais.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Pais.Entity = null;
						// The reference is emptied before leaving the old Pais's collection, so a
						// callback into this setter cannot remove twice.
						previousValue.ConfiguracionComercioPais.Remove(this);
					}
					this._Pais.Entity = value;
					if ((value != null))
					{
						value.ConfiguracionComercioPais.Add(this);
						// A Pais whose ID is 3 sets PaisID to 3; null sets it to 0.
						this._PaisID = value.ID;
					}
					else
					{
						this._PaisID = default(int);
					}
					this.SendPropertyChanged("Pais");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ConfiguracionComercio_ConfiguracionComercioPai", Storage="_ConfiguracionComercio", ThisKey="ConfiguracionComercioID", OtherKey="ID", IsForeignKey=true)]
		public ConfiguracionComercio ConfiguracionComercio
		{
			get
			{
				return this._ConfiguracionComercio.Entity;
			}
			set
			{
				ConfiguracionComercio previousValue = this._ConfiguracionComercio.Entity;
				// attach_ConfiguracionComercioPais and detach_ConfiguracionComercioPais in
				// ConfiguracionComercio both assign into this setter, so it must end quietly when
				// called again with the value it already holds.
				if (((previousValue != value) 
							|| (this._ConfiguracionComercio.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Remove runs detach_ConfiguracionComercioPais, which assigns null back
						// here; with the entity already null and the reference already assigned,
						// that nested call finds nothing changed and returns.
						this._ConfiguracionComercio.Entity = null;
						previousValue.ConfiguracionComercioPais.Remove(this);
					}
					this._ConfiguracionComercio.Entity = value;
					if ((value != null))
					{
						// Add runs attach_ConfiguracionComercioPais, which assigns this same
						// object back here; because _ConfiguracionComercio already holds it, the
						// nested call is a no-op.
						value.ConfiguracionComercioPais.Add(this);
						// Copies the parent's current ID, which is 0 for a parent not yet
						// inserted; a null parent also leaves 0.
						this._ConfiguracionComercioID = value.ID;
					}
					else
					{
						this._ConfiguracionComercioID = default(int);
					}
					this.SendPropertyChanged("ConfiguracionComercio");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a derived class can change how the notifications are raised; every scalar
		/// and reference setter in this class goes through these two methods.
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
