/*
 * Maps one row of the dbo.Consumidor table to an object that LINQ to SQL can query, track and
 * save. It keeps three foreign keys in step with their loaded associations, and owns a collection
 * of EnvioTicket rows. Every property setter raises PropertyChanging before it writes and
 * PropertyChanged after, so the DataContext can snapshot original values before the first edit.
 * Scalar foreign-key setters refuse changes once the matching association has been loaded or
 * assigned. The association setters and the EnvioTickets callbacks keep both ends of each
 * relationship consistent in memory.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Table mapping for dbo.Consumidor. The two notification interfaces let a DataContext learn
	/// about edits as they happen instead of comparing every field at SubmitChanges.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Consumidor")]
	public class Consumidor : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance serves every PropertyChanging event, so the event never names the
		/// property about to change. Listeners only learn that some change is coming.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key filled in by the database on insert. It stays 0 on a new object until
		/// SubmitChanges reads the identity value back.
		/// </summary>
		private int _ID;
		
		/// <summary>
		/// Scalar foreign key behind the Status association. The Status setter writes this field
		/// directly, which skips the guard in the StatusID setter.
		/// </summary>
		private int _StatusID;
		
		/// <summary>
		/// Nullable foreign key for Pais. A null value means no country row is linked.
		/// </summary>
		private System.Nullable<int> _PaisID;
		
		private bool _Acreditado;
		
		private string _Apellido;
		
		/// <summary>
		/// Nullable foreign key behind the DireccionConsumidor association. The DireccionConsumidor
		/// setter writes it directly.
		/// </summary>
		private System.Nullable<int> _DireccionConsumidorID;
		
		/// <summary>
		/// Plain nullable column with no association mapped in this class, so its setter has no
		/// foreign-key guard.
		/// </summary>
		private System.Nullable<int> _DireccionID;
		
		private string _Email;
		
		/// <summary>
		/// Stored as Decimal(18,2), so a value with more than two decimal places can lose precision
		/// when saved.
		/// </summary>
		private System.Nullable<decimal> _FacebookID;
		
		private System.Nullable<bool> _FacebookPublish;
		
		private string _FacebookToken;
		
		private System.Nullable<System.DateTime> _FechaNacimiento;
		
		private System.DateTime _FechaRegistro;
		
		private bool _Guest;
		
		private string _Identificador;
		
		private System.Nullable<System.DateTime> _LastModified;
		
		private string _Nombre;
		
		private string _Password;
		
		private string _RazonBloqueo;
		
		private bool _RecibeBoletin;
		
		private string _Sexo;
		
		private string _TelefonoCasa;
		
		private string _TelefonoCelular;
		
		private string _TelefonoOficina;
		
		private System.Nullable<bool> _TwitterPublish;
		
		private System.Nullable<decimal> _TwitterUserID;
		
		private System.Nullable<System.DateTime> _UltimoInicioSesion;
		
		private string _Dni;
		
		/// <summary>
		/// Child rows whose ConsumidorID points at this ID. The set is created in the constructor
		/// with the attach and detach callbacks below.
		/// </summary>
		private EntitySet<EnvioTicket> _EnvioTickets;
		
		/// <summary>
		/// Lazily loaded references to parent rows. Each one records whether it has been loaded or
		/// assigned, and the foreign-key setters read that flag.
		/// </summary>
		private EntityRef<Status> _Status;
		
		private EntityRef<Pais> _Pais;
		
		private EntityRef<DireccionConsumidor> _DireccionConsumidor;
		
		public Consumidor()
		{
			// The callbacks run whenever an EnvioTicket is added to or removed from the set. They
			// set the ticket's Consumidor back-reference so both sides agree without extra calls.
			this._EnvioTickets = new EntitySet<EnvioTicket>(new Action<EnvioTicket>(this.attach_EnvioTickets), new Action<EnvioTicket>(this.detach_EnvioTickets));
			// A default EntityRef has no loaded or assigned value. Until Status is read or set,
			// StatusID can therefore be changed directly.
			this._Status = default(EntityRef<Status>);
			this._Pais = default(EntityRef<Pais>);
			this._DireccionConsumidor = default(EntityRef<DireccionConsumidor>);
		}
		
		/// <summary>
		/// IsDbGenerated plus AutoSync.OnInsert means the database supplies the key and LINQ to SQL
		/// copies it back into _ID after the insert.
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
				// Assigning the current value is a no-op and raises no events, so the entity is
				// not marked as modified.
				if ((this._ID != value))
				{
					// The changing notification must come before the write so the change tracker
					// can capture the old value.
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
					// Once Status has been loaded or assigned, the object reference is what is
					// kept in sync. A direct write to the key would contradict it, so LINQ to SQL
					// throws instead. Change the parent through the Status property at that point.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int")]
		public System.Nullable<int> PaisID
		{
			get
			{
				return this._PaisID;
			}
			set
			{
				if ((this._PaisID != value))
				{
					// Same guard as StatusID. After Pais is loaded or set, change the country
					// through Pais, not PaisID.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Acreditado", DbType="Bit NOT NULL")]
		public bool Acreditado
		{
			get
			{
				return this._Acreditado;
			}
			set
			{
				if ((this._Acreditado != value))
				{
					this.SendPropertyChanging();
					this._Acreditado = value;
					this.SendPropertyChanged("Acreditado");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Apellido", DbType="VarChar(MAX)")]
		public string Apellido
		{
			get
			{
				return this._Apellido;
			}
			set
			{
				if ((this._Apellido != value))
				{
					this.SendPropertyChanging();
					this._Apellido = value;
					this.SendPropertyChanged("Apellido");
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
					// Same guard as StatusID, tied to the DireccionConsumidor reference.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DireccionID", DbType="Int")]
		public System.Nullable<int> DireccionID
		{
			get
			{
				return this._DireccionID;
			}
			set
			{
				// No association guard here, because _DireccionID has no EntityRef in this class.
				if ((this._DireccionID != value))
				{
					this.SendPropertyChanging();
					this._DireccionID = value;
					this.SendPropertyChanged("DireccionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacebookID", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> FacebookID
		{
			get
			{
				return this._FacebookID;
			}
			set
			{
				if ((this._FacebookID != value))
				{
					this.SendPropertyChanging();
					this._FacebookID = value;
					this.SendPropertyChanged("FacebookID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacebookPublish", DbType="Bit")]
		public System.Nullable<bool> FacebookPublish
		{
			get
			{
				return this._FacebookPublish;
			}
			set
			{
				if ((this._FacebookPublish != value))
				{
					this.SendPropertyChanging();
					this._FacebookPublish = value;
					this.SendPropertyChanged("FacebookPublish");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacebookToken", DbType="VarChar(MAX)")]
		public string FacebookToken
		{
			get
			{
				return this._FacebookToken;
			}
			set
			{
				if ((this._FacebookToken != value))
				{
					this.SendPropertyChanging();
					this._FacebookToken = value;
					this.SendPropertyChanged("FacebookToken");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaNacimiento", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaNacimiento
		{
			get
			{
				return this._FechaNacimiento;
			}
			set
			{
				if ((this._FechaNacimiento != value))
				{
					this.SendPropertyChanging();
					this._FechaNacimiento = value;
					this.SendPropertyChanged("FechaNacimiento");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable DateTime, so a new object starts at DateTime.MinValue until a value is
		/// assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaRegistro", DbType="DateTime NOT NULL")]
		public System.DateTime FechaRegistro
		{
			get
			{
				return this._FechaRegistro;
			}
			set
			{
				if ((this._FechaRegistro != value))
				{
					this.SendPropertyChanging();
					this._FechaRegistro = value;
					this.SendPropertyChanged("FechaRegistro");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Guest", DbType="Bit NOT NULL")]
		public bool Guest
		{
			get
			{
				return this._Guest;
			}
			set
			{
				if ((this._Guest != value))
				{
					this.SendPropertyChanging();
					this._Guest = value;
					this.SendPropertyChanged("Guest");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RazonBloqueo", DbType="VarChar(MAX)")]
		public string RazonBloqueo
		{
			get
			{
				return this._RazonBloqueo;
			}
			set
			{
				if ((this._RazonBloqueo != value))
				{
					this.SendPropertyChanging();
					this._RazonBloqueo = value;
					this.SendPropertyChanged("RazonBloqueo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecibeBoletin", DbType="Bit NOT NULL")]
		public bool RecibeBoletin
		{
			get
			{
				return this._RecibeBoletin;
			}
			set
			{
				if ((this._RecibeBoletin != value))
				{
					this.SendPropertyChanging();
					this._RecibeBoletin = value;
					this.SendPropertyChanged("RecibeBoletin");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sexo", DbType="VarChar(MAX)")]
		public string Sexo
		{
			get
			{
				return this._Sexo;
			}
			set
			{
				if ((this._Sexo != value))
				{
					this.SendPropertyChanging();
					this._Sexo = value;
					this.SendPropertyChanged("Sexo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TelefonoCasa", DbType="VarChar(MAX)")]
		public string TelefonoCasa
		{
			get
			{
				return this._TelefonoCasa;
			}
			set
			{
				if ((this._TelefonoCasa != value))
				{
					this.SendPropertyChanging();
					this._TelefonoCasa = value;
					this.SendPropertyChanged("TelefonoCasa");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TelefonoCelular", DbType="VarChar(MAX)")]
		public string TelefonoCelular
		{
			get
			{
				return this._TelefonoCelular;
			}
			set
			{
				if ((this._TelefonoCelular != value))
				{
					this.SendPropertyChanging();
					this._TelefonoCelular = value;
					this.SendPropertyChanged("TelefonoCelular");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TelefonoOficina", DbType="VarChar(MAX)")]
		public string TelefonoOficina
		{
			get
			{
				return this._TelefonoOficina;
			}
			set
			{
				if ((this._TelefonoOficina != value))
				{
					this.SendPropertyChanging();
					this._TelefonoOficina = value;
					this.SendPropertyChanged("TelefonoOficina");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TwitterPublish", DbType="Bit")]
		public System.Nullable<bool> TwitterPublish
		{
			get
			{
				return this._TwitterPublish;
			}
			set
			{
				if ((this._TwitterPublish != value))
				{
					this.SendPropertyChanging();
					this._TwitterPublish = value;
					this.SendPropertyChanged("TwitterPublish");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TwitterUserID", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> TwitterUserID
		{
			get
			{
				return this._TwitterUserID;
			}
			set
			{
				if ((this._TwitterUserID != value))
				{
					this.SendPropertyChanging();
					this._TwitterUserID = value;
					this.SendPropertyChanged("TwitterUserID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UltimoInicioSesion", DbType="DateTime")]
		public System.Nullable<System.DateTime> UltimoInicioSesion
		{
			get
			{
				return this._UltimoInicioSesion;
			}
			set
			{
				if ((this._UltimoInicioSesion != value))
				{
					this.SendPropertyChanging();
					this._UltimoInicioSesion = value;
					this.SendPropertyChanged("UltimoInicioSesion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Dni", DbType="VarChar(MAX)")]
		public string Dni
		{
			get
			{
				return this._Dni;
			}
			set
			{
				if ((this._Dni != value))
				{
					this.SendPropertyChanging();
					this._Dni = value;
					this.SendPropertyChanged("Dni");
				}
			}
		}
		
		/// <summary>
		/// One-to-many link from ID to EnvioTicket.ConsumidorID. The collection holds only tickets
		/// that have been loaded or added in memory.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Consumidor_EnvioTicket", Storage="_EnvioTickets", ThisKey="ID", OtherKey="ConsumidorID")]
		public EntitySet<EnvioTicket> EnvioTickets
		{
			get
			{
				return this._EnvioTickets;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than swapping the
				// instance. Items therefore pass through the attach and detach callbacks wired in
				// the constructor.
				this._EnvioTickets.Assign(value);
			}
		}
		
		/// <summary>
		/// Many-to-one link whose key is StatusID. The setter keeps the parent's Consumidors
		/// collection and the scalar key consistent with the reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Consumidor", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// The second condition lets a first assignment run even when it matches the
				// current value, for example null. After that, HasLoadedOrAssignedValue is true
				// and StatusID becomes locked.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removing this object from the old
						// parent's collection. If that removal sets Status back to null, this
						// setter then sees no change and returns without recursing.
						this._Status.Entity = null;
						previousValue.Consumidors.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						// Adds this object to the new parent's collection, then copies the
						// parent's ID into the scalar key. Example: assigning a Status with ID 3
						// leaves StatusID equal to 3.
						value.Consumidors.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						// StatusID is a non-nullable int, so clearing Status sets the key to 0
						// rather than null.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		/// <summary>
		/// Same pattern as Status, except the key is nullable, so clearing Pais sets PaisID to null
		/// instead of 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_Consumidor", Storage="_Pais", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
		public Pais Pais
		{
			get
			{
				return this._Pais.Entity;
			}
			set
			{
				Pais previousValue = this._Pais.Entity;
				if (((previousValue != value) 
							|| (this._Pais.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Pais.Entity = null;
						previousValue.Consumidors.Remove(this);
					}
					this._Pais.Entity = value;
					if ((value != null))
					{
						value.Consumidors.Add(this);
						this._PaisID = value.ID;
					}
					else
					{
						this._PaisID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Pais");
				}
			}
		}
		
		/// <summary>
		/// One-directional association: unlike Status and Pais, the setter touches no collection on
		/// DireccionConsumidor. It only updates the reference and the scalar key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DireccionConsumidor_Consumidor", Storage="_DireccionConsumidor", ThisKey="DireccionConsumidorID", OtherKey="ID", IsForeignKey=true)]
		public DireccionConsumidor DireccionConsumidor
		{
			get
			{
				return this._DireccionConsumidor.Entity;
			}
			set
			{
				DireccionConsumidor previousValue = this._DireccionConsumidor.Entity;
				if (((previousValue != value) 
							|| (this._DireccionConsumidor.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The new reference is stored before the key is derived from it. Assigning
					// null sets DireccionConsumidorID back to null.
					this._DireccionConsumidor.Entity = value;
					if ((value != null))
					{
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised by every setter before its write, always with the shared empty-name arguments.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates fresh arguments on every call, so listeners receive the exact property name,
		/// including association names such as "Status".
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a ticket joins EnvioTickets. PropertyChanging marks this parent as touched,
		/// then the ticket's Consumidor is pointed here so its foreign key follows.
		/// </summary>
		private void attach_EnvioTickets(EnvioTicket entity)
		{
			this.SendPropertyChanging();
			entity.Consumidor = this;
		}
		
		/// <summary>
		/// Runs when a ticket leaves EnvioTickets. It clears the ticket's Consumidor so the ticket
		/// no longer refers to this object.
		/// </summary>
		private void detach_EnvioTickets(EnvioTicket entity)
		{
			this.SendPropertyChanging();
			entity.Consumidor = null;
		}
	}
}
