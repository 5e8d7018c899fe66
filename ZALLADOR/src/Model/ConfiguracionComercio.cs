/*
 * Maps rows of dbo.ConfiguracionComercio: an identity key, StatusID with its Status reference,
 * three nullable text columns and a NOT NULL PorDefecto flag. It sits between two associations: it
 * is a child of Status through StatusID, and a parent of ConfiguracionComercioPai rows whose
 * ConfiguracionComercioID holds its ID. The Status setter moves this object between
 * Status.ConfiguracionComercios collections and writes StatusID, while the child set's attach and
 * detach callbacks set or clear each child's ConfiguracionComercio reference. All setters raise
 * PropertyChanging before the write and PropertyChanged after.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ConfiguracionComercio")]
	public class ConfiguracionComercio : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _StatusID;
		
		private string _Descripcion;
		
		private int _ID;
		
		private string _Login;
		
		private string _Password;
		
		private bool _PorDefecto;
		
		/// <summary>
		/// Holds the child rows; built in the constructor with callbacks so that set membership and
		/// each child's back-reference stay in step.
		/// </summary>
		private EntitySet<ConfiguracionComercioPai> _ConfiguracionComercioPais;
		
		private EntityRef<Status> _Status;
		
		public ConfiguracionComercio()
		{
			// Add runs attach_ConfiguracionComercioPais and Remove runs
			// detach_ConfiguracionComercioPais; the Status reference starts empty, so StatusID may
			// be set directly until Status is touched.
			this._ConfiguracionComercioPais = new EntitySet<ConfiguracionComercioPai>(new Action<ConfiguracionComercioPai>(this.attach_ConfiguracionComercioPais), new Action<ConfiguracionComercioPai>(this.detach_ConfiguracionComercioPais));
			this._Status = default(EntityRef<Status>);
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
					// With Status present, a raw key change throws
					// ForeignKeyReferenceAlreadyHasValueException; assign Status instead, which
					// rewrites StatusID.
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
		
		/// <summary>
		/// Identity column: the database assigns it on insert and AutoSync copies it back; 0 until
		/// then, which is also what children attached before insert copy into their
		/// ConfiguracionComercioID.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Login", DbType="VarChar(MAX)")]
		public string Login
		{
			get
			{
				return this._Login;
			}
			set
			{
				if ((this._Login != value))
				{
					this.SendPropertyChanging();
					this._Login = value;
					this.SendPropertyChanged("Login");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Password", DbType="VarChar(MAX)")]
		public string Password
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
		
		/// <summary>
		/// Bit NOT NULL maps to bool; a new object starts as false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PorDefecto", DbType="Bit NOT NULL")]
		public bool PorDefecto
		{
			get
			{
				return this._PorDefecto;
			}
			set
			{
				if ((this._PorDefecto != value))
				{
					this.SendPropertyChanging();
					this._PorDefecto = value;
					this.SendPropertyChanged("PorDefecto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ConfiguracionComercio_ConfiguracionComercioPai", Storage="_ConfiguracionComercioPais", ThisKey="ID", OtherKey="ConfiguracionComercioID")]
		public EntitySet<ConfiguracionComercioPai> ConfiguracionComercioPais
		{
			get
			{
				return this._ConfiguracionComercioPais;
			}
			set
			{
				// Assign replaces the contents but keeps this same EntitySet instance and its
				// callbacks.
				this._ConfiguracionComercioPais.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ConfiguracionComercio", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Compares references; also proceeds on the first assignment, so an explicit null
				// marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove so that a callback from the old Status back into
						// this setter finds no previous value and stops.
						this._Status.Entity = null;
						previousValue.ConfiguracionComercios.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.ConfiguracionComercios.Add(this);
						// Copies the key straight into the field, bypassing the StatusID setter,
						// whose guard would throw now that Status is assigned; null leaves 0.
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
	
		/// <summary>
		/// Runs on Add: raises PropertyChanging here, then sets the child's reference; the child's
		/// setter in ConfiguracionComercioPai leaves any earlier parent's set and copies this
		/// object's current ID into its ConfiguracionComercioID.
		/// </summary>
		private void attach_ConfiguracionComercioPais(ConfiguracionComercioPai entity)
		{
			this.SendPropertyChanging();
			entity.ConfiguracionComercio = this;
		}
		
		/// <summary>
		/// Runs on Remove: the child's setter, given null, sets its ConfiguracionComercioID to 0.
		/// </summary>
		private void detach_ConfiguracionComercioPais(ConfiguracionComercioPai entity)
		{
			this.SendPropertyChanging();
			entity.ConfiguracionComercio = null;
		}
	}
}
