#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Transaccion")]
	public class Transaccion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private System.DateTime _Fecha;
		
		private string _NumeroTarjeta;
		
		private string _Tarjetahabiente;
		
		private decimal _Monto;
		
		private string _BankMessage;
		
		private string _BankResponseCode;
		
		private string _CorrelationId;
		
		private string _Currency;
		
		private string _ErrorMessages;
		
		private string _GatewayMessage;
		
		private string _MethodType;
		
		private string _ParsedBankResponseCode;
		
		private string _ParsedGatewayResponseCode;
		
		private string _ParsedMethodType;
		
		private string _ParsedTransactionStatus;
		
		private string _ParsedTransactionType;
		
		private string _TransactionId;
		
		private string _TransactionStatus;
		
		private string _TransactionTag;
		
		private string _TransactionType;
		
		private string _ValidationStatus;
		
		private string _Codigo;
		
		private System.Nullable<int> _DetalleRegistroID;
		
		private System.Nullable<int> _MerchantID;
		
		private string _telefono;
		
		private System.Nullable<int> _StatusID;
		
		private string _ZipCode;
		
		private System.Nullable<int> _IdTrxServipag;
		
		private string _CodMedioPago;
		
		private System.Nullable<System.DateTime> _FechaContable;
		
		private System.Nullable<int> _DetalleRegistroSuscripcionID;
		
		private string _IdentificadorCliente;
		
		private decimal _MontoPaypal;
		
		private System.Nullable<bool> _CorreoEnviado;
		
		private System.Nullable<decimal> _MontoConversionDolares;
		
		private EntitySet<Mudanza> _Mudanzas;
		
		private EntitySet<Pago> _Pagos;
		
		private EntityRef<DetalleRegistroSuscripcion> _DetalleRegistroSuscripcion;
		
		private EntityRef<Merchant> _Merchant;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<DetalleRegistro> _DetalleRegistro;

		public Transaccion()
		{
			this._Mudanzas = new EntitySet<Mudanza>(new Action<Mudanza>(this.attach_Mudanzas), new Action<Mudanza>(this.detach_Mudanzas));
			this._Pagos = new EntitySet<Pago>(new Action<Pago>(this.attach_Pagos), new Action<Pago>(this.detach_Pagos));
			this._DetalleRegistroSuscripcion = default(EntityRef<DetalleRegistroSuscripcion>);
			this._Merchant = default(EntityRef<Merchant>);
			this._Status = default(EntityRef<Status>);
			this._DetalleRegistro = default(EntityRef<DetalleRegistro>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroTarjeta", DbType="VarChar(18)")]
		public string NumeroTarjeta
		{
			get
			{
				return this._NumeroTarjeta;
			}
			set
			{
				if ((this._NumeroTarjeta != value))
				{
					this.SendPropertyChanging();
					this._NumeroTarjeta = value;
					this.SendPropertyChanged("NumeroTarjeta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tarjetahabiente", DbType="VarChar(100)")]
		public string Tarjetahabiente
		{
			get
			{
				return this._Tarjetahabiente;
			}
			set
			{
				if ((this._Tarjetahabiente != value))
				{
					this.SendPropertyChanging();
					this._Tarjetahabiente = value;
					this.SendPropertyChanged("Tarjetahabiente");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BankMessage", DbType="VarChar(MAX)")]
		public string BankMessage
		{
			get
			{
				return this._BankMessage;
			}
			set
			{
				if ((this._BankMessage != value))
				{
					this.SendPropertyChanging();
					this._BankMessage = value;
					this.SendPropertyChanged("BankMessage");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BankResponseCode", DbType="VarChar(10)")]
		public string BankResponseCode
		{
			get
			{
				return this._BankResponseCode;
			}
			set
			{
				if ((this._BankResponseCode != value))
				{
					this.SendPropertyChanging();
					this._BankResponseCode = value;
					this.SendPropertyChanged("BankResponseCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CorrelationId", DbType="VarChar(50)")]
		public string CorrelationId
		{
			get
			{
				return this._CorrelationId;
			}
			set
			{
				if ((this._CorrelationId != value))
				{
					this.SendPropertyChanging();
					this._CorrelationId = value;
					this.SendPropertyChanged("CorrelationId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Currency", DbType="VarChar(10)")]
		public string Currency
		{
			get
			{
				return this._Currency;
			}
			set
			{
				if ((this._Currency != value))
				{
					this.SendPropertyChanging();
					this._Currency = value;
					this.SendPropertyChanged("Currency");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ErrorMessages", DbType="VarChar(MAX)")]
		public string ErrorMessages
		{
			get
			{
				return this._ErrorMessages;
			}
			set
			{
				if ((this._ErrorMessages != value))
				{
					this.SendPropertyChanging();
					this._ErrorMessages = value;
					this.SendPropertyChanged("ErrorMessages");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GatewayMessage", DbType="VarChar(MAX)")]
		public string GatewayMessage
		{
			get
			{
				return this._GatewayMessage;
			}
			set
			{
				if ((this._GatewayMessage != value))
				{
					this.SendPropertyChanging();
					this._GatewayMessage = value;
					this.SendPropertyChanged("GatewayMessage");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MethodType", DbType="VarChar(20)")]
		public string MethodType
		{
			get
			{
				return this._MethodType;
			}
			set
			{
				if ((this._MethodType != value))
				{
					this.SendPropertyChanging();
					this._MethodType = value;
					this.SendPropertyChanged("MethodType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParsedBankResponseCode", DbType="VarChar(20)")]
		public string ParsedBankResponseCode
		{
			get
			{
				return this._ParsedBankResponseCode;
			}
			set
			{
				if ((this._ParsedBankResponseCode != value))
				{
					this.SendPropertyChanging();
					this._ParsedBankResponseCode = value;
					this.SendPropertyChanged("ParsedBankResponseCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParsedGatewayResponseCode", DbType="VarChar(20)")]
		public string ParsedGatewayResponseCode
		{
			get
			{
				return this._ParsedGatewayResponseCode;
			}
			set
			{
				if ((this._ParsedGatewayResponseCode != value))
				{
					this.SendPropertyChanging();
					this._ParsedGatewayResponseCode = value;
					this.SendPropertyChanged("ParsedGatewayResponseCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParsedMethodType", DbType="VarChar(20)")]
		public string ParsedMethodType
		{
			get
			{
				return this._ParsedMethodType;
			}
			set
			{
				if ((this._ParsedMethodType != value))
				{
					this.SendPropertyChanging();
					this._ParsedMethodType = value;
					this.SendPropertyChanged("ParsedMethodType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParsedTransactionStatus", DbType="VarChar(20)")]
		public string ParsedTransactionStatus
		{
			get
			{
				return this._ParsedTransactionStatus;
			}
			set
			{
				if ((this._ParsedTransactionStatus != value))
				{
					this.SendPropertyChanging();
					this._ParsedTransactionStatus = value;
					this.SendPropertyChanged("ParsedTransactionStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParsedTransactionType", DbType="VarChar(20)")]
		public string ParsedTransactionType
		{
			get
			{
				return this._ParsedTransactionType;
			}
			set
			{
				if ((this._ParsedTransactionType != value))
				{
					this.SendPropertyChanging();
					this._ParsedTransactionType = value;
					this.SendPropertyChanged("ParsedTransactionType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionId", DbType="VarChar(20)")]
		public string TransactionId
		{
			get
			{
				return this._TransactionId;
			}
			set
			{
				if ((this._TransactionId != value))
				{
					this.SendPropertyChanging();
					this._TransactionId = value;
					this.SendPropertyChanged("TransactionId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionStatus", DbType="VarChar(20)")]
		public string TransactionStatus
		{
			get
			{
				return this._TransactionStatus;
			}
			set
			{
				if ((this._TransactionStatus != value))
				{
					this.SendPropertyChanging();
					this._TransactionStatus = value;
					this.SendPropertyChanged("TransactionStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionTag", DbType="VarChar(20)")]
		public string TransactionTag
		{
			get
			{
				return this._TransactionTag;
			}
			set
			{
				if ((this._TransactionTag != value))
				{
					this.SendPropertyChanging();
					this._TransactionTag = value;
					this.SendPropertyChanged("TransactionTag");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionType", DbType="VarChar(20)")]
		public string TransactionType
		{
			get
			{
				return this._TransactionType;
			}
			set
			{
				if ((this._TransactionType != value))
				{
					this.SendPropertyChanging();
					this._TransactionType = value;
					this.SendPropertyChanged("TransactionType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValidationStatus", DbType="VarChar(20)")]
		public string ValidationStatus
		{
			get
			{
				return this._ValidationStatus;
			}
			set
			{
				if ((this._ValidationStatus != value))
				{
					this.SendPropertyChanging();
					this._ValidationStatus = value;
					this.SendPropertyChanged("ValidationStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Codigo", DbType="VarChar(3)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DetalleRegistroID", DbType="Int")]
		public System.Nullable<int> DetalleRegistroID
		{
			get
			{
				return this._DetalleRegistroID;
			}
			set
			{
				if ((this._DetalleRegistroID != value))
				{
					if (this._DetalleRegistro.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DetalleRegistroID = value;
					this.SendPropertyChanged("DetalleRegistroID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MerchantID", DbType="Int")]
		public System.Nullable<int> MerchantID
		{
			get
			{
				return this._MerchantID;
			}
			set
			{
				if ((this._MerchantID != value))
				{
					if (this._Merchant.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MerchantID = value;
					this.SendPropertyChanged("MerchantID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_telefono", DbType="VarChar(20)")]
		public string telefono
		{
			get
			{
				return this._telefono;
			}
			set
			{
				if ((this._telefono != value))
				{
					this.SendPropertyChanging();
					this._telefono = value;
					this.SendPropertyChanged("telefono");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int")]
		public System.Nullable<int> StatusID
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
					this.SendPropertyChanging();
					this._StatusID = value;
					this.SendPropertyChanged("StatusID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZipCode", DbType="NChar(10)")]
		public string ZipCode
		{
			get
			{
				return this._ZipCode;
			}
			set
			{
				if ((this._ZipCode != value))
				{
					this.SendPropertyChanging();
					this._ZipCode = value;
					this.SendPropertyChanged("ZipCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdTrxServipag", DbType="Int")]
		public System.Nullable<int> IdTrxServipag
		{
			get
			{
				return this._IdTrxServipag;
			}
			set
			{
				if ((this._IdTrxServipag != value))
				{
					this.SendPropertyChanging();
					this._IdTrxServipag = value;
					this.SendPropertyChanged("IdTrxServipag");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodMedioPago", DbType="NChar(10)")]
		public string CodMedioPago
		{
			get
			{
				return this._CodMedioPago;
			}
			set
			{
				if ((this._CodMedioPago != value))
				{
					this.SendPropertyChanging();
					this._CodMedioPago = value;
					this.SendPropertyChanged("CodMedioPago");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaContable", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaContable
		{
			get
			{
				return this._FechaContable;
			}
			set
			{
				if ((this._FechaContable != value))
				{
					this.SendPropertyChanging();
					this._FechaContable = value;
					this.SendPropertyChanged("FechaContable");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DetalleRegistroSuscripcionID", DbType="Int")]
		public System.Nullable<int> DetalleRegistroSuscripcionID
		{
			get
			{
				return this._DetalleRegistroSuscripcionID;
			}
			set
			{
				if ((this._DetalleRegistroSuscripcionID != value))
				{
					if (this._DetalleRegistroSuscripcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DetalleRegistroSuscripcionID = value;
					this.SendPropertyChanged("DetalleRegistroSuscripcionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdentificadorCliente", DbType="VarChar(50)")]
		public string IdentificadorCliente
		{
			get
			{
				return this._IdentificadorCliente;
			}
			set
			{
				if ((this._IdentificadorCliente != value))
				{
					this.SendPropertyChanging();
					this._IdentificadorCliente = value;
					this.SendPropertyChanged("IdentificadorCliente");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoPaypal", DbType="Money NOT NULL")]
		public decimal MontoPaypal
		{
			get
			{
				return this._MontoPaypal;
			}
			set
			{
				if ((this._MontoPaypal != value))
				{
					this.SendPropertyChanging();
					this._MontoPaypal = value;
					this.SendPropertyChanged("MontoPaypal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CorreoEnviado", DbType="Bit")]
		public System.Nullable<bool> CorreoEnviado
		{
			get
			{
				return this._CorreoEnviado;
			}
			set
			{
				if ((this._CorreoEnviado != value))
				{
					this.SendPropertyChanging();
					this._CorreoEnviado = value;
					this.SendPropertyChanged("CorreoEnviado");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoConversionDolares", DbType="Money")]
		public System.Nullable<decimal> MontoConversionDolares
		{
			get
			{
				return this._MontoConversionDolares;
			}
			set
			{
				if ((this._MontoConversionDolares != value))
				{
					this.SendPropertyChanging();
					this._MontoConversionDolares = value;
					this.SendPropertyChanged("MontoConversionDolares");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Transaccion_Mudanza", Storage="_Mudanzas", ThisKey="ID", OtherKey="TransaccionID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Transaccion_Pago", Storage="_Pagos", ThisKey="ID", OtherKey="TransaccionID")]
		public EntitySet<Pago> Pagos
		{
			get
			{
				return this._Pagos;
			}
			set
			{
				this._Pagos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DetalleRegistroSuscripcion_Transaccion", Storage="_DetalleRegistroSuscripcion", ThisKey="DetalleRegistroSuscripcionID", OtherKey="ID", IsForeignKey=true)]
		public DetalleRegistroSuscripcion DetalleRegistroSuscripcion
		{
			get
			{
				return this._DetalleRegistroSuscripcion.Entity;
			}
			set
			{
				DetalleRegistroSuscripcion previousValue = this._DetalleRegistroSuscripcion.Entity;
				if (((previousValue != value) 
							|| (this._DetalleRegistroSuscripcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._DetalleRegistroSuscripcion.Entity = null;
						previousValue.Transaccions.Remove(this);
					}
					this._DetalleRegistroSuscripcion.Entity = value;
					if ((value != null))
					{
						value.Transaccions.Add(this);
						this._DetalleRegistroSuscripcionID = value.ID;
					}
					else
					{
						this._DetalleRegistroSuscripcionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("DetalleRegistroSuscripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Merchant_Transaccion", Storage="_Merchant", ThisKey="MerchantID", OtherKey="ID", IsForeignKey=true)]
		public Merchant Merchant
		{
			get
			{
				return this._Merchant.Entity;
			}
			set
			{
				Merchant previousValue = this._Merchant.Entity;
				if (((previousValue != value) 
							|| (this._Merchant.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Merchant.Entity = null;
						previousValue.Transaccions.Remove(this);
					}
					this._Merchant.Entity = value;
					if ((value != null))
					{
						value.Transaccions.Add(this);
						this._MerchantID = value.ID;
					}
					else
					{
						this._MerchantID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Merchant");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Transaccion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.Transaccions.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Transaccions.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						this._StatusID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DetalleRegistro_Transaccion", Storage="_DetalleRegistro", ThisKey="DetalleRegistroID", OtherKey="ID", IsForeignKey=true)]
		public DetalleRegistro DetalleRegistro
		{
			get
			{
				return this._DetalleRegistro.Entity;
			}
			set
			{
				DetalleRegistro previousValue = this._DetalleRegistro.Entity;
				if (((previousValue != value) 
							|| (this._DetalleRegistro.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._DetalleRegistro.Entity = null;
						previousValue.Transaccions.Remove(this);
					}
					this._DetalleRegistro.Entity = value;
					if ((value != null))
					{
						value.Transaccions.Add(this);
						this._DetalleRegistroID = value.ID;
					}
					else
					{
						this._DetalleRegistroID = default(Nullable<int>);
					}
					this.SendPropertyChanged("DetalleRegistro");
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
		
		private void attach_Mudanzas(Mudanza entity)
		{
			this.SendPropertyChanging();
			entity.Transaccion = this;
		}
		
		private void detach_Mudanzas(Mudanza entity)
		{
			this.SendPropertyChanging();
			entity.Transaccion = null;
		}
		
		private void attach_Pagos(Pago entity)
		{
			this.SendPropertyChanging();
			entity.Transaccion = this;
		}
		
		private void detach_Pagos(Pago entity)
		{
			this.SendPropertyChanging();
			entity.Transaccion = null;
		}
	}
    
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Notificacion")]
	public class Notificacion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private System.DateTime _Fecha;
		
		private string _Mensaje;
		
		private int _UsuarioID;
		
		private EntityRef<Usuario> _Usuario;

		public Notificacion()
		{
			this._Usuario = default(EntityRef<Usuario>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mensaje", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Mensaje
		{
			get
			{
				return this._Mensaje;
			}
			set
			{
				if ((this._Mensaje != value))
				{
					this.SendPropertyChanging();
					this._Mensaje = value;
					this.SendPropertyChanged("Mensaje");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_Notificacion", Storage="_Usuario", ThisKey="UsuarioID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.Notificacions.Remove(this);
					}
					this._Usuario.Entity = value;
					if ((value != null))
					{
						value.Notificacions.Add(this);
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
}
#pragma warning restore 1591
