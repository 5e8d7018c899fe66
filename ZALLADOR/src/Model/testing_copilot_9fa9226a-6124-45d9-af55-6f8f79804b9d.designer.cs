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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Comision")]
	public class Comision : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private decimal _Valor;
		
		private bool _EsPorcentual;
		
		private EntitySet<suscripcion> _suscripcions;
		
		private EntitySet<Membresia> _Membresias;
		
		private EntitySet<Productora> _Productoras;
		
		private EntitySet<TipoEntrada> _TipoEntradas;
		
		private EntitySet<Funcion> _Funcions;

		public Comision()
		{
			this._suscripcions = new EntitySet<suscripcion>(new Action<suscripcion>(this.attach_suscripcions), new Action<suscripcion>(this.detach_suscripcions));
			this._Membresias = new EntitySet<Membresia>(new Action<Membresia>(this.attach_Membresias), new Action<Membresia>(this.detach_Membresias));
			this._Productoras = new EntitySet<Productora>(new Action<Productora>(this.attach_Productoras), new Action<Productora>(this.detach_Productoras));
			this._TipoEntradas = new EntitySet<TipoEntrada>(new Action<TipoEntrada>(this.attach_TipoEntradas), new Action<TipoEntrada>(this.detach_TipoEntradas));
			this._Funcions = new EntitySet<Funcion>(new Action<Funcion>(this.attach_Funcions), new Action<Funcion>(this.detach_Funcions));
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor", DbType="Money NOT NULL")]
		public decimal Valor
		{
			get
			{
				return this._Valor;
			}
			set
			{
				if ((this._Valor != value))
				{
					this.SendPropertyChanging();
					this._Valor = value;
					this.SendPropertyChanged("Valor");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EsPorcentual", DbType="Bit NOT NULL")]
		public bool EsPorcentual
		{
			get
			{
				return this._EsPorcentual;
			}
			set
			{
				if ((this._EsPorcentual != value))
				{
					this.SendPropertyChanging();
					this._EsPorcentual = value;
					this.SendPropertyChanged("EsPorcentual");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_suscripcion", Storage="_suscripcions", ThisKey="ID", OtherKey="ComisionID")]
		public EntitySet<suscripcion> suscripcions
		{
			get
			{
				return this._suscripcions;
			}
			set
			{
				this._suscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_Membresia", Storage="_Membresias", ThisKey="ID", OtherKey="ComisionID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_Productora", Storage="_Productoras", ThisKey="ID", OtherKey="ComisionMaxima")]
		public EntitySet<Productora> Productoras
		{
			get
			{
				return this._Productoras;
			}
			set
			{
				this._Productoras.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_TipoEntrada", Storage="_TipoEntradas", ThisKey="ID", OtherKey="ComisionID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_Funcion", Storage="_Funcions", ThisKey="ID", OtherKey="ComisionMaxima")]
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

		private void attach_suscripcions(suscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Comision = this;
		}
		
		private void detach_suscripcions(suscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Comision = null;
		}

		private void attach_Membresias(Membresia entity)
		{
			this.SendPropertyChanging();
			entity.Comision = this;
		}
		
		private void detach_Membresias(Membresia entity)
		{
			this.SendPropertyChanging();
			entity.Comision = null;
		}

		private void attach_Productoras(Productora entity)
		{
			this.SendPropertyChanging();
			entity.Comision = this;
		}
		
		private void detach_Productoras(Productora entity)
		{
			this.SendPropertyChanging();
			entity.Comision = null;
		}

		private void attach_TipoEntradas(TipoEntrada entity)
		{
			this.SendPropertyChanging();
			entity.Comision = this;
		}
		
		private void detach_TipoEntradas(TipoEntrada entity)
		{
			this.SendPropertyChanging();
			entity.Comision = null;
		}

		private void attach_Funcions(Funcion entity)
		{
			this.SendPropertyChanging();
			entity.Comision = this;
		}
		
		private void detach_Funcions(Funcion entity)
		{
			this.SendPropertyChanging();
			entity.Comision = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TimeZone")]
	public class TimeZone : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _ID;
		
		private string _Nombre;
		
		private string _Tiempo;
		
		private System.Nullable<int> _PaisID;
		
		private EntitySet<FuncionGratuita> _FuncionGratuitas;
		
		private EntitySet<suscripcion> _suscripcions;
		
		private EntitySet<Membresia> _Membresias;
		
		private EntitySet<EventosGratuito> _EventosGratuitos;
		
		private EntitySet<Carrusel> _Carrusels;
		
		private EntitySet<Funcion> _Funcions;
		
		private EntityRef<Pais> _Pai;

		public TimeZone()
		{
			this._FuncionGratuitas = new EntitySet<FuncionGratuita>(new Action<FuncionGratuita>(this.attach_FuncionGratuitas), new Action<FuncionGratuita>(this.detach_FuncionGratuitas));
			this._suscripcions = new EntitySet<suscripcion>(new Action<suscripcion>(this.attach_suscripcions), new Action<suscripcion>(this.detach_suscripcions));
			this._Membresias = new EntitySet<Membresia>(new Action<Membresia>(this.attach_Membresias), new Action<Membresia>(this.detach_Membresias));
			this._EventosGratuitos = new EntitySet<EventosGratuito>(new Action<EventosGratuito>(this.attach_EventosGratuitos), new Action<EventosGratuito>(this.detach_EventosGratuitos));
			this._Carrusels = new EntitySet<Carrusel>(new Action<Carrusel>(this.attach_Carrusels), new Action<Carrusel>(this.detach_Carrusels));
			this._Funcions = new EntitySet<Funcion>(new Action<Funcion>(this.attach_Funcions), new Action<Funcion>(this.detach_Funcions));
			this._Pai = default(EntityRef<Pais>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="VarChar(10) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string ID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(80) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tiempo", DbType="VarChar(80) NOT NULL", CanBeNull=false)]
		public string Tiempo
		{
			get
			{
				return this._Tiempo;
			}
			set
			{
				if ((this._Tiempo != value))
				{
					this.SendPropertyChanging();
					this._Tiempo = value;
					this.SendPropertyChanged("Tiempo");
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
					if (this._Pai.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PaisID = value;
					this.SendPropertyChanged("PaisID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_FuncionGratuita", Storage="_FuncionGratuitas", ThisKey="ID", OtherKey="TimeZoneID")]
		public EntitySet<FuncionGratuita> FuncionGratuitas
		{
			get
			{
				return this._FuncionGratuitas;
			}
			set
			{
				this._FuncionGratuitas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_suscripcion", Storage="_suscripcions", ThisKey="ID", OtherKey="TimeZoneID")]
		public EntitySet<suscripcion> suscripcions
		{
			get
			{
				return this._suscripcions;
			}
			set
			{
				this._suscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_Membresia", Storage="_Membresias", ThisKey="ID", OtherKey="TimeZoneID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_EventosGratuito", Storage="_EventosGratuitos", ThisKey="ID", OtherKey="TimeZoneID")]
		public EntitySet<EventosGratuito> EventosGratuitos
		{
			get
			{
				return this._EventosGratuitos;
			}
			set
			{
				this._EventosGratuitos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_Carrusel", Storage="_Carrusels", ThisKey="ID", OtherKey="TimeZoneID")]
		public EntitySet<Carrusel> Carrusels
		{
			get
			{
				return this._Carrusels;
			}
			set
			{
				this._Carrusels.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_Funcion", Storage="_Funcions", ThisKey="ID", OtherKey="TimeZoneID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_TimeZone", Storage="_Pai", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
		public Pais Pais
		{
			get
			{
				return this._Pai.Entity;
			}
			set
			{
				Pais previousValue = this._Pai.Entity;
				if (((previousValue != value) 
							|| (this._Pai.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Pai.Entity = null;
						previousValue.TimeZones.Remove(this);
					}
					this._Pai.Entity = value;
					if ((value != null))
					{
						value.TimeZones.Add(this);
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

		private void attach_FuncionGratuitas(FuncionGratuita entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = this;
		}
		
		private void detach_FuncionGratuitas(FuncionGratuita entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = null;
		}

		private void attach_suscripcions(suscripcion entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = this;
		}
		
		private void detach_suscripcions(suscripcion entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = null;
		}

		private void attach_Membresias(Membresia entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = this;
		}
		
		private void detach_Membresias(Membresia entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = null;
		}

		private void attach_EventosGratuitos(EventosGratuito entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = this;
		}
		
		private void detach_EventosGratuitos(EventosGratuito entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = null;
		}

		private void attach_Carrusels(Carrusel entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = this;
		}
		
		private void detach_Carrusels(Carrusel entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = null;
		}

		private void attach_Funcions(Funcion entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = this;
		}
		
		private void detach_Funcions(Funcion entity)
		{
			this.SendPropertyChanging();
			entity.TimeZone = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Disponibilidad")]
	public class Disponibilidad : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private int _CantidadDisponible;
		
		private int _CantidadAsignada;
		
		private System.DateTime _InicioFechaVenta;
		
		private System.DateTime _FinFechaVenta;
		
		private System.Nullable<System.DateTime> _LastModified;
		
		private int _SeccionID;
		
		private int _FuncionID;
		
		private int _CantidadParaDescuento;
		
		private EntitySet<Etapa> _Etapas;
		
		private EntityRef<Seccion> _Seccion;
		
		private EntityRef<Funcion> _Funcion;

		public Disponibilidad()
		{
			this._Etapas = new EntitySet<Etapa>(new Action<Etapa>(this.attach_Etapas), new Action<Etapa>(this.detach_Etapas));
			this._Seccion = default(EntityRef<Seccion>);
			this._Funcion = default(EntityRef<Funcion>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(50)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadDisponible", DbType="Int NOT NULL")]
		public int CantidadDisponible
		{
			get
			{
				return this._CantidadDisponible;
			}
			set
			{
				if ((this._CantidadDisponible != value))
				{
					this.SendPropertyChanging();
					this._CantidadDisponible = value;
					this.SendPropertyChanged("CantidadDisponible");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadAsignada", DbType="Int NOT NULL")]
		public int CantidadAsignada
		{
			get
			{
				return this._CantidadAsignada;
			}
			set
			{
				if ((this._CantidadAsignada != value))
				{
					this.SendPropertyChanging();
					this._CantidadAsignada = value;
					this.SendPropertyChanged("CantidadAsignada");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionID", DbType="Int NOT NULL")]
		public int SeccionID
		{
			get
			{
				return this._SeccionID;
			}
			set
			{
				if ((this._SeccionID != value))
				{
					if (this._Seccion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SeccionID = value;
					this.SendPropertyChanged("SeccionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadParaDescuento", DbType="Int NOT NULL")]
		public int CantidadParaDescuento
		{
			get
			{
				return this._CantidadParaDescuento;
			}
			set
			{
				if ((this._CantidadParaDescuento != value))
				{
					this.SendPropertyChanging();
					this._CantidadParaDescuento = value;
					this.SendPropertyChanged("CantidadParaDescuento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Disponibilidad_Etapa", Storage="_Etapas", ThisKey="ID", OtherKey="DisponibilidadID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Seccion_Disponibilidad", Storage="_Seccion", ThisKey="SeccionID", OtherKey="ID", IsForeignKey=true)]
		public Seccion Seccion
		{
			get
			{
				return this._Seccion.Entity;
			}
			set
			{
				Seccion previousValue = this._Seccion.Entity;
				if (((previousValue != value) 
							|| (this._Seccion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Seccion.Entity = null;
						previousValue.Disponibilidads.Remove(this);
					}
					this._Seccion.Entity = value;
					if ((value != null))
					{
						value.Disponibilidads.Add(this);
						this._SeccionID = value.ID;
					}
					else
					{
						this._SeccionID = default(int);
					}
					this.SendPropertyChanged("Seccion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_Disponibilidad", Storage="_Funcion", ThisKey="FuncionID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.Disponibilidads.Remove(this);
					}
					this._Funcion.Entity = value;
					if ((value != null))
					{
						value.Disponibilidads.Add(this);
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

		private void attach_Etapas(Etapa entity)
		{
			this.SendPropertyChanging();
			entity.Disponibilidad = this;
		}

		private void detach_Etapas(Etapa entity)
		{
			this.SendPropertyChanging();
			entity.Disponibilidad = null;
		}
	}
}
#pragma warning restore 1591
