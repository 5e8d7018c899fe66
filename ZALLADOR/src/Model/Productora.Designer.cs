namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Productora")]
	public partial class Productora : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private System.Data.Linq.Binary _Imagen;
		
		private string _Telefonos;
		
		private string _Website;
		
		private string _AtencionCliente;
		
		private System.Nullable<System.DateTime> _LastModified;
		
		private int _StatusID;
		
		private System.Nullable<int> _DireccionID;
		
		private string _Identificador;
		
		private System.Nullable<int> _ComisionMinima;
		
		private System.Nullable<int> _ComisionMaxima;

		private EntitySet<RetiroProductor> _RetiroProductors;

		private EntitySet<GrupoSuscripcion> _GrupoSuscripcions;
		
		private EntitySet<Membresia> _Membresias;
		
		private EntitySet<Usuario> _Usuarios;

		private EntitySet<VideoTitle> _VideoTitles;
		
		private EntitySet<Funcion> _Funcions;
		
		private EntityRef<Comision> _Comision;
		
		private EntityRef<Direccion> _Direccion;

		private EntityRef<Status> _Status;

		#region Constructores
		public Productora()
		{
			this._RetiroProductors = new EntitySet<RetiroProductor>(new Action<RetiroProductor>(this.attach_RetiroProductors), new Action<RetiroProductor>(this.detach_RetiroProductors));
			this._GrupoSuscripcions = new EntitySet<GrupoSuscripcion>(new Action<GrupoSuscripcion>(this.attach_GrupoSuscripcions), new Action<GrupoSuscripcion>(this.detach_GrupoSuscripcions));
			this._Membresias = new EntitySet<Membresia>(new Action<Membresia>(this.attach_Membresias), new Action<Membresia>(this.detach_Membresias));
			this._Usuarios = new EntitySet<Usuario>(new Action<Usuario>(this.attach_Usuarios), new Action<Usuario>(this.detach_Usuarios));
			this._VideoTitles = new EntitySet<VideoTitle>(new Action<VideoTitle>(this.attach_VideoTitles), new Action<VideoTitle>(this.detach_VideoTitles));
			this._Funcions = new EntitySet<Funcion>(new Action<Funcion>(this.attach_Funcions), new Action<Funcion>(this.detach_Funcions));
			this._Comision = default(EntityRef<Comision>);
			this._Direccion = default(EntityRef<Direccion>);
			this._Status = default(EntityRef<Status>);
			OnCreated();
		}
		#endregion

		#region Noficación de Eventos
		public event PropertyChangingEventHandler PropertyChanging;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Mapeo de columnas para Productora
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
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(150) NOT NULL", CanBeNull=false)]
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
					this.OnNombreChanging(value);
					this.SendPropertyChanging();
					this._Nombre = value;
					this.SendPropertyChanged("Nombre");
					this.OnNombreChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Imagen", DbType="VarBinary(MAX)", UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary Imagen
		{
			get
			{
				return this._Imagen;
			}
			set
			{
				if ((this._Imagen != value))
				{
					this.OnImagenChanging(value);
					this.SendPropertyChanging();
					this._Imagen = value;
					this.SendPropertyChanged("Imagen");
					this.OnImagenChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Telefonos", DbType="VarChar(MAX)")]
		public string Telefonos
		{
			get
			{
				return this._Telefonos;
			}
			set
			{
				if ((this._Telefonos != value))
				{
					this.OnTelefonosChanging(value);
					this.SendPropertyChanging();
					this._Telefonos = value;
					this.SendPropertyChanged("Telefonos");
					this.OnTelefonosChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Website", DbType="VarChar(MAX)")]
		public string Website
		{
			get
			{
				return this._Website;
			}
			set
			{
				if ((this._Website != value))
				{
					this.OnWebsiteChanging(value);
					this.SendPropertyChanging();
					this._Website = value;
					this.SendPropertyChanged("Website");
					this.OnWebsiteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AtencionCliente", DbType="VarChar(MAX)")]
		public string AtencionCliente
		{
			get
			{
				return this._AtencionCliente;
			}
			set
			{
				if ((this._AtencionCliente != value))
				{
					this.OnAtencionClienteChanging(value);
					this.SendPropertyChanging();
					this._AtencionCliente = value;
					this.SendPropertyChanged("AtencionCliente");
					this.OnAtencionClienteChanged();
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
					this.OnLastModifiedChanging(value);
					this.SendPropertyChanging();
					this._LastModified = value;
					this.SendPropertyChanged("LastModified");
					this.OnLastModifiedChanged();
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
					if (this._Status.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnStatusIDChanging(value);
					this.SendPropertyChanging();
					this._StatusID = value;
					this.SendPropertyChanged("StatusID");
					this.OnStatusIDChanged();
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
				if ((this._DireccionID != value))
				{
					if (this._Direccion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDireccionIDChanging(value);
					this.SendPropertyChanging();
					this._DireccionID = value;
					this.SendPropertyChanged("DireccionID");
					this.OnDireccionIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Identificador", DbType="VarChar(100)")]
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
					this.OnIdentificadorChanging(value);
					this.SendPropertyChanging();
					this._Identificador = value;
					this.SendPropertyChanged("Identificador");
					this.OnIdentificadorChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionMinima", DbType="Int")]
		public System.Nullable<int> ComisionMinima
		{
			get
			{
				return this._ComisionMinima;
			}
			set
			{
				if ((this._ComisionMinima != value))
				{
					this.OnComisionMinimaChanging(value);
					this.SendPropertyChanging();
					this._ComisionMinima = value;
					this.SendPropertyChanged("ComisionMinima");
					this.OnComisionMinimaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionMaxima", DbType="Int")]
		public System.Nullable<int> ComisionMaxima
		{
			get
			{
				return this._ComisionMaxima;
			}
			set
			{
				if ((this._ComisionMaxima != value))
				{
					if (this._Comision.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnComisionMaximaChanging(value);
					this.SendPropertyChanging();
					this._ComisionMaxima = value;
					this.SendPropertyChanged("ComisionMaxima");
					this.OnComisionMaximaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_RetiroProductor", Storage="_RetiroProductors", ThisKey="ID", OtherKey="ProductoraID")]
		public EntitySet<RetiroProductor> RetiroProductors
		{
			get
			{
				return this._RetiroProductors;
			}
			set
			{
				this._RetiroProductors.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_GrupoSuscripcion", Storage="_GrupoSuscripcions", ThisKey="ID", OtherKey="ProductorID")]
		public EntitySet<GrupoSuscripcion> GrupoSuscripcions
		{
			get
			{
				return this._GrupoSuscripcions;
			}
			set
			{
				this._GrupoSuscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_Membresia", Storage="_Membresias", ThisKey="ID", OtherKey="ProductoraID")]
		public EntitySet<Membresia> Membresias
		{
			get
			{
				return this._Membresias;
			}
			set
			{
				this._Membresias.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_Usuario", Storage="_Usuarios", ThisKey="ID", OtherKey="ProductoraID")]
		public EntitySet<Usuario> Usuarios
		{
			get
			{
				return this._Usuarios;
			}
			set
			{
				this._Usuarios.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_VideoTitle", Storage="_VideoTitles", ThisKey="ID", OtherKey="ProductoraID")]
		public EntitySet<VideoTitle> VideoTitles
		{
			get
			{
				return this._VideoTitles;
			}
			set
			{
				this._VideoTitles.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_Funcion", Storage="_Funcions", ThisKey="ID", OtherKey="ProductoraID")]
		public EntitySet<Funcion> Funcions
		{
			get
			{
				return this._Funcions;
			}
			set
			{
				this._Funcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_Productora", Storage="_Comision", ThisKey="ComisionMaxima", OtherKey="ID", IsForeignKey=true)]
		public Comision Comision
		{
			get
			{
				return this._Comision.Entity;
			}
			set
			{
				Comision previousValue = this._Comision.Entity;
				if (((previousValue != value) 
							|| (this._Comision.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Comision.Entity = null;
						previousValue.Productoras.Remove(this);
					}
					this._Comision.Entity = value;
					if ((value != null))
					{
						value.Productoras.Add(this);
						this._ComisionMaxima = value.ID;
					}
					else
					{
						this._ComisionMaxima = default(Nullable<int>);
					}
					this.SendPropertyChanged("Comision");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Direccion_Productora", Storage="_Direccion", ThisKey="DireccionID", OtherKey="ID", IsForeignKey=true)]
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
					if ((previousValue != null))
					{
						this._Direccion.Entity = null;
						previousValue.Productoras.Remove(this);
					}
					this._Direccion.Entity = value;
					if ((value != null))
					{
						value.Productoras.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Productora", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.Productoras.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Productoras.Add(this);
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
		#endregion

		#region Editar entidad
		private void attach_RetiroProductors(RetiroProductor entity)
		{
			this.SendPropertyChanging();
			entity.Productora = this;
		}
		
		private void detach_RetiroProductors(RetiroProductor entity)
		{
			this.SendPropertyChanging();
			entity.Productora = null;
		}
		
		private void attach_GrupoSuscripcions(GrupoSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Productora = this;
		}
		
		private void detach_GrupoSuscripcions(GrupoSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Productora = null;
		}
		
		private void attach_Membresias(Membresia entity)
		{
			this.SendPropertyChanging();
			entity.Productora = this;
		}
		
		private void detach_Membresias(Membresia entity)
		{
			this.SendPropertyChanging();
			entity.Productora = null;
		}
		
		private void attach_Usuarios(Usuario entity)
		{
			this.SendPropertyChanging();
			entity.Productora = this;
		}
		
		private void detach_Usuarios(Usuario entity)
		{
			this.SendPropertyChanging();
			entity.Productora = null;
		}

		private void attach_VideoTitles(VideoTitle entity)
		{
			this.SendPropertyChanging();
			entity.Productora = this;
		}
		
		private void detach_VideoTitles(VideoTitle entity)
		{
			this.SendPropertyChanging();
			entity.Productora = null;
		}
		
		private void attach_Funcions(Funcion entity)
		{
			this.SendPropertyChanging();
			entity.Productora = this;
		}
		
		private void detach_Funcions(Funcion entity)
		{
			this.SendPropertyChanging();
			entity.Productora = null;
		}
        #endregion

        partial void OnCreated();
		
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnNombreChanging(string value);
		partial void OnNombreChanged();
		partial void OnImagenChanging(System.Data.Linq.Binary value);
		partial void OnImagenChanged();
		partial void OnTelefonosChanging(string value);
		partial void OnTelefonosChanged();
		partial void OnWebsiteChanging(string value);
		partial void OnWebsiteChanged();
		partial void OnAtencionClienteChanging(string value);
		partial void OnAtencionClienteChanged();
		partial void OnLastModifiedChanging(System.Nullable<System.DateTime> value);
		partial void OnLastModifiedChanged();
		partial void OnStatusIDChanging(int value);
		partial void OnStatusIDChanged();
		partial void OnDireccionIDChanging(System.Nullable<int> value);
		partial void OnDireccionIDChanged();
		partial void OnIdentificadorChanging(string value);
		partial void OnIdentificadorChanged();
		partial void OnComisionMinimaChanging(System.Nullable<int> value);
		partial void OnComisionMinimaChanged();
		partial void OnComisionMaximaChanging(System.Nullable<int> value);
		partial void OnComisionMaximaChanged();
	}
}
#pragma warning restore 1591
