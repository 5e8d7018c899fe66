/*
 * Maps dbo.Usuario rows: login data, a binary password, a required status, optional links to
 * Productora, Empresa and Persona, and five child collections keyed by UsuarioID. Each of the four
 * reference properties pairs with a key column. Their setters write the key from the assigned
 * object, and the key setters throw once the reference is loaded or assigned. Status and
 * Productora also update the Usuarios collection on the other side, while Empresa and Persona set
 * only the reference and key. Attach and detach callbacks keep the child collections linked by
 * setting or clearing each child's Usuario reference.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Usuario")]
	public class Usuario : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// This instance is static and shared by every Usuario; each PropertyChanging raise passes
		/// this same empty-named argument object.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _StatusID;
		
		/// <summary>
		/// Nullable because the ProductoraID column allows NULL; null means the user has no
		/// Productora.
		/// </summary>
		private System.Nullable<int> _ProductoraID;
		
		private bool _AdministradorReportesIntranet;
		
		private string _Cargo;
		
		private string _Correo;
		
		private System.Nullable<int> _EmpresaID;
		
		private string _Login;
		
		/// <summary>
		/// The password is held as raw VarBinary bytes, not text, and nothing in this class
		/// transforms it.
		/// </summary>
		private System.Data.Linq.Binary _Password;
		
		private System.Nullable<int> _PersonaID;
		
		private EntitySet<Notificacion> _Notificacions;
		
		private EntitySet<Apertura> _Aperturas;
		
		private EntitySet<Mudanza> _Mudanzas;
		
		private EntitySet<ReporteUsuario> _ReporteUsuarios;
		
		private EntitySet<HistorialDeCambio> _HistorialDeCambios;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Productora> _Productora;
		
		private EntityRef<Empresa> _Empresa;
		
		private EntityRef<Persona> _Persona;
		
		/// <summary>
		/// Creates all five child sets with their callbacks and leaves the four references unset.
		/// The first assignment to each reference is therefore always applied, even when it is
		/// null.
		/// </summary>
		public Usuario()
		{
			this._Notificacions = new EntitySet<Notificacion>(new Action<Notificacion>(this.attach_Notificacions), new Action<Notificacion>(this.detach_Notificacions));
			this._Aperturas = new EntitySet<Apertura>(new Action<Apertura>(this.attach_Aperturas), new Action<Apertura>(this.detach_Aperturas));
			this._Mudanzas = new EntitySet<Mudanza>(new Action<Mudanza>(this.attach_Mudanzas), new Action<Mudanza>(this.detach_Mudanzas));
			this._ReporteUsuarios = new EntitySet<ReporteUsuario>(new Action<ReporteUsuario>(this.attach_ReporteUsuarios), new Action<ReporteUsuario>(this.detach_ReporteUsuarios));
			this._HistorialDeCambios = new EntitySet<HistorialDeCambio>(new Action<HistorialDeCambio>(this.attach_HistorialDeCambios), new Action<HistorialDeCambio>(this.detach_HistorialDeCambios));
			this._Status = default(EntityRef<Status>);
			this._Productora = default(EntityRef<Productora>);
			this._Empresa = default(EntityRef<Empresa>);
			this._Persona = default(EntityRef<Persona>);
		}
		
		/// <summary>
		/// A database identity, copied back after insert by AutoSync. A new instance holds 0 until
		/// the insert fills it in.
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
					// Writes to StatusID are refused once Status has been loaded or assigned.
					// Change Status instead, so the key and the reference cannot disagree.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoraID", DbType="Int")]
		public System.Nullable<int> ProductoraID
		{
			get
			{
				return this._ProductoraID;
			}
			set
			{
				// Nullable comparison: going from null to 5 or from 5 to null counts as a change,
				// while null to null does not.
				if ((this._ProductoraID != value))
				{
					if (this._Productora.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProductoraID = value;
					this.SendPropertyChanged("ProductoraID");
				}
			}
		}
		
		/// <summary>
		/// Maps to a NOT NULL bit, so it has no null state; a new instance starts false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdministradorReportesIntranet", DbType="Bit NOT NULL")]
		public bool AdministradorReportesIntranet
		{
			get
			{
				return this._AdministradorReportesIntranet;
			}
			set
			{
				if ((this._AdministradorReportesIntranet != value))
				{
					this.SendPropertyChanging();
					this._AdministradorReportesIntranet = value;
					this.SendPropertyChanged("AdministradorReportesIntranet");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cargo", DbType="VarChar(MAX)")]
		public string Cargo
		{
			get
			{
				return this._Cargo;
			}
			set
			{
				if ((this._Cargo != value))
				{
					this.SendPropertyChanging();
					this._Cargo = value;
					this.SendPropertyChanged("Cargo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Correo", DbType="VarChar(MAX)")]
		public string Correo
		{
			get
			{
				return this._Correo;
			}
			set
			{
				if ((this._Correo != value))
				{
					this.SendPropertyChanging();
					this._Correo = value;
					this.SendPropertyChanged("Correo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmpresaID", DbType="Int")]
		public System.Nullable<int> EmpresaID
		{
			get
			{
				return this._EmpresaID;
			}
			set
			{
				// Null and non-null compare as different. Assigning null over an existing
				// EmpresaID therefore raises both events, or throws if Empresa is already set.
				if ((this._EmpresaID != value))
				{
					if (this._Empresa.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EmpresaID = value;
					this.SendPropertyChanged("EmpresaID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonaID", DbType="Int")]
		public System.Nullable<int> PersonaID
		{
			get
			{
				return this._PersonaID;
			}
			set
			{
				if ((this._PersonaID != value))
				{
					if (this._Persona.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PersonaID = value;
					this.SendPropertyChanged("PersonaID");
				}
			}
		}
		
		/// <summary>
		/// Holds the children whose UsuarioID equals this user's ID. The set starts empty and fills
		/// through loading or Add.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_Notificacion", Storage="_Notificacions", ThisKey="ID", OtherKey="UsuarioID")]
		public EntitySet<Notificacion> Notificacions
		{
			get
			{
				return this._Notificacions;
			}
			set
			{
				// Assign replaces the items of the existing set instead of the field, so the
				// callbacks from the constructor keep working.
				this._Notificacions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_Apertura", Storage="_Aperturas", ThisKey="ID", OtherKey="UsuarioID")]
		public EntitySet<Apertura> Aperturas
		{
			get
			{
				return this._Aperturas;
			}
			set
			{
				this._Aperturas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_Mudanza", Storage="_Mudanzas", ThisKey="ID", OtherKey="UsuarioID")]
		public EntitySet<Mudanza> Mudanzas
		{
			get
			{
				return this._Mudanzas;
			}
			set
			{
				this._Mudanzas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_ReporteUsuario", Storage="_ReporteUsuarios", ThisKey="ID", OtherKey="UsuarioID")]
		public EntitySet<ReporteUsuario> ReporteUsuarios
		{
			get
			{
				return this._ReporteUsuarios;
			}
			set
			{
				this._ReporteUsuarios.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_HistorialDeCambio", Storage="_HistorialDeCambios", ThisKey="ID", OtherKey="UsuarioID")]
		public EntitySet<HistorialDeCambio> HistorialDeCambios
		{
			get
			{
				return this._HistorialDeCambios;
			}
			set
			{
				this._HistorialDeCambios.Assign(value);
			}
		}
		
		/// <summary>
		/// The Status reference and StatusID describe the same foreign key. Once the reference is
		/// loaded, this setter is the only way to change it.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Usuario", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Applies when the status changes or when the reference has never been set, so
				// even assigning null the first time is recorded.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared first, so when the old status's Remove
						// re-enters this setter with null, there is nothing to change.
						this._Status.Entity = null;
						previousValue.Usuarios.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Usuarios.Add(this);
						// Example: assigning a Status with ID 2 sets StatusID to 2. Assigning null
						// sets it to 0 because this key is not nullable.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_Usuario", Storage="_Productora", ThisKey="ProductoraID", OtherKey="ID", IsForeignKey=true)]
		public Productora Productora
		{
			get
			{
				return this._Productora.Entity;
			}
			set
			{
				Productora previousValue = this._Productora.Entity;
				if (((previousValue != value) 
							|| (this._Productora.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Productora.Entity = null;
						previousValue.Usuarios.Remove(this);
					}
					this._Productora.Entity = value;
					if ((value != null))
					{
						// Joining the new productora's Usuarios re-enters this setter with the
						// same value, and the check above turns that call into a no-op.
						value.Usuarios.Add(this);
						this._ProductoraID = value.ID;
					}
					else
					{
						// The nullable key goes back to null, not 0, so clearing Productora leaves
						// ProductoraID empty.
						this._ProductoraID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Productora");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Empresa_Usuario", Storage="_Empresa", ThisKey="EmpresaID", OtherKey="ID", IsForeignKey=true)]
		public Empresa Empresa
		{
			get
			{
				return this._Empresa.Entity;
			}
			set
			{
				Empresa previousValue = this._Empresa.Entity;
				if (((previousValue != value) 
							|| (this._Empresa.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Unlike Status and Productora, no collection on the Empresa side is touched;
					// only this reference and EmpresaID change.
					this._Empresa.Entity = value;
					if ((value != null))
					{
						this._EmpresaID = value.ID;
					}
					else
					{
						this._EmpresaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Empresa");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Persona_Usuario", Storage="_Persona", ThisKey="PersonaID", OtherKey="ID", IsForeignKey=true)]
		public Persona Persona
		{
			get
			{
				return this._Persona.Entity;
			}
			set
			{
				Persona previousValue = this._Persona.Entity;
				if (((previousValue != value) 
							|| (this._Persona.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// As with Empresa, only the reference and PersonaID are updated, and nothing
					// on the Persona side changes.
					this._Persona.Entity = value;
					if ((value != null))
					{
						this._PersonaID = value.ID;
					}
					else
					{
						// Clearing Persona sets PersonaID to null.
						this._PersonaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Persona");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when there are no subscribers. Setters call it before writing their field,
		/// so a listener can still read the old value.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds a new argument object on each call, naming the property or association that
		/// changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a Notificacion is added to Notificacions. It raises this user's
		/// PropertyChanging, then points the child's Usuario at this user.
		/// </summary>
		private void attach_Notificacions(Notificacion entity)
		{
			this.SendPropertyChanging();
			entity.Usuario = this;
		}
		
		private void detach_Notificacions(Notificacion entity)
		{
			this.SendPropertyChanging();
			// Detaching clears the child's Usuario, so it no longer refers to this user.
			entity.Usuario = null;
		}
		
		/// <summary>
		/// These callbacks follow the Notificacions pattern for Aperturas, and the Mudanzas,
		/// ReporteUsuarios and HistorialDeCambios pairs below do the same.
		/// </summary>
		private void attach_Aperturas(Apertura entity)
		{
			this.SendPropertyChanging();
			entity.Usuario = this;
		}
		
		private void detach_Aperturas(Apertura entity)
		{
			this.SendPropertyChanging();
			entity.Usuario = null;
		}
		
		private void attach_Mudanzas(Mudanza entity)
		{
			this.SendPropertyChanging();
			entity.Usuario = this;
		}
		
		private void detach_Mudanzas(Mudanza entity)
		{
			this.SendPropertyChanging();
			entity.Usuario = null;
		}
		
		private void attach_ReporteUsuarios(ReporteUsuario entity)
		{
			this.SendPropertyChanging();
			entity.Usuario = this;
		}
		
		private void detach_ReporteUsuarios(ReporteUsuario entity)
		{
			this.SendPropertyChanging();
			entity.Usuario = null;
		}
		
		private void attach_HistorialDeCambios(HistorialDeCambio entity)
		{
			this.SendPropertyChanging();
			entity.Usuario = this;
		}
		
		/// <summary>
		/// PropertyChanging is raised before the reference is cleared, so this user is seen as
		/// changing when a history entry leaves the set.
		/// </summary>
		private void detach_HistorialDeCambios(HistorialDeCambio entity)
		{
			this.SendPropertyChanging();
			entity.Usuario = null;
		}
	}
}
