namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DisponibliddadSuscripcionEventoConsumidor")]
	public partial class DisponibliddadSuscripcionEventoConsumidor : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _EventoID;
		
		private int _ID;
		
		private int _CantidadComprasPorSuscripcion;
		
		private int _CantidadComprasDescuento;
		
		private int _ConsumidorSuscripcionID;
		
		private int _CantidadComprasPorSuscripcionPermitidas;
		
		private int _CantidadComprasDescuentoPermitidas;
		
		private EntitySet<DisponibliddadSuscripcionEventoConsumidorTicket> _DisponibliddadSuscripcionEventoConsumidorTickets;
		
		private EntityRef<ConsumidorSuscripcion> _ConsumidorSuscripcion;
		
		private EntityRef<Evento> _Evento;
		
		#region Constructores

		public DisponibliddadSuscripcionEventoConsumidor()
		{
			this._DisponibliddadSuscripcionEventoConsumidorTickets = new EntitySet<DisponibliddadSuscripcionEventoConsumidorTicket>(new Action<DisponibliddadSuscripcionEventoConsumidorTicket>(this.attach_DisponibliddadSuscripcionEventoConsumidorTickets), new Action<DisponibliddadSuscripcionEventoConsumidorTicket>(this.detach_DisponibliddadSuscripcionEventoConsumidorTickets));
			this._ConsumidorSuscripcion = default(EntityRef<ConsumidorSuscripcion>);
			this._Evento = default(EntityRef<Evento>);
			OnCreated();
		}

		#endregion

		#region Propiedades

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoID", DbType="Int NOT NULL")]
		public int EventoID
		{
			get
			{
				return this._EventoID;
			}
			set
			{
				if ((this._EventoID != value))
				{
					if (this._Evento.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnEventoIDChanging(value);
					this.SendPropertyChanging();
					this._EventoID = value;
					this.SendPropertyChanged("EventoID");
					this.OnEventoIDChanged();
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
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadComprasPorSuscripcion", DbType="Int NOT NULL")]
		public int CantidadComprasPorSuscripcion
		{
			get
			{
				return this._CantidadComprasPorSuscripcion;
			}
			set
			{
				if ((this._CantidadComprasPorSuscripcion != value))
				{
					this.OnCantidadComprasPorSuscripcionChanging(value);
					this.SendPropertyChanging();
					this._CantidadComprasPorSuscripcion = value;
					this.SendPropertyChanged("CantidadComprasPorSuscripcion");
					this.OnCantidadComprasPorSuscripcionChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadComprasDescuento", DbType="Int NOT NULL")]
		public int CantidadComprasDescuento
		{
			get
			{
				return this._CantidadComprasDescuento;
			}
			set
			{
				if ((this._CantidadComprasDescuento != value))
				{
					this.OnCantidadComprasDescuentoChanging(value);
					this.SendPropertyChanging();
					this._CantidadComprasDescuento = value;
					this.SendPropertyChanged("CantidadComprasDescuento");
					this.OnCantidadComprasDescuentoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConsumidorSuscripcionID", DbType="Int NOT NULL")]
		public int ConsumidorSuscripcionID
		{
			get
			{
				return this._ConsumidorSuscripcionID;
			}
			set
			{
				if ((this._ConsumidorSuscripcionID != value))
				{
					if (this._ConsumidorSuscripcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnConsumidorSuscripcionIDChanging(value);
					this.SendPropertyChanging();
					this._ConsumidorSuscripcionID = value;
					this.SendPropertyChanged("ConsumidorSuscripcionID");
					this.OnConsumidorSuscripcionIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadComprasPorSuscripcionPermitidas", DbType="Int NOT NULL")]
		public int CantidadComprasPorSuscripcionPermitidas
		{
			get
			{
				return this._CantidadComprasPorSuscripcionPermitidas;
			}
			set
			{
				if ((this._CantidadComprasPorSuscripcionPermitidas != value))
				{
					this.OnCantidadComprasPorSuscripcionPermitidasChanging(value);
					this.SendPropertyChanging();
					this._CantidadComprasPorSuscripcionPermitidas = value;
					this.SendPropertyChanged("CantidadComprasPorSuscripcionPermitidas");
					this.OnCantidadComprasPorSuscripcionPermitidasChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadComprasDescuentoPermitidas", DbType="Int NOT NULL")]
		public int CantidadComprasDescuentoPermitidas
		{
			get
			{
				return this._CantidadComprasDescuentoPermitidas;
			}
			set
			{
				if ((this._CantidadComprasDescuentoPermitidas != value))
				{
					this.OnCantidadComprasDescuentoPermitidasChanging(value);
					this.SendPropertyChanging();
					this._CantidadComprasDescuentoPermitidas = value;
					this.SendPropertyChanged("CantidadComprasDescuentoPermitidas");
					this.OnCantidadComprasDescuentoPermitidasChanged();
				}
			}
		}

		#endregion

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DisponibliddadSuscripcionEventoConsumidor_DisponibliddadSuscripcionEventoConsumidorTicket", Storage="_DisponibliddadSuscripcionEventoConsumidorTickets", ThisKey="ID", OtherKey="DisponibliddadSuscripcionEventoConsumidorID")]
		public EntitySet<DisponibliddadSuscripcionEventoConsumidorTicket> DisponibliddadSuscripcionEventoConsumidorTickets
		{
			get
			{
				return this._DisponibliddadSuscripcionEventoConsumidorTickets;
			}
			set
			{
				this._DisponibliddadSuscripcionEventoConsumidorTickets.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ConsumidorSuscripcion_DisponibliddadSuscripcionEventoConsumidor", Storage="_ConsumidorSuscripcion", ThisKey="ConsumidorSuscripcionID", OtherKey="ID", IsForeignKey=true)]
		public ConsumidorSuscripcion ConsumidorSuscripcion
		{
			get
			{
				return this._ConsumidorSuscripcion.Entity;
			}
			set
			{
				ConsumidorSuscripcion previousValue = this._ConsumidorSuscripcion.Entity;
				if (((previousValue != value) 
							|| (this._ConsumidorSuscripcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ConsumidorSuscripcion.Entity = null;
						previousValue.DisponibliddadSuscripcionEventoConsumidors.Remove(this);
					}
					this._ConsumidorSuscripcion.Entity = value;
					if ((value != null))
					{
						value.DisponibliddadSuscripcionEventoConsumidors.Add(this);
						this._ConsumidorSuscripcionID = value.ID;
					}
					else
					{
						this._ConsumidorSuscripcionID = default(int);
					}
					this.SendPropertyChanged("ConsumidorSuscripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Evento_DisponibliddadSuscripcionEventoConsumidor", Storage="_Evento", ThisKey="EventoID", OtherKey="ID", IsForeignKey=true)]
		public Evento Evento
		{
			get
			{
				return this._Evento.Entity;
			}
			set
			{
				Evento previousValue = this._Evento.Entity;
				if (((previousValue != value) 
							|| (this._Evento.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Evento.Entity = null;
						previousValue.DisponibliddadSuscripcionEventoConsumidors.Remove(this);
					}
					this._Evento.Entity = value;
					if ((value != null))
					{
						value.DisponibliddadSuscripcionEventoConsumidors.Add(this);
						this._EventoID = value.ID;
					}
					else
					{
						this._EventoID = default(int);
					}
					this.SendPropertyChanged("Evento");
				}
			}
		}

		#region UnfoldMethod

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
		
		#endregion

		private void attach_DisponibliddadSuscripcionEventoConsumidorTickets(DisponibliddadSuscripcionEventoConsumidorTicket entity)
		{
			this.SendPropertyChanging();
			entity.DisponibliddadSuscripcionEventoConsumidor = this;
		}
		
		private void detach_DisponibliddadSuscripcionEventoConsumidorTickets(DisponibliddadSuscripcionEventoConsumidorTicket entity)
		{
			this.SendPropertyChanging();
			entity.DisponibliddadSuscripcionEventoConsumidor = null;
		}

		#region Metodos

		partial void OnCreated();
		
		partial void OnEventoIDChanging(int value);
		
		partial void OnEventoIDChanged();
		
		partial void OnIDChanging(int value);
		
		partial void OnIDChanged();
		
		partial void OnCantidadComprasPorSuscripcionChanging(int value);
		
		partial void OnCantidadComprasPorSuscripcionChanged();
		
		partial void OnCantidadComprasDescuentoChanging(int value);
		
		partial void OnCantidadComprasDescuentoChanged();
		
		partial void OnConsumidorSuscripcionIDChanging(int value);
		
		partial void OnConsumidorSuscripcionIDChanged();
		
		partial void OnCantidadComprasPorSuscripcionPermitidasChanging(int value);
		
		partial void OnCantidadComprasPorSuscripcionPermitidasChanged();
		
		partial void OnCantidadComprasDescuentoPermitidasChanging(int value);
		
		partial void OnCantidadComprasDescuentoPermitidasChanged();

		#endregion
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FuncionSuscripcion")]
	public partial class FuncionSuscripcion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _EventoSuscripcionID;
		
		private int _FuncionID;
		
		private int _DescuentoTicketAdicional;
		
		private bool _Porcentual;
		
		private System.Nullable<int> _DescuentoZonaID;
		
		private System.Nullable<int> _DescuentoSeccionID;
		
		private bool _DescuentoFuncion;
		
		private int _StatusID;
		
		private System.Nullable<int> _PromocodeID;
		
		private EntityRef<EventoSuscripcion> _EventoSuscripcion;
		
		private EntityRef<PromoCode> _PromoCode;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Seccion> _Seccion;
		
		private EntityRef<Zona> _Zona;
		
		private EntityRef<Funcion> _Funcion;
		
		#region Constructores

		public FuncionSuscripcion()
		{
			this._EventoSuscripcion = default(EntityRef<EventoSuscripcion>);
			this._PromoCode = default(EntityRef<PromoCode>);
			this._Status = default(EntityRef<Status>);
			this._Seccion = default(EntityRef<Seccion>);
			this._Zona = default(EntityRef<Zona>);
			this._Funcion = default(EntityRef<Funcion>);
			OnCreated();
		}

		#endregion

		#region Propiedades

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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoSuscripcionID", DbType="Int NOT NULL")]
		public int EventoSuscripcionID
		{
			get
			{
				return this._EventoSuscripcionID;
			}
			set
			{
				if ((this._EventoSuscripcionID != value))
				{
					if (this._EventoSuscripcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnEventoSuscripcionIDChanging(value);
					this.SendPropertyChanging();
					this._EventoSuscripcionID = value;
					this.SendPropertyChanged("EventoSuscripcionID");
					this.OnEventoSuscripcionIDChanged();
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
					this.OnFuncionIDChanging(value);
					this.SendPropertyChanging();
					this._FuncionID = value;
					this.SendPropertyChanged("FuncionID");
					this.OnFuncionIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescuentoTicketAdicional", DbType="Int NOT NULL")]
		public int DescuentoTicketAdicional
		{
			get
			{
				return this._DescuentoTicketAdicional;
			}
			set
			{
				if ((this._DescuentoTicketAdicional != value))
				{
					this.OnDescuentoTicketAdicionalChanging(value);
					this.SendPropertyChanging();
					this._DescuentoTicketAdicional = value;
					this.SendPropertyChanged("DescuentoTicketAdicional");
					this.OnDescuentoTicketAdicionalChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Porcentual", DbType="Bit NOT NULL")]
		public bool Porcentual
		{
			get
			{
				return this._Porcentual;
			}
			set
			{
				if ((this._Porcentual != value))
				{
					this.OnPorcentualChanging(value);
					this.SendPropertyChanging();
					this._Porcentual = value;
					this.SendPropertyChanged("Porcentual");
					this.OnPorcentualChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescuentoZonaID", DbType="Int")]
		public System.Nullable<int> DescuentoZonaID
		{
			get
			{
				return this._DescuentoZonaID;
			}
			set
			{
				if ((this._DescuentoZonaID != value))
				{
					if (this._Zona.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDescuentoZonaIDChanging(value);
					this.SendPropertyChanging();
					this._DescuentoZonaID = value;
					this.SendPropertyChanged("DescuentoZonaID");
					this.OnDescuentoZonaIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescuentoSeccionID", DbType="Int")]
		public System.Nullable<int> DescuentoSeccionID
		{
			get
			{
				return this._DescuentoSeccionID;
			}
			set
			{
				if ((this._DescuentoSeccionID != value))
				{
					if (this._Seccion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDescuentoSeccionIDChanging(value);
					this.SendPropertyChanging();
					this._DescuentoSeccionID = value;
					this.SendPropertyChanged("DescuentoSeccionID");
					this.OnDescuentoSeccionIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescuentoFuncion", DbType="Bit NOT NULL")]
		public bool DescuentoFuncion
		{
			get
			{
				return this._DescuentoFuncion;
			}
			set
			{
				if ((this._DescuentoFuncion != value))
				{
					this.OnDescuentoFuncionChanging(value);
					this.SendPropertyChanging();
					this._DescuentoFuncion = value;
					this.SendPropertyChanged("DescuentoFuncion");
					this.OnDescuentoFuncionChanged();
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PromocodeID", DbType="Int")]
		public System.Nullable<int> PromocodeID
		{
			get
			{
				return this._PromocodeID;
			}
			set
			{
				if ((this._PromocodeID != value))
				{
					if (this._PromoCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnPromocodeIDChanging(value);
					this.SendPropertyChanging();
					this._PromocodeID = value;
					this.SendPropertyChanged("PromocodeID");
					this.OnPromocodeIDChanged();
				}
			}
		}

		#endregion

		#region Propiedades Extensivas

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="EventoSuscripcion_FuncionSuscripcion", Storage="_EventoSuscripcion", ThisKey="EventoSuscripcionID", OtherKey="ID", IsForeignKey=true)]
		public EventoSuscripcion EventoSuscripcion
		{
			get
			{
				return this._EventoSuscripcion.Entity;
			}
			set
			{
				EventoSuscripcion previousValue = this._EventoSuscripcion.Entity;
				if (((previousValue != value) 
							|| (this._EventoSuscripcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._EventoSuscripcion.Entity = null;
						previousValue.FuncionSuscripcions.Remove(this);
					}
					this._EventoSuscripcion.Entity = value;
					if ((value != null))
					{
						value.FuncionSuscripcions.Add(this);
						this._EventoSuscripcionID = value.ID;
					}
					else
					{
						this._EventoSuscripcionID = default(int);
					}
					this.SendPropertyChanged("EventoSuscripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PromoCode_FuncionSuscripcion", Storage="_PromoCode", ThisKey="PromocodeID", OtherKey="ID", IsForeignKey=true)]
		public PromoCode PromoCode
		{
			get
			{
				return this._PromoCode.Entity;
			}
			set
			{
				PromoCode previousValue = this._PromoCode.Entity;
				if (((previousValue != value) 
							|| (this._PromoCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._PromoCode.Entity = null;
						previousValue.FuncionSuscripcions.Remove(this);
					}
					this._PromoCode.Entity = value;
					if ((value != null))
					{
						value.FuncionSuscripcions.Add(this);
						this._PromocodeID = value.ID;
					}
					else
					{
						this._PromocodeID = default(Nullable<int>);
					}
					this.SendPropertyChanged("PromoCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_FuncionSuscripcion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.FuncionSuscripcions.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.FuncionSuscripcions.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Seccion_FuncionSuscripcion", Storage="_Seccion", ThisKey="DescuentoSeccionID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.FuncionSuscripcions.Remove(this);
					}
					this._Seccion.Entity = value;
					if ((value != null))
					{
						value.FuncionSuscripcions.Add(this);
						this._DescuentoSeccionID = value.ID;
					}
					else
					{
						this._DescuentoSeccionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Seccion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Zona_FuncionSuscripcion", Storage="_Zona", ThisKey="DescuentoZonaID", OtherKey="ID", IsForeignKey=true)]
		public Zona Zona
		{
			get
			{
				return this._Zona.Entity;
			}
			set
			{
				Zona previousValue = this._Zona.Entity;
				if (((previousValue != value) 
							|| (this._Zona.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Zona.Entity = null;
						previousValue.FuncionSuscripcions.Remove(this);
					}
					this._Zona.Entity = value;
					if ((value != null))
					{
						value.FuncionSuscripcions.Add(this);
						this._DescuentoZonaID = value.ID;
					}
					else
					{
						this._DescuentoZonaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Zona");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_FuncionSuscripcion", Storage="_Funcion", ThisKey="FuncionID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.FuncionSuscripcions.Remove(this);
					}
					this._Funcion.Entity = value;
					if ((value != null))
					{
						value.FuncionSuscripcions.Add(this);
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

		#endregion

		#region UnfoldMethod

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
		
		#endregion

		#region Metodos

		partial void OnCreated();
		
		partial void OnIDChanging(int value);
		
		partial void OnIDChanged();
		
		partial void OnEventoSuscripcionIDChanging(int value);
		
		partial void OnEventoSuscripcionIDChanged();
		
		partial void OnFuncionIDChanging(int value);
		
		partial void OnFuncionIDChanged();
		
		partial void OnDescuentoTicketAdicionalChanging(int value);
		
		partial void OnDescuentoTicketAdicionalChanged();
		
		partial void OnPorcentualChanging(bool value);
		
		partial void OnPorcentualChanged();
		
		partial void OnDescuentoZonaIDChanging(System.Nullable<int> value);
		
		partial void OnDescuentoZonaIDChanged();
		
		partial void OnDescuentoSeccionIDChanging(System.Nullable<int> value);
		
		partial void OnDescuentoSeccionIDChanged();
		
		partial void OnDescuentoFuncionChanging(bool value);
		
		partial void OnDescuentoFuncionChanged();
		
		partial void OnStatusIDChanging(int value);
		
		partial void OnStatusIDChanged();
		
		partial void OnPromocodeIDChanging(System.Nullable<int> value);
		
		partial void OnPromocodeIDChanged();

		#endregion
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TokenCompra")]
	public partial class TokenCompra : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Token;
		
		private System.DateTime _Fecha;
		
		private int _ID;
		
		#region Constructores

		public TokenCompra()
		{
			OnCreated();
		}

		#endregion

		#region Propiedades

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Token", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string Token
		{
			get
			{
				return this._Token;
			}
			set
			{
				if ((this._Token != value))
				{
					this.OnTokenChanging(value);
					this.SendPropertyChanging();
					this._Token = value;
					this.SendPropertyChanged("Token");
					this.OnTokenChanged();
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
					this.OnFechaChanging(value);
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
					this.OnFechaChanged();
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
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}

		#endregion

		#region UnfoldMethod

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
		
		#endregion

		#region Metodos

		partial void OnCreated();
		
		partial void OnTokenChanging(string value);
		
		partial void OnTokenChanged();
		
		partial void OnFechaChanging(System.DateTime value);
		
		partial void OnFechaChanged();
		
		partial void OnIDChanging(int value);
		
		partial void OnIDChanged();

		#endregion
	}
}
#pragma warning restore 1591
