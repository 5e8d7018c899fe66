/*
 * Maps each row of the dbo.PromoCode table to a PromoCode object for LINQ to SQL, holding decimal
 * amounts, start and end dates, several boolean switches and the owning UsuarioID. Every column
 * setter follows the same sequence: compare with the stored value, raise PropertyChanging, write
 * the field, then raise PropertyChanged. That order lets a DataContext tracking the object copy
 * the old state before the write. Two child collections, FuncionSuscripcions and Codes, are keyed
 * on ID. Their attach and detach callbacks point each added child back at this promo code, or
 * clear that link when the child is removed.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PromoCode")]
	public class PromoCode : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance with an empty property name serves every PropertyChanging
		/// raise, so no allocation happens per change. The empty name means listeners learn only
		/// that something on this object is about to change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _CantidadMaxima;
		
		private string _Descripcion;
		
		private bool _EsPorcentual;
		
		private System.DateTime _FechaFin;
		
		private System.Nullable<System.DateTime> _FechaFinTaquilla;
		
		private System.DateTime _FechaInicio;
		
		private System.Nullable<System.DateTime> _FechaInicioTaquilla;
		
		private decimal _MontoAplicar;
		
		private bool _PorFecha;
		
		private bool _Taquilla;
		
		private string _TimeZoneID;
		
		private decimal _Valor;
		
		private bool _Web;
		
		private System.DateTime _FechaRegistro;
		
		private bool _OmitirCantidad;
		
		private bool _TomarMaxima;
		
		private bool _TotalFactura;
		
		private bool _UnSoloUsoPorCorreo;
		
		private int _UsuarioID;
		
		/// <summary>
		/// Holds the child rows whose PromocodeID equals ID. The constructor creates this set with
		/// callbacks, so the field is not null after construction.
		/// </summary>
		private EntitySet<FuncionSuscripcion> _FuncionSuscripcions;
		
		private EntitySet<Code> _Codes;
		
		public PromoCode()
		{
			// Both collections are built before any other use. Each is given callbacks that run on
			// every Add or Remove, which keeps the child's back reference in step with membership
			// here.
			this._FuncionSuscripcions = new EntitySet<FuncionSuscripcion>(new Action<FuncionSuscripcion>(this.attach_FuncionSuscripcions), new Action<FuncionSuscripcion>(this.detach_FuncionSuscripcions));
			this._Codes = new EntitySet<Code>(new Action<Code>(this.attach_Codes), new Action<Code>(this.detach_Codes));
		}
		
		/// <summary>
		/// Primary key filled by the database identity. AutoSync.OnInsert makes LINQ to SQL read
		/// the generated value back into _ID after the insert is submitted, so a new object reads 0
		/// until then.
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
				// Equal values return without raising either event, so reassigning the current
				// value marks nothing as changed.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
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
		
		/// <summary>
		/// Storage names the backing field, so LINQ to SQL loads and saves _Descripcion directly
		/// and bypasses this setter. The events fire only for assignments made through the
		/// property.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(MAX)")]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				// String inequality compares contents, so assigning an equal but distinct string
				// instance raises no events.
				if ((this._Descripcion != value))
				{
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFin", DbType="DateTime NOT NULL")]
		public System.DateTime FechaFin
		{
			get
			{
				return this._FechaFin;
			}
			set
			{
				// DateTime inequality compares ticks only. Assigning the same instant with a
				// different Kind therefore counts as no change and keeps the old Kind.
				if ((this._FechaFin != value))
				{
					this.SendPropertyChanging();
					this._FechaFin = value;
					this.SendPropertyChanged("FechaFin");
				}
			}
		}
		
		/// <summary>
		/// This column is nullable. The lifted != treats two nulls as equal and null against any
		/// date as different, so clearing a set date raises both events once.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFinTaquilla", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaFinTaquilla
		{
			get
			{
				return this._FechaFinTaquilla;
			}
			set
			{
				if ((this._FechaFinTaquilla != value))
				{
					this.SendPropertyChanging();
					this._FechaFinTaquilla = value;
					this.SendPropertyChanged("FechaFinTaquilla");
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
					this.SendPropertyChanging();
					this._FechaInicio = value;
					this.SendPropertyChanged("FechaInicio");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaInicioTaquilla", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaInicioTaquilla
		{
			get
			{
				return this._FechaInicioTaquilla;
			}
			set
			{
				if ((this._FechaInicioTaquilla != value))
				{
					this.SendPropertyChanging();
					this._FechaInicioTaquilla = value;
					this.SendPropertyChanged("FechaInicioTaquilla");
				}
			}
		}
		
		/// <summary>
		/// Decimal equality ignores scale. With 5.0 stored, assigning 5.00 is seen as equal, the
		/// field keeps 5.0 and no event fires. This setter does no rounding to the column's two
		/// decimal places.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoAplicar", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoAplicar
		{
			get
			{
				return this._MontoAplicar;
			}
			set
			{
				if ((this._MontoAplicar != value))
				{
					this.SendPropertyChanging();
					this._MontoAplicar = value;
					this.SendPropertyChanged("MontoAplicar");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PorFecha", DbType="Bit NOT NULL")]
		public bool PorFecha
		{
			get
			{
				return this._PorFecha;
			}
			set
			{
				if ((this._PorFecha != value))
				{
					this.SendPropertyChanging();
					this._PorFecha = value;
					this.SendPropertyChanged("PorFecha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Taquilla", DbType="Bit NOT NULL")]
		public bool Taquilla
		{
			get
			{
				return this._Taquilla;
			}
			set
			{
				if ((this._Taquilla != value))
				{
					this.SendPropertyChanging();
					this._Taquilla = value;
					this.SendPropertyChanged("Taquilla");
				}
			}
		}
		
		/// <summary>
		/// Stored as free text. Nothing here checks the value against any list of time zone
		/// identifiers.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZoneID", DbType="VarChar(MAX)")]
		public string TimeZoneID
		{
			get
			{
				return this._TimeZoneID;
			}
			set
			{
				if ((this._TimeZoneID != value))
				{
					this.SendPropertyChanging();
					this._TimeZoneID = value;
					this.SendPropertyChanged("TimeZoneID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor", DbType="Decimal(18,2) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Web", DbType="Bit NOT NULL")]
		public bool Web
		{
			get
			{
				return this._Web;
			}
			set
			{
				if ((this._Web != value))
				{
					this.SendPropertyChanging();
					this._Web = value;
					this.SendPropertyChanged("Web");
				}
			}
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OmitirCantidad", DbType="Bit NOT NULL")]
		public bool OmitirCantidad
		{
			get
			{
				return this._OmitirCantidad;
			}
			set
			{
				if ((this._OmitirCantidad != value))
				{
					this.SendPropertyChanging();
					this._OmitirCantidad = value;
					this.SendPropertyChanged("OmitirCantidad");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TomarMaxima", DbType="Bit NOT NULL")]
		public bool TomarMaxima
		{
			get
			{
				return this._TomarMaxima;
			}
			set
			{
				if ((this._TomarMaxima != value))
				{
					this.SendPropertyChanging();
					this._TomarMaxima = value;
					this.SendPropertyChanged("TomarMaxima");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TotalFactura", DbType="Bit NOT NULL")]
		public bool TotalFactura
		{
			get
			{
				return this._TotalFactura;
			}
			set
			{
				if ((this._TotalFactura != value))
				{
					this.SendPropertyChanging();
					this._TotalFactura = value;
					this.SendPropertyChanged("TotalFactura");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UnSoloUsoPorCorreo", DbType="Bit NOT NULL")]
		public bool UnSoloUsoPorCorreo
		{
			get
			{
				return this._UnSoloUsoPorCorreo;
			}
			set
			{
				if ((this._UnSoloUsoPorCorreo != value))
				{
					this.SendPropertyChanging();
					this._UnSoloUsoPorCorreo = value;
					this.SendPropertyChanged("UnSoloUsoPorCorreo");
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
					this.SendPropertyChanging();
					this._UsuarioID = value;
					this.SendPropertyChanged("UsuarioID");
				}
			}
		}
		
		/// <summary>
		/// Children are matched where their PromocodeID equals this ID. The setter calls Assign,
		/// which copies the items of value into the existing EntitySet instead of replacing the
		/// object, so the callbacks set in the constructor stay in force.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PromoCode_FuncionSuscripcion", Storage="_FuncionSuscripcions", ThisKey="ID", OtherKey="PromocodeID")]
		public EntitySet<FuncionSuscripcion> FuncionSuscripcions
		{
			get
			{
				return this._FuncionSuscripcions;
			}
			set
			{
				this._FuncionSuscripcions.Assign(value);
			}
		}
		
		/// <summary>
		/// Children are matched on PromoCodeID. As with FuncionSuscripcions, the setter fills the
		/// existing set through Assign, so the attach and detach callbacks still run.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PromoCode_Code", Storage="_Codes", ThisKey="ID", OtherKey="PromoCodeID")]
		public EntitySet<Code> Codes
		{
			get
			{
				return this._Codes;
			}
			set
			{
				this._Codes.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before every write, including from the attach and detach callbacks, so a change
		/// tracker can snapshot original values while they still hold.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike SendPropertyChanging, this allocates new args on each call, because each one
		/// carries the changed property's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a FuncionSuscripcion is added to FuncionSuscripcions. This object is flagged
		/// as changing first, then the child's PromoCode reference is pointed here so both sides of
		/// the link agree.
		/// </summary>
		private void attach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.PromoCode = this;
		}
		
		/// <summary>
		/// Runs on removal and sets the child's PromoCode to null. Any effect on the child's key
		/// value is decided by the child's own setter.
		/// </summary>
		private void detach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.PromoCode = null;
		}
		
		/// <summary>
		/// Counterpart of attach_FuncionSuscripcions for the Codes set: an added Code gets its
		/// PromoCode reference set to this object.
		/// </summary>
		private void attach_Codes(Code entity)
		{
			this.SendPropertyChanging();
			entity.PromoCode = this;
		}
		
		/// <summary>
		/// A Code removed from Codes has its PromoCode reference cleared, after this object raises
		/// PropertyChanging.
		/// </summary>
		private void detach_Codes(Code entity)
		{
			this.SendPropertyChanging();
			entity.PromoCode = null;
		}
	}
}
