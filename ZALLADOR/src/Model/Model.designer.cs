#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Etapa")]
	public class Etapa : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private System.DateTime _InicioFechaVenta;
		
		private System.DateTime _FinFechaVenta;
		
		private string _Nombre;
		
		private int _CantidadMaxima;
		
		private int _Numeracion;
		
		private int _DisponibilidadID;
		
		private bool _Hereda;
		
		private System.Nullable<int> _EtapaID;
		
		private EntitySet<Etapa> _Etapas;

		private EntitySet<TipoEntrada> _TipoEntradas;

		private EntityRef<Disponibilidad> _Disponibilidad;

		private EntityRef<Etapa> _Etapa1;

		public Etapa()
		{
			this._Etapas = new EntitySet<Etapa>(new Action<Etapa>(this.attach_Etapas), new Action<Etapa>(this.detach_Etapas));
			this._TipoEntradas = new EntitySet<TipoEntrada>(new Action<TipoEntrada>(this.attach_TipoEntradas), new Action<TipoEntrada>(this.detach_TipoEntradas));
			this._Disponibilidad = default(EntityRef<Disponibilidad>);
			this._Etapa1 = default(EntityRef<Etapa>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InicioFechaVenta", DbType="DateTime NOT NULL")]
		public System.DateTime InicioFechaVenta
		{
			get
			{
				return this._InicioFechaVenta;
			}
			set
			{
				if ((this._InicioFechaVenta != value))
				{
					this.SendPropertyChanging();
					this._InicioFechaVenta = value;
					this.SendPropertyChanged("InicioFechaVenta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FinFechaVenta", DbType="DateTime NOT NULL")]
		public System.DateTime FinFechaVenta
		{
			get
			{
				return this._FinFechaVenta;
			}
			set
			{
				if ((this._FinFechaVenta != value))
				{
					this.SendPropertyChanging();
					this._FinFechaVenta = value;
					this.SendPropertyChanged("FinFechaVenta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaxima", DbType="Int NOT NULL")]
		public int CantidadMaxima
		{
			get
			{
				return this._CantidadMaxima;
			}
			set
			{
				if ((this._CantidadMaxima != value))
				{
					this.SendPropertyChanging();
					this._CantidadMaxima = value;
					this.SendPropertyChanged("CantidadMaxima");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Numeracion", DbType="Int NOT NULL")]
		public int Numeracion
		{
			get
			{
				return this._Numeracion;
			}
			set
			{
				if ((this._Numeracion != value))
				{
					this.SendPropertyChanging();
					this._Numeracion = value;
					this.SendPropertyChanged("Numeracion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DisponibilidadID", DbType="Int NOT NULL")]
		public int DisponibilidadID
		{
			get
			{
				return this._DisponibilidadID;
			}
			set
			{
				if ((this._DisponibilidadID != value))
				{
					if (this._Disponibilidad.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DisponibilidadID = value;
					this.SendPropertyChanged("DisponibilidadID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Hereda", DbType="Bit NOT NULL")]
		public bool Hereda
		{
			get
			{
				return this._Hereda;
			}
			set
			{
				if ((this._Hereda != value))
				{
					this.SendPropertyChanging();
					this._Hereda = value;
					this.SendPropertyChanged("Hereda");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EtapaID", DbType="Int")]
		public System.Nullable<int> EtapaID
		{
			get
			{
				return this._EtapaID;
			}
			set
			{
				if ((this._EtapaID != value))
				{
					if (this._Etapa1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EtapaID = value;
					this.SendPropertyChanged("EtapaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Etapa_Etapa", Storage="_Etapas", ThisKey="ID", OtherKey="EtapaID")]
		public EntitySet<Etapa> Etapas
		{
			get
			{
				return this._Etapas;
			}
			set
			{
				this._Etapas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Etapa_TipoEntrada", Storage="_TipoEntradas", ThisKey="ID", OtherKey="EtapaID")]
		public EntitySet<TipoEntrada> TipoEntradas
		{
			get
			{
				return this._TipoEntradas;
			}
			set
			{
				this._TipoEntradas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Disponibilidad_Etapa", Storage="_Disponibilidad", ThisKey="DisponibilidadID", OtherKey="ID", IsForeignKey=true)]
		public Disponibilidad Disponibilidad
		{
			get
			{
				return this._Disponibilidad.Entity;
			}
			set
			{
				Disponibilidad previousValue = this._Disponibilidad.Entity;
				if (((previousValue != value) 
							|| (this._Disponibilidad.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Disponibilidad.Entity = null;
						previousValue.Etapas.Remove(this);
					}
					this._Disponibilidad.Entity = value;
					if ((value != null))
					{
						value.Etapas.Add(this);
						this._DisponibilidadID = value.ID;
					}
					else
					{
						this._DisponibilidadID = default(int);
					}
					this.SendPropertyChanged("Disponibilidad");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Etapa_Etapa", Storage="_Etapa1", ThisKey="EtapaID", OtherKey="ID", IsForeignKey=true)]
		public Etapa Etapa1
		{
			get
			{
				return this._Etapa1.Entity;
			}
			set
			{
				Etapa previousValue = this._Etapa1.Entity;
				if (((previousValue != value) 
							|| (this._Etapa1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Etapa1.Entity = null;
						previousValue.Etapas.Remove(this);
					}
					this._Etapa1.Entity = value;
					if ((value != null))
					{
						value.Etapas.Add(this);
						this._EtapaID = value.ID;
					}
					else
					{
						this._EtapaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Etapa1");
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


		#region Attachment handlers
		private void attach_Etapas(Etapa entity)
		{
			this.SendPropertyChanging();
			entity.Etapa1 = this;
		}
		
		private void detach_Etapas(Etapa entity)
		{
			this.SendPropertyChanging();
			entity.Etapa1 = null;
		}
		
		private void attach_TipoEntradas(TipoEntrada entity)
		{
			this.SendPropertyChanging();
			entity.Etapa = this;
		}
		
		private void detach_TipoEntradas(TipoEntrada entity)
		{
			this.SendPropertyChanging();
			entity.Etapa = null;
		}
		#endregion
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ReporteUsuario")]
	public class ReporteUsuario : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _UsuarioID;
		
		private int _ReporteID;
		
		private EntityRef<Reporte> _Reporte;

		private EntityRef<Usuario> _Usuario;

		public ReporteUsuario()
		{
			this._Reporte = default(EntityRef<Reporte>);
			this._Usuario = default(EntityRef<Usuario>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int UsuarioID
		{
			get
			{
				return this._UsuarioID;
			}
			set
			{
				if ((this._UsuarioID != value))
				{
					if (this._Usuario.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._UsuarioID = value;
					this.SendPropertyChanged("UsuarioID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReporteID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ReporteID
		{
			get
			{
				return this._ReporteID;
			}
			set
			{
				if ((this._ReporteID != value))
				{
					if (this._Reporte.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ReporteID = value;
					this.SendPropertyChanged("ReporteID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Reporte_ReporteUsuario", Storage="_Reporte", ThisKey="ReporteID", OtherKey="ID", IsForeignKey=true)]
		public Reporte Reporte
		{
			get
			{
				return this._Reporte.Entity;
			}
			set
			{
				Reporte previousValue = this._Reporte.Entity;
				if (((previousValue != value) 
							|| (this._Reporte.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Reporte.Entity = null;
						previousValue.ReporteUsuarios.Remove(this);
					}
					this._Reporte.Entity = value;
					if ((value != null))
					{
						value.ReporteUsuarios.Add(this);
						this._ReporteID = value.ID;
					}
					else
					{
						this._ReporteID = default(int);
					}
					this.SendPropertyChanged("Reporte");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_ReporteUsuario", Storage="_Usuario", ThisKey="UsuarioID", OtherKey="ID", IsForeignKey=true)]
		public Usuario Usuario
		{
			get
			{
				return this._Usuario.Entity;
			}
			set
			{
				Usuario previousValue = this._Usuario.Entity;
				if (((previousValue != value) 
							|| (this._Usuario.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Usuario.Entity = null;
						previousValue.ReporteUsuarios.Remove(this);
					}
					this._Usuario.Entity = value;
					if ((value != null))
					{
						value.ReporteUsuarios.Add(this);
						this._UsuarioID = value.ID;
					}
					else
					{
						this._UsuarioID = default(int);
					}
					this.SendPropertyChanged("Usuario");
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
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Reporte")]
	public class Reporte : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private System.Data.Linq.Binary _Imagen;
		
		private string _NombreVista;
		
		private EntitySet<ReporteUsuario> _ReporteUsuarios;

		public Reporte()
		{
			this._ReporteUsuarios = new EntitySet<ReporteUsuario>(new Action<ReporteUsuario>(this.attach_ReporteUsuarios), new Action<ReporteUsuario>(this.detach_ReporteUsuarios));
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Imagen", DbType="Image", UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._Imagen = value;
					this.SendPropertyChanged("Imagen");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreVista", DbType="VarChar(MAX)")]
		public string NombreVista
		{
			get
			{
				return this._NombreVista;
			}
			set
			{
				if ((this._NombreVista != value))
				{
					this.SendPropertyChanging();
					this._NombreVista = value;
					this.SendPropertyChanged("NombreVista");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Reporte_ReporteUsuario", Storage="_ReporteUsuarios", ThisKey="ID", OtherKey="ReporteID")]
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


		#region Attachment handlers
		private void attach_ReporteUsuarios(ReporteUsuario entity)
		{
			this.SendPropertyChanging();
			entity.Reporte = this;
		}
		
		private void detach_ReporteUsuarios(ReporteUsuario entity)
		{
			this.SendPropertyChanging();
			entity.Reporte = null;
		}
		#endregion
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CodigoTicket")]
	public class CodigoTicket : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Codigo;
		
		private EntitySet<CodigoTicketFuncion> _CodigoTicketFuncions;

		public CodigoTicket()
		{
			this._CodigoTicketFuncions = new EntitySet<CodigoTicketFuncion>(new Action<CodigoTicketFuncion>(this.attach_CodigoTicketFuncions), new Action<CodigoTicketFuncion>(this.detach_CodigoTicketFuncions));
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Codigo", DbType="NVarChar(6) NOT NULL", CanBeNull=false)]
		public string Codigo
		{
			get
			{
				return this._Codigo;
			}
			set
			{
				if ((this._Codigo != value))
				{
					this.SendPropertyChanging();
					this._Codigo = value;
					this.SendPropertyChanged("Codigo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CodigoTicket_CodigoTicketFuncion", Storage="_CodigoTicketFuncions", ThisKey="ID", OtherKey="CodigoTicketID")]
		public EntitySet<CodigoTicketFuncion> CodigoTicketFuncions
		{
			get
			{
				return this._CodigoTicketFuncions;
			}
			set
			{
				this._CodigoTicketFuncions.Assign(value);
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


		#region Attachment handlers
		private void attach_CodigoTicketFuncions(CodigoTicketFuncion entity)
		{
			this.SendPropertyChanging();
			entity.CodigoTicket = this;
		}
		
		private void detach_CodigoTicketFuncions(CodigoTicketFuncion entity)
		{
			this.SendPropertyChanging();
			entity.CodigoTicket = null;
		}
		#endregion
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CodigoTicketFuncion")]
	public class CodigoTicketFuncion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _CodigoTicketID;
		
		private int _FuncionID;
		
		private EntityRef<CodigoTicket> _CodigoTicket;

		private EntityRef<Funcion> _Funcion;

		public CodigoTicketFuncion()
		{
			this._CodigoTicket = default(EntityRef<CodigoTicket>);
			this._Funcion = default(EntityRef<Funcion>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodigoTicketID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int CodigoTicketID
		{
			get
			{
				return this._CodigoTicketID;
			}
			set
			{
				if ((this._CodigoTicketID != value))
				{
					if (this._CodigoTicket.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CodigoTicketID = value;
					this.SendPropertyChanged("CodigoTicketID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int FuncionID
		{
			get
			{
				return this._FuncionID;
			}
			set
			{
				if ((this._FuncionID != value))
				{
					if (this._Funcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FuncionID = value;
					this.SendPropertyChanged("FuncionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CodigoTicket_CodigoTicketFuncion", Storage="_CodigoTicket", ThisKey="CodigoTicketID", OtherKey="ID", IsForeignKey=true)]
		public CodigoTicket CodigoTicket
		{
			get
			{
				return this._CodigoTicket.Entity;
			}
			set
			{
				CodigoTicket previousValue = this._CodigoTicket.Entity;
				if (((previousValue != value) 
							|| (this._CodigoTicket.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CodigoTicket.Entity = null;
						previousValue.CodigoTicketFuncions.Remove(this);
					}
					this._CodigoTicket.Entity = value;
					if ((value != null))
					{
						value.CodigoTicketFuncions.Add(this);
						this._CodigoTicketID = value.ID;
					}
					else
					{
						this._CodigoTicketID = default(int);
					}
					this.SendPropertyChanged("CodigoTicket");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_CodigoTicketFuncion", Storage="_Funcion", ThisKey="FuncionID", OtherKey="ID", IsForeignKey=true)]
		public Funcion Funcion
		{
			get
			{
				return this._Funcion.Entity;
			}
			set
			{
				Funcion previousValue = this._Funcion.Entity;
				if (((previousValue != value) 
							|| (this._Funcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Funcion.Entity = null;
						previousValue.CodigoTicketFuncions.Remove(this);
					}
					this._Funcion.Entity = value;
					if ((value != null))
					{
						value.CodigoTicketFuncions.Add(this);
						this._FuncionID = value.ID;
					}
					else
					{
						this._FuncionID = default(int);
					}
					this.SendPropertyChanged("Funcion");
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
	}
}
#pragma warning restore 1591
