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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DetalleRegistroSuscripcion")]
	public class DetalleRegistroSuscripcion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private bool _Aprobado;
		
		private int _SuscripcionID;
		
		private int _CantidadFacturaSuscripcion;
		
		private System.DateTime _Fecha;
		
		private decimal _Monto;
		
		private string _Email;
		
		private string _FaturasSuscripcionIDs;
		
		private System.Nullable<int> _CanalID;
		
		private string _FacturaInsertadaDesde;
		
		private EntitySet<Transaccion> _Transaccions;
		
		private EntityRef<suscripcion> _suscripcion;
		
		private EntityRef<Canal> _Canal;

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Aprobado", DbType="Bit NOT NULL")]
		public bool Aprobado
		{
			get
			{
				return this._Aprobado;
			}
			set
			{
				if ((this._Aprobado != value))
				{
					this.SendPropertyChanging();
					this._Aprobado = value;
					this.SendPropertyChanged("Aprobado");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuscripcionID", DbType="Int NOT NULL")]
		public int SuscripcionID
		{
			get
			{
				return this._SuscripcionID;
			}
			set
			{
				if ((this._SuscripcionID != value))
				{
					if (this._suscripcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SuscripcionID = value;
					this.SendPropertyChanged("SuscripcionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadFacturaSuscripcion", DbType="Int NOT NULL")]
		public int CantidadFacturaSuscripcion
		{
			get
			{
				return this._CantidadFacturaSuscripcion;
			}
			set
			{
				if ((this._CantidadFacturaSuscripcion != value))
				{
					this.SendPropertyChanging();
					this._CantidadFacturaSuscripcion = value;
					this.SendPropertyChanged("CantidadFacturaSuscripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		public System.DateTime Fecha
		{
			get
			{
				return this._Fecha;
			}
			set
			{
				if ((this._Fecha != value))
				{
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Money NOT NULL")]
		public decimal Monto
		{
			get
			{
				return this._Monto;
			}
			set
			{
				if ((this._Monto != value))
				{
					this.SendPropertyChanging();
					this._Monto = value;
					this.SendPropertyChanged("Monto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="VarChar(100)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FaturasSuscripcionIDs", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string FaturasSuscripcionIDs
		{
			get
			{
				return this._FaturasSuscripcionIDs;
			}
			set
			{
				if ((this._FaturasSuscripcionIDs != value))
				{
					this.SendPropertyChanging();
					this._FaturasSuscripcionIDs = value;
					this.SendPropertyChanged("FaturasSuscripcionIDs");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanalID", DbType="Int")]
		public System.Nullable<int> CanalID
		{
			get
			{
				return this._CanalID;
			}
			set
			{
				if ((this._CanalID != value))
				{
					if (this._Canal.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CanalID = value;
					this.SendPropertyChanged("CanalID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaInsertadaDesde", DbType="VarChar(MAX)")]
		public string FacturaInsertadaDesde
		{
			get
			{
				return this._FacturaInsertadaDesde;
			}
			set
			{
				if ((this._FacturaInsertadaDesde != value))
				{
					this.SendPropertyChanging();
					this._FacturaInsertadaDesde = value;
					this.SendPropertyChanged("FacturaInsertadaDesde");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DetalleRegistroSuscripcion_Transaccion", Storage="_Transaccions", ThisKey="ID", OtherKey="DetalleRegistroSuscripcionID")]
		public EntitySet<Transaccion> Transaccions
		{
			get
			{
				return this._Transaccions;
			}
			set
			{
				this._Transaccions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="suscripcion_DetalleRegistroSuscripcion", Storage="_suscripcion", ThisKey="SuscripcionID", OtherKey="ID", IsForeignKey=true)]
		public suscripcion suscripcion
		{
			get
			{
				return this._suscripcion.Entity;
			}
			set
			{
				suscripcion previousValue = this._suscripcion.Entity;
				if (((previousValue != value) 
							|| (this._suscripcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._suscripcion.Entity = null;
						previousValue.DetalleRegistroSuscripcions.Remove(this);
					}
					this._suscripcion.Entity = value;
					if ((value != null))
					{
						value.DetalleRegistroSuscripcions.Add(this);
						this._SuscripcionID = value.ID;
					}
					else
					{
						this._SuscripcionID = default(int);
					}
					this.SendPropertyChanged("suscripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Canal_DetalleRegistroSuscripcion", Storage="_Canal", ThisKey="CanalID", OtherKey="ID", IsForeignKey=true)]
		public Canal Canal
		{
			get
			{
				return this._Canal.Entity;
			}
			set
			{
				Canal previousValue = this._Canal.Entity;
				if (((previousValue != value) 
							|| (this._Canal.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Canal.Entity = null;
						previousValue.DetalleRegistroSuscripcions.Remove(this);
					}
					this._Canal.Entity = value;
					if ((value != null))
					{
						value.DetalleRegistroSuscripcions.Add(this);
						this._CanalID = value.ID;
					}
					else
					{
						this._CanalID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Canal");
				}
			}
		}
		
		public DetalleRegistroSuscripcion()
		{
			this._Transaccions = new EntitySet<Transaccion>(new Action<Transaccion>(this.attach_Transaccions), new Action<Transaccion>(this.detach_Transaccions));
			this._suscripcion = default(EntityRef<suscripcion>);
			this._Canal = default(EntityRef<Canal>);
		}
		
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
		private void attach_Transaccions(Transaccion entity)
		{
			this.SendPropertyChanging();
			entity.DetalleRegistroSuscripcion = this;
		}
		
		private void detach_Transaccions(Transaccion entity)
		{
			this.SendPropertyChanging();
			entity.DetalleRegistroSuscripcion = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DisponibliddadSuscripcionEventoConsumidorTicket")]
	public class DisponibliddadSuscripcionEventoConsumidorTicket : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _DisponibliddadSuscripcionEventoConsumidorID;
		
		private int _TicketID;
		
		private int _ID;
		
		private bool _Descuento;
		
		private EntityRef<DisponibliddadSuscripcionEventoConsumidor> _DisponibliddadSuscripcionEventoConsumidor;
		
		private EntityRef<Ticket> _Ticket;

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DisponibliddadSuscripcionEventoConsumidorID", DbType="Int NOT NULL")]
		public int DisponibliddadSuscripcionEventoConsumidorID
		{
			get
			{
				return this._DisponibliddadSuscripcionEventoConsumidorID;
			}
			set
			{
				if ((this._DisponibliddadSuscripcionEventoConsumidorID != value))
				{
					if (this._DisponibliddadSuscripcionEventoConsumidor.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DisponibliddadSuscripcionEventoConsumidorID = value;
					this.SendPropertyChanged("DisponibliddadSuscripcionEventoConsumidorID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketID", DbType="Int NOT NULL")]
		public int TicketID
		{
			get
			{
				return this._TicketID;
			}
			set
			{
				if ((this._TicketID != value))
				{
					if (this._Ticket.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TicketID = value;
					this.SendPropertyChanged("TicketID");
				}
			}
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descuento", DbType="Bit NOT NULL")]
		public bool Descuento
		{
			get
			{
				return this._Descuento;
			}
			set
			{
				if ((this._Descuento != value))
				{
					this.SendPropertyChanging();
					this._Descuento = value;
					this.SendPropertyChanged("Descuento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DisponibliddadSuscripcionEventoConsumidor_DisponibliddadSuscripcionEventoConsumidorTicket", Storage="_DisponibliddadSuscripcionEventoConsumidor", ThisKey="DisponibliddadSuscripcionEventoConsumidorID", OtherKey="ID", IsForeignKey=true)]
		public DisponibliddadSuscripcionEventoConsumidor DisponibliddadSuscripcionEventoConsumidor
		{
			get
			{
				return this._DisponibliddadSuscripcionEventoConsumidor.Entity;
			}
			set
			{
				DisponibliddadSuscripcionEventoConsumidor previousValue = this._DisponibliddadSuscripcionEventoConsumidor.Entity;
				if (((previousValue != value) 
							|| (this._DisponibliddadSuscripcionEventoConsumidor.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._DisponibliddadSuscripcionEventoConsumidor.Entity = null;
						previousValue.DisponibliddadSuscripcionEventoConsumidorTickets.Remove(this);
					}
					this._DisponibliddadSuscripcionEventoConsumidor.Entity = value;
					if ((value != null))
					{
						value.DisponibliddadSuscripcionEventoConsumidorTickets.Add(this);
						this._DisponibliddadSuscripcionEventoConsumidorID = value.ID;
					}
					else
					{
						this._DisponibliddadSuscripcionEventoConsumidorID = default(int);
					}
					this.SendPropertyChanged("DisponibliddadSuscripcionEventoConsumidor");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Ticket_DisponibliddadSuscripcionEventoConsumidorTicket", Storage="_Ticket", ThisKey="TicketID", OtherKey="ID", IsForeignKey=true)]
		public Ticket Ticket
		{
			get
			{
				return this._Ticket.Entity;
			}
			set
			{
				Ticket previousValue = this._Ticket.Entity;
				if (((previousValue != value) 
							|| (this._Ticket.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Ticket.Entity = null;
						previousValue.DisponibliddadSuscripcionEventoConsumidorTickets.Remove(this);
					}
					this._Ticket.Entity = value;
					if ((value != null))
					{
						value.DisponibliddadSuscripcionEventoConsumidorTickets.Add(this);
						this._TicketID = value.ID;
					}
					else
					{
						this._TicketID = default(int);
					}
					this.SendPropertyChanged("Ticket");
				}
			}
		}
		
		public DisponibliddadSuscripcionEventoConsumidorTicket()
		{
			this._DisponibliddadSuscripcionEventoConsumidor = default(EntityRef<DisponibliddadSuscripcionEventoConsumidor>);
			this._Ticket = default(EntityRef<Ticket>);
		}
		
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PuestosCandado")]
	public class PuestosCandado : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _FuncionID;
		
		private int _PuestoID;
		
		private EntityRef<Puesto> _Puesto;
		
		private EntityRef<Funcion> _Funcion;

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuestoID", DbType="Int NOT NULL")]
		public int PuestoID
		{
			get
			{
				return this._PuestoID;
			}
			set
			{
				if ((this._PuestoID != value))
				{
					if (this._Puesto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PuestoID = value;
					this.SendPropertyChanged("PuestoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_PuestosCandado", Storage="_Puesto", ThisKey="PuestoID", OtherKey="ID", IsForeignKey=true)]
		public Puesto Puesto
		{
			get
			{
				return this._Puesto.Entity;
			}
			set
			{
				Puesto previousValue = this._Puesto.Entity;
				if (((previousValue != value) 
							|| (this._Puesto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Puesto.Entity = null;
						previousValue.PuestosCandados.Remove(this);
					}
					this._Puesto.Entity = value;
					if ((value != null))
					{
						value.PuestosCandados.Add(this);
						this._PuestoID = value.ID;
					}
					else
					{
						this._PuestoID = default(int);
					}
					this.SendPropertyChanged("Puesto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_PuestosCandado", Storage="_Funcion", ThisKey="FuncionID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.PuestosCandados.Remove(this);
					}
					this._Funcion.Entity = value;
					if ((value != null))
					{
						value.PuestosCandados.Add(this);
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
		
		public PuestosCandado()
		{
			this._Puesto = default(EntityRef<Puesto>);
			this._Funcion = default(EntityRef<Funcion>);
		}
		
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ControlAcceso_Funcion")]
	public class ControlAcceso_Funcion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private string _nombre;
		
		private string _fecha;
		
		private EntitySet<ControlAcceso_Codigo> _ControlAcceso_Codigos;

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nombre", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string nombre
		{
			get
			{
				return this._nombre;
			}
			set
			{
				if ((this._nombre != value))
				{
					this.SendPropertyChanging();
					this._nombre = value;
					this.SendPropertyChanged("nombre");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fecha", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string fecha
		{
			get
			{
				return this._fecha;
			}
			set
			{
				if ((this._fecha != value))
				{
					this.SendPropertyChanging();
					this._fecha = value;
					this.SendPropertyChanged("fecha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ControlAcceso_Funcion_ControlAcceso_Codigo", Storage="_ControlAcceso_Codigos", ThisKey="id", OtherKey="funcion_id")]
		public EntitySet<ControlAcceso_Codigo> ControlAcceso_Codigos
		{
			get
			{
				return this._ControlAcceso_Codigos;
			}
			set
			{
				this._ControlAcceso_Codigos.Assign(value);
			}
		}
		
		public ControlAcceso_Funcion()
		{
			this._ControlAcceso_Codigos = new EntitySet<ControlAcceso_Codigo>(new Action<ControlAcceso_Codigo>(this.attach_ControlAcceso_Codigos), new Action<ControlAcceso_Codigo>(this.detach_ControlAcceso_Codigos));
		}
		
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
		private void attach_ControlAcceso_Codigos(ControlAcceso_Codigo entity)
		{
			this.SendPropertyChanging();
			entity.ControlAcceso_Funcion = this;
		}
		
		private void detach_ControlAcceso_Codigos(ControlAcceso_Codigo entity)
		{
			this.SendPropertyChanging();
			entity.ControlAcceso_Funcion = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ControlAcceso_Codigo")]
	public class ControlAcceso_Codigo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _codigo;
		
		private bool _acceso;
		
		private string _fecha_ingreso;
		
		private int _funcion_id;
		
		private EntityRef<ControlAcceso_Funcion> _ControlAcceso_Funcion;

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_codigo", DbType="VarChar(20) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string codigo
		{
			get
			{
				return this._codigo;
			}
			set
			{
				if ((this._codigo != value))
				{
					this.SendPropertyChanging();
					this._codigo = value;
					this.SendPropertyChanged("codigo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_acceso", DbType="Bit NOT NULL")]
		public bool acceso
		{
			get
			{
				return this._acceso;
			}
			set
			{
				if ((this._acceso != value))
				{
					this.SendPropertyChanging();
					this._acceso = value;
					this.SendPropertyChanged("acceso");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fecha_ingreso", DbType="VarChar(50)")]
		public string fecha_ingreso
		{
			get
			{
				return this._fecha_ingreso;
			}
			set
			{
				if ((this._fecha_ingreso != value))
				{
					this.SendPropertyChanging();
					this._fecha_ingreso = value;
					this.SendPropertyChanged("fecha_ingreso");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_funcion_id", DbType="Int NOT NULL")]
		public int funcion_id
		{
			get
			{
				return this._funcion_id;
			}
			set
			{
				if ((this._funcion_id != value))
				{
					if (this._ControlAcceso_Funcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._funcion_id = value;
					this.SendPropertyChanged("funcion_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ControlAcceso_Funcion_ControlAcceso_Codigo", Storage="_ControlAcceso_Funcion", ThisKey="funcion_id", OtherKey="id", IsForeignKey=true)]
		public ControlAcceso_Funcion ControlAcceso_Funcion
		{
			get
			{
				return this._ControlAcceso_Funcion.Entity;
			}
			set
			{
				ControlAcceso_Funcion previousValue = this._ControlAcceso_Funcion.Entity;
				if (((previousValue != value) 
							|| (this._ControlAcceso_Funcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ControlAcceso_Funcion.Entity = null;
						previousValue.ControlAcceso_Codigos.Remove(this);
					}
					this._ControlAcceso_Funcion.Entity = value;
					if ((value != null))
					{
						value.ControlAcceso_Codigos.Add(this);
						this._funcion_id = value.id;
					}
					else
					{
						this._funcion_id = default(int);
					}
					this.SendPropertyChanged("ControlAcceso_Funcion");
				}
			}
		}
		
		public ControlAcceso_Codigo()
		{
			this._ControlAcceso_Funcion = default(EntityRef<ControlAcceso_Funcion>);
		}
		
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TicketFuncionAcceso")]
	public class TicketFuncionAcceso : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TicketID;
		
		private System.DateTime _Fecha;
		
		private int _FuncionID;
		
		private EntityRef<Funcion> _Funcion;
		
		private EntityRef<Ticket> _Ticket;

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int TicketID
		{
			get
			{
				return this._TicketID;
			}
			set
			{
				if ((this._TicketID != value))
				{
					if (this._Ticket.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TicketID = value;
					this.SendPropertyChanged("TicketID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		public System.DateTime Fecha
		{
			get
			{
				return this._Fecha;
			}
			set
			{
				if ((this._Fecha != value))
				{
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_TicketFuncionAcceso", Storage="_Funcion", ThisKey="FuncionID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.TicketFuncionAccesos.Remove(this);
					}
					this._Funcion.Entity = value;
					if ((value != null))
					{
						value.TicketFuncionAccesos.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Ticket_TicketFuncionAcceso", Storage="_Ticket", ThisKey="TicketID", OtherKey="ID", IsForeignKey=true)]
		public Ticket Ticket
		{
			get
			{
				return this._Ticket.Entity;
			}
			set
			{
				Ticket previousValue = this._Ticket.Entity;
				if (((previousValue != value) 
							|| (this._Ticket.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Ticket.Entity = null;
						previousValue.TicketFuncionAccesos.Remove(this);
					}
					this._Ticket.Entity = value;
					if ((value != null))
					{
						value.TicketFuncionAccesos.Add(this);
						this._TicketID = value.ID;
					}
					else
					{
						this._TicketID = default(int);
					}
					this.SendPropertyChanged("Ticket");
				}
			}
		}
		
		public TicketFuncionAcceso()
		{
			this._Funcion = default(EntityRef<Funcion>);
			this._Ticket = default(EntityRef<Ticket>);
		}
		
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
