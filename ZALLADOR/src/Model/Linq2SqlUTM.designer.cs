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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DetalleRegistro")]
	public partial class DetalleRegistro : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private bool _Aprobado;
		
		private System.Nullable<int> _FuncionID;
		
		private int _CantidadTickets;
		
		private System.DateTime _Fecha;
		
		private decimal _Monto;
		
		private string _Email;
		
		private string _Tickets;
		
		private System.Nullable<int> _CanalID;
		
		private System.Nullable<int> _FuncionOrganizacionDonacionID;
		
		private decimal _MontoDonacion;
		
		private decimal _MontoTickets;
		
		private System.Nullable<int> _CodigoFuncionCodeID;
		
		private decimal _MontoDescuentoPromoCode;
		
		private string _FacturaInsertadaDesde;
		
		private System.Nullable<int> _MembresiaID;
		
		private string _TrazaError;
		
		private string _TrazaAdicional;
		
		private string _TokenTransbank;
		
		private string _TrazaID;
		
		private System.Nullable<decimal> _MontoUsd;
		
		private System.Nullable<decimal> _MontoConversion;
		
		private System.Nullable<int> _SkinOrganizacionDonacionID;

        private string _DniCliente;

        private EntitySet<Transaccion> _Transaccions;
		
		private EntityRef<Canal> _Canal;
		
		private EntityRef<Code> _Code;
		
		private EntityRef<FuncionOrganizacionDonacion> _FuncionOrganizacionDonacion;
		
		private EntityRef<Membresia> _Membresia;
		
		private EntityRef<SkinOrganizacionDonacion> _SkinOrganizacionDonacion;
		
		private EntityRef<Funcion> _Funcion;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnIDChanging(int value);
    partial void OnIDChanged();
    partial void OnAprobadoChanging(bool value);
    partial void OnAprobadoChanged();
    partial void OnFuncionIDChanging(System.Nullable<int> value);
    partial void OnFuncionIDChanged();
    partial void OnCantidadTicketsChanging(int value);
    partial void OnCantidadTicketsChanged();
    partial void OnFechaChanging(System.DateTime value);
    partial void OnFechaChanged();
    partial void OnMontoChanging(decimal value);
    partial void OnMontoChanged();
    partial void OnEmailChanging(string value);
    partial void OnEmailChanged();
    partial void OnTicketsChanging(string value);
    partial void OnTicketsChanged();
    partial void OnCanalIDChanging(System.Nullable<int> value);
    partial void OnCanalIDChanged();
    partial void OnFuncionOrganizacionDonacionIDChanging(System.Nullable<int> value);
    partial void OnFuncionOrganizacionDonacionIDChanged();
    partial void OnMontoDonacionChanging(decimal value);
    partial void OnMontoDonacionChanged();
    partial void OnMontoTicketsChanging(decimal value);
    partial void OnMontoTicketsChanged();
    partial void OnCodigoFuncionCodeIDChanging(System.Nullable<int> value);
    partial void OnCodigoFuncionCodeIDChanged();
    partial void OnMontoDescuentoPromoCodeChanging(decimal value);
    partial void OnMontoDescuentoPromoCodeChanged();
    partial void OnFacturaInsertadaDesdeChanging(string value);
    partial void OnFacturaInsertadaDesdeChanged();
    partial void OnMembresiaIDChanging(System.Nullable<int> value);
    partial void OnMembresiaIDChanged();
    partial void OnTrazaErrorChanging(string value);
    partial void OnTrazaErrorChanged();
    partial void OnTrazaAdicionalChanging(string value);
    partial void OnTrazaAdicionalChanged();
    partial void OnTokenTransbankChanging(string value);
    partial void OnTokenTransbankChanged();
    partial void OnTrazaIDChanging(string value);
    partial void OnTrazaIDChanged();
    partial void OnMontoUsdChanging(System.Nullable<decimal> value);
    partial void OnMontoUsdChanged();
    partial void OnMontoConversionChanging(System.Nullable<decimal> value);
    partial void OnMontoConversionChanged();
    partial void OnSkinOrganizacionDonacionIDChanging(System.Nullable<int> value);
    partial void OnSkinOrganizacionDonacionIDChanged();
    partial void OnDniClienteChanging(string value);
    partial void OnDniClienteChanged();
    #endregion
		
		public DetalleRegistro()
		{
			this._Transaccions = new EntitySet<Transaccion>(new Action<Transaccion>(this.attach_Transaccions), new Action<Transaccion>(this.detach_Transaccions));
			this._Canal = default(EntityRef<Canal>);
			this._Code = default(EntityRef<Code>);
			this._FuncionOrganizacionDonacion = default(EntityRef<FuncionOrganizacionDonacion>);
			this._Membresia = default(EntityRef<Membresia>);
			this._SkinOrganizacionDonacion = default(EntityRef<SkinOrganizacionDonacion>);
			this._Funcion = default(EntityRef<Funcion>);
			OnCreated();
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
					this.OnAprobadoChanging(value);
					this.SendPropertyChanging();
					this._Aprobado = value;
					this.SendPropertyChanged("Aprobado");
					this.OnAprobadoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int")]
		public System.Nullable<int> FuncionID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadTickets", DbType="Int NOT NULL")]
		public int CantidadTickets
		{
			get
			{
				return this._CantidadTickets;
			}
			set
			{
				if ((this._CantidadTickets != value))
				{
					this.OnCantidadTicketsChanging(value);
					this.SendPropertyChanging();
					this._CantidadTickets = value;
					this.SendPropertyChanged("CantidadTickets");
					this.OnCantidadTicketsChanged();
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
					this.OnMontoChanging(value);
					this.SendPropertyChanging();
					this._Monto = value;
					this.SendPropertyChanged("Monto");
					this.OnMontoChanged();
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
					this.OnEmailChanging(value);
					this.SendPropertyChanging();
					this._Email = value;
					this.SendPropertyChanged("Email");
					this.OnEmailChanged();
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tickets", DbType="VarChar(MAX)")]
		public string Tickets
		{
			get
			{
				return this._Tickets;
			}
			set
			{
				if ((this._Tickets != value))
				{
					this.OnTicketsChanging(value);
					this.SendPropertyChanging();
					this._Tickets = value;
					this.SendPropertyChanged("Tickets");
					this.OnTicketsChanged();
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
					this.OnCanalIDChanging(value);
					this.SendPropertyChanging();
					this._CanalID = value;
					this.SendPropertyChanged("CanalID");
					this.OnCanalIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionOrganizacionDonacionID", DbType="Int")]
		public System.Nullable<int> FuncionOrganizacionDonacionID
		{
			get
			{
				return this._FuncionOrganizacionDonacionID;
			}
			set
			{
				if ((this._FuncionOrganizacionDonacionID != value))
				{
					if (this._FuncionOrganizacionDonacion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFuncionOrganizacionDonacionIDChanging(value);
					this.SendPropertyChanging();
					this._FuncionOrganizacionDonacionID = value;
					this.SendPropertyChanged("FuncionOrganizacionDonacionID");
					this.OnFuncionOrganizacionDonacionIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoDonacion", DbType="Money NOT NULL")]
		public decimal MontoDonacion
		{
			get
			{
				return this._MontoDonacion;
			}
			set
			{
				if ((this._MontoDonacion != value))
				{
					this.OnMontoDonacionChanging(value);
					this.SendPropertyChanging();
					this._MontoDonacion = value;
					this.SendPropertyChanged("MontoDonacion");
					this.OnMontoDonacionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoTickets", DbType="Money NOT NULL")]
		public decimal MontoTickets
		{
			get
			{
				return this._MontoTickets;
			}
			set
			{
				if ((this._MontoTickets != value))
				{
					this.OnMontoTicketsChanging(value);
					this.SendPropertyChanging();
					this._MontoTickets = value;
					this.SendPropertyChanged("MontoTickets");
					this.OnMontoTicketsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodigoFuncionCodeID", DbType="Int")]
		public System.Nullable<int> CodigoFuncionCodeID
		{
			get
			{
				return this._CodigoFuncionCodeID;
			}
			set
			{
				if ((this._CodigoFuncionCodeID != value))
				{
					if (this._Code.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCodigoFuncionCodeIDChanging(value);
					this.SendPropertyChanging();
					this._CodigoFuncionCodeID = value;
					this.SendPropertyChanged("CodigoFuncionCodeID");
					this.OnCodigoFuncionCodeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoDescuentoPromoCode", DbType="Money NOT NULL")]
		public decimal MontoDescuentoPromoCode
		{
			get
			{
				return this._MontoDescuentoPromoCode;
			}
			set
			{
				if ((this._MontoDescuentoPromoCode != value))
				{
					this.OnMontoDescuentoPromoCodeChanging(value);
					this.SendPropertyChanging();
					this._MontoDescuentoPromoCode = value;
					this.SendPropertyChanged("MontoDescuentoPromoCode");
					this.OnMontoDescuentoPromoCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaInsertadaDesde", DbType="VarChar(50)")]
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
					this.OnFacturaInsertadaDesdeChanging(value);
					this.SendPropertyChanging();
					this._FacturaInsertadaDesde = value;
					this.SendPropertyChanged("FacturaInsertadaDesde");
					this.OnFacturaInsertadaDesdeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MembresiaID", DbType="Int")]
		public System.Nullable<int> MembresiaID
		{
			get
			{
				return this._MembresiaID;
			}
			set
			{
				if ((this._MembresiaID != value))
				{
					if (this._Membresia.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnMembresiaIDChanging(value);
					this.SendPropertyChanging();
					this._MembresiaID = value;
					this.SendPropertyChanged("MembresiaID");
					this.OnMembresiaIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrazaError", DbType="VarChar(MAX)")]
		public string TrazaError
		{
			get
			{
				return this._TrazaError;
			}
			set
			{
				if ((this._TrazaError != value))
				{
					this.OnTrazaErrorChanging(value);
					this.SendPropertyChanging();
					this._TrazaError = value;
					this.SendPropertyChanged("TrazaError");
					this.OnTrazaErrorChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrazaAdicional", DbType="VarChar(MAX)")]
		public string TrazaAdicional
		{
			get
			{
				return this._TrazaAdicional;
			}
			set
			{
				if ((this._TrazaAdicional != value))
				{
					this.OnTrazaAdicionalChanging(value);
					this.SendPropertyChanging();
					this._TrazaAdicional = value;
					this.SendPropertyChanged("TrazaAdicional");
					this.OnTrazaAdicionalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TokenTransbank", DbType="VarChar(MAX)")]
		public string TokenTransbank
		{
			get
			{
				return this._TokenTransbank;
			}
			set
			{
				if ((this._TokenTransbank != value))
				{
					this.OnTokenTransbankChanging(value);
					this.SendPropertyChanging();
					this._TokenTransbank = value;
					this.SendPropertyChanged("TokenTransbank");
					this.OnTokenTransbankChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrazaID", DbType="VarChar(MAX)")]
		public string TrazaID
		{
			get
			{
				return this._TrazaID;
			}
			set
			{
				if ((this._TrazaID != value))
				{
					this.OnTrazaIDChanging(value);
					this.SendPropertyChanging();
					this._TrazaID = value;
					this.SendPropertyChanged("TrazaID");
					this.OnTrazaIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoUsd", DbType="Money")]
		public System.Nullable<decimal> MontoUsd
		{
			get
			{
				return this._MontoUsd;
			}
			set
			{
				if ((this._MontoUsd != value))
				{
					this.OnMontoUsdChanging(value);
					this.SendPropertyChanging();
					this._MontoUsd = value;
					this.SendPropertyChanged("MontoUsd");
					this.OnMontoUsdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoConversion", DbType="Money")]
		public System.Nullable<decimal> MontoConversion
		{
			get
			{
				return this._MontoConversion;
			}
			set
			{
				if ((this._MontoConversion != value))
				{
					this.OnMontoConversionChanging(value);
					this.SendPropertyChanging();
					this._MontoConversion = value;
					this.SendPropertyChanged("MontoConversion");
					this.OnMontoConversionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkinOrganizacionDonacionID", DbType="Int")]
		public System.Nullable<int> SkinOrganizacionDonacionID
		{
			get
			{
				return this._SkinOrganizacionDonacionID;
			}
			set
			{
				if ((this._SkinOrganizacionDonacionID != value))
				{
					if (this._SkinOrganizacionDonacion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnSkinOrganizacionDonacionIDChanging(value);
					this.SendPropertyChanging();
					this._SkinOrganizacionDonacionID = value;
					this.SendPropertyChanged("SkinOrganizacionDonacionID");
					this.OnSkinOrganizacionDonacionIDChanged();
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DniCliente", DbType = "VarChar(MAX)")]
        public string DniCliente
        {
            get
            {
                return this._DniCliente;
            }
            set
            {
                if ((this._DniCliente != value))
                {
                    this.OnDniClienteChanging(value);
                    this.SendPropertyChanging();
                    this._DniCliente = value;
                    this.SendPropertyChanged("DniCliente");
                    this.OnDniClienteChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="DetalleRegistro_Transaccion", Storage="_Transaccions", ThisKey="ID", OtherKey="DetalleRegistroID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Canal_DetalleRegistro", Storage="_Canal", ThisKey="CanalID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.DetalleRegistros.Remove(this);
					}
					this._Canal.Entity = value;
					if ((value != null))
					{
						value.DetalleRegistros.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Code_DetalleRegistro", Storage="_Code", ThisKey="CodigoFuncionCodeID", OtherKey="ID", IsForeignKey=true)]
		public Code Code
		{
			get
			{
				return this._Code.Entity;
			}
			set
			{
				Code previousValue = this._Code.Entity;
				if (((previousValue != value) 
							|| (this._Code.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Code.Entity = null;
						previousValue.DetalleRegistros.Remove(this);
					}
					this._Code.Entity = value;
					if ((value != null))
					{
						value.DetalleRegistros.Add(this);
						this._CodigoFuncionCodeID = value.ID;
					}
					else
					{
						this._CodigoFuncionCodeID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Code");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FuncionOrganizacionDonacion_DetalleRegistro", Storage="_FuncionOrganizacionDonacion", ThisKey="FuncionOrganizacionDonacionID", OtherKey="ID", IsForeignKey=true)]
		public FuncionOrganizacionDonacion FuncionOrganizacionDonacion
		{
			get
			{
				return this._FuncionOrganizacionDonacion.Entity;
			}
			set
			{
				FuncionOrganizacionDonacion previousValue = this._FuncionOrganizacionDonacion.Entity;
				if (((previousValue != value) 
							|| (this._FuncionOrganizacionDonacion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._FuncionOrganizacionDonacion.Entity = null;
						previousValue.DetalleRegistros.Remove(this);
					}
					this._FuncionOrganizacionDonacion.Entity = value;
					if ((value != null))
					{
						value.DetalleRegistros.Add(this);
						this._FuncionOrganizacionDonacionID = value.ID;
					}
					else
					{
						this._FuncionOrganizacionDonacionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("FuncionOrganizacionDonacion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Membresia_DetalleRegistro", Storage="_Membresia", ThisKey="MembresiaID", OtherKey="ID", IsForeignKey=true)]
		public Membresia Membresia
		{
			get
			{
				return this._Membresia.Entity;
			}
			set
			{
				Membresia previousValue = this._Membresia.Entity;
				if (((previousValue != value) 
							|| (this._Membresia.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Membresia.Entity = null;
						previousValue.DetalleRegistros.Remove(this);
					}
					this._Membresia.Entity = value;
					if ((value != null))
					{
						value.DetalleRegistros.Add(this);
						this._MembresiaID = value.ID;
					}
					else
					{
						this._MembresiaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Membresia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SkinOrganizacionDonacion_DetalleRegistro", Storage="_SkinOrganizacionDonacion", ThisKey="SkinOrganizacionDonacionID", OtherKey="ID", IsForeignKey=true)]
		public SkinOrganizacionDonacion SkinOrganizacionDonacion
		{
			get
			{
				return this._SkinOrganizacionDonacion.Entity;
			}
			set
			{
				SkinOrganizacionDonacion previousValue = this._SkinOrganizacionDonacion.Entity;
				if (((previousValue != value) 
							|| (this._SkinOrganizacionDonacion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._SkinOrganizacionDonacion.Entity = null;
						previousValue.DetalleRegistros.Remove(this);
					}
					this._SkinOrganizacionDonacion.Entity = value;
					if ((value != null))
					{
						value.DetalleRegistros.Add(this);
						this._SkinOrganizacionDonacionID = value.ID;
					}
					else
					{
						this._SkinOrganizacionDonacionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("SkinOrganizacionDonacion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_DetalleRegistro", Storage="_Funcion", ThisKey="FuncionID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.DetalleRegistros.Remove(this);
					}
					this._Funcion.Entity = value;
					if ((value != null))
					{
						value.DetalleRegistros.Add(this);
						this._FuncionID = value.ID;
					}
					else
					{
						this._FuncionID = default(Nullable<int>);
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
		
		private void attach_Transaccions(Transaccion entity)
		{
			this.SendPropertyChanging();
			entity.DetalleRegistro = this;
		}
		
		private void detach_Transaccions(Transaccion entity)
		{
			this.SendPropertyChanging();
			entity.DetalleRegistro = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.BannerPais")]
	public partial class BannerPai : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _EventoNombre;
		
		private string _TextoPrincipal;
		
		private string _TextoSecundario;
		
		private string _Posicion;
		
		private string _NombreBanner;
		
		private bool _Boton;
		
		private string _BotonUrl;
		
		private System.DateTime _FechaInicio;
		
		private System.DateTime _FechaFin;
		
		private string _TimeZone;
		
		private int _PaisID;

        private int _Orden;

        private string _TextoBoton;

        private EntityRef<Region> _Region;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnIDChanging(int value);
    partial void OnIDChanged();
    partial void OnEventoNombreChanging(string value);
    partial void OnEventoNombreChanged();
    partial void OnTextoPrincipalChanging(string value);
    partial void OnTextoPrincipalChanged();
    partial void OnTextoSecundarioChanging(string value);
    partial void OnTextoSecundarioChanged();
    partial void OnPosicionChanging(string value);
    partial void OnPosicionChanged();
    partial void OnNombreBannerChanging(string value);
    partial void OnNombreBannerChanged();
    partial void OnBotonChanging(bool value);
    partial void OnBotonChanged();
    partial void OnBotonUrlChanging(string value);
    partial void OnBotonUrlChanged();
    partial void OnFechaInicioChanging(System.DateTime value);
    partial void OnFechaInicioChanged();
    partial void OnFechaFinChanging(System.DateTime value);
    partial void OnFechaFinChanged();
    partial void OnTimeZoneChanging(string value);
    partial void OnTimeZoneChanged();
    partial void OnPaisIDChanging(int value);
    partial void OnPaisIDChanged();
    partial void OnOrdenChanging(int value);
    partial void OnOrdenChanged();
    partial void OnTextoBotonChanging(string value);
    partial void OnTextoBotonChanged();
    #endregion
		
		public BannerPai()
		{
			this._Region = default(EntityRef<Region>);
			OnCreated();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoNombre", DbType="VarChar(200)")]
		public string EventoNombre
		{
			get
			{
				return this._EventoNombre;
			}
			set
			{
				if ((this._EventoNombre != value))
				{
					this.OnEventoNombreChanging(value);
					this.SendPropertyChanging();
					this._EventoNombre = value;
					this.SendPropertyChanged("EventoNombre");
					this.OnEventoNombreChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TextoPrincipal", DbType="VarChar(200)")]
		public string TextoPrincipal
		{
			get
			{
				return this._TextoPrincipal;
			}
			set
			{
				if ((this._TextoPrincipal != value))
				{
					this.OnTextoPrincipalChanging(value);
					this.SendPropertyChanging();
					this._TextoPrincipal = value;
					this.SendPropertyChanged("TextoPrincipal");
					this.OnTextoPrincipalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TextoSecundario", DbType="VarChar(200)")]
		public string TextoSecundario
		{
			get
			{
				return this._TextoSecundario;
			}
			set
			{
				if ((this._TextoSecundario != value))
				{
					this.OnTextoSecundarioChanging(value);
					this.SendPropertyChanging();
					this._TextoSecundario = value;
					this.SendPropertyChanged("TextoSecundario");
					this.OnTextoSecundarioChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Posicion", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string Posicion
		{
			get
			{
				return this._Posicion;
			}
			set
			{
				if ((this._Posicion != value))
				{
					this.OnPosicionChanging(value);
					this.SendPropertyChanging();
					this._Posicion = value;
					this.SendPropertyChanged("Posicion");
					this.OnPosicionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreBanner", DbType="VarChar(200) NOT NULL", CanBeNull=false)]
		public string NombreBanner
		{
			get
			{
				return this._NombreBanner;
			}
			set
			{
				if ((this._NombreBanner != value))
				{
					this.OnNombreBannerChanging(value);
					this.SendPropertyChanging();
					this._NombreBanner = value;
					this.SendPropertyChanged("NombreBanner");
					this.OnNombreBannerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Boton", DbType="Bit NOT NULL")]
		public bool Boton
		{
			get
			{
				return this._Boton;
			}
			set
			{
				if ((this._Boton != value))
				{
					this.OnBotonChanging(value);
					this.SendPropertyChanging();
					this._Boton = value;
					this.SendPropertyChanged("Boton");
					this.OnBotonChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BotonUrl", DbType="VarChar(200)")]
		public string BotonUrl
		{
			get
			{
				return this._BotonUrl;
			}
			set
			{
				if ((this._BotonUrl != value))
				{
					this.OnBotonUrlChanging(value);
					this.SendPropertyChanging();
					this._BotonUrl = value;
					this.SendPropertyChanged("BotonUrl");
					this.OnBotonUrlChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaInicio", DbType="DateTime NOT NULL")]
		public System.DateTime FechaInicio
		{
			get
			{
				return this._FechaInicio;
			}
			set
			{
				if ((this._FechaInicio != value))
				{
					this.OnFechaInicioChanging(value);
					this.SendPropertyChanging();
					this._FechaInicio = value;
					this.SendPropertyChanged("FechaInicio");
					this.OnFechaInicioChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFin", DbType="DateTime NOT NULL")]
		public System.DateTime FechaFin
		{
			get
			{
				return this._FechaFin;
			}
			set
			{
				if ((this._FechaFin != value))
				{
					this.OnFechaFinChanging(value);
					this.SendPropertyChanging();
					this._FechaFin = value;
					this.SendPropertyChanged("FechaFin");
					this.OnFechaFinChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZone", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string TimeZone
		{
			get
			{
				return this._TimeZone;
			}
			set
			{
				if ((this._TimeZone != value))
				{
					this.OnTimeZoneChanging(value);
					this.SendPropertyChanging();
					this._TimeZone = value;
					this.SendPropertyChanged("TimeZone");
					this.OnTimeZoneChanged();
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
					if (this._Region.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnPaisIDChanging(value);
					this.SendPropertyChanging();
					this._PaisID = value;
					this.SendPropertyChanged("PaisID");
					this.OnPaisIDChanged();
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Orden", DbType="Int NOT NULL")]
		public int Orden
		{
			get
			{
				return this._Orden;
			}
			set
			{
				if ((this._Orden != value))
				{
					this.OnOrdenChanging(value);
					this.SendPropertyChanging();
					this._Orden = value;
					this.SendPropertyChanged("Orden");
					this.OnOrdenChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TextoBoton", DbType="VarChar(50)")]
		public string TextoBoton
		{
			get
			{
				return this._TextoBoton;
			}
			set
			{
				if ((this._TextoBoton != value))
				{
					this.OnTextoBotonChanging(value);
					this.SendPropertyChanging();
					this._TextoBoton = value;
					this.SendPropertyChanged("TextoBoton");
					this.OnTextoBotonChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Region_BannerPai", Storage="_Region", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
		public Region Region
		{
			get
			{
				return this._Region.Entity;
			}
			set
			{
				Region previousValue = this._Region.Entity;
				if (((previousValue != value) 
							|| (this._Region.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Region.Entity = null;
						previousValue.BannerPais.Remove(this);
					}
					this._Region.Entity = value;
					if ((value != null))
					{
						value.BannerPais.Add(this);
						this._PaisID = value.ID;
					}
					else
					{
						this._PaisID = default(int);
					}
					this.SendPropertyChanged("Region");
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
