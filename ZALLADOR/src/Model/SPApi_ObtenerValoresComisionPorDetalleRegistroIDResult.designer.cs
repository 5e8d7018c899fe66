namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	public class SPApi_ObtenerValoresComisionPorDetalleRegistroIDResult
	{
		
		private int _TicketId;
		
		private int _ID;
		
		private string _Nombre;
		
		private decimal _ValorBoleto;
		
		private decimal _PorcentajeComision;
		
		private bool _EsPorcentual;
		
		private bool _ExcentoIVA;
		
		private System.Nullable<decimal> _PorcentajeIva;

		public SPApi_ObtenerValoresComisionPorDetalleRegistroIDResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketId", DbType="Int NOT NULL")]
		public int TicketId
		{
			get
			{
				return this._TicketId;
			}
			set
			{
				if ((this._TicketId != value))
				{
					this._TicketId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int NOT NULL")]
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
					this._ID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
					this._Nombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValorBoleto", DbType="Money NOT NULL")]
		public decimal ValorBoleto
		{
			get
			{
				return this._ValorBoleto;
			}
			set
			{
				if ((this._ValorBoleto != value))
				{
					this._ValorBoleto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PorcentajeComision", DbType="Money NOT NULL")]
		public decimal PorcentajeComision
		{
			get
			{
				return this._PorcentajeComision;
			}
			set
			{
				if ((this._PorcentajeComision != value))
				{
					this._PorcentajeComision = value;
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
					this._EsPorcentual = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExcentoIVA", DbType="Bit NOT NULL")]
		public bool ExcentoIVA
		{
			get
			{
				return this._ExcentoIVA;
			}
			set
			{
				if ((this._ExcentoIVA != value))
				{
					this._ExcentoIVA = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PorcentajeIva", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> PorcentajeIva
		{
			get
			{
				return this._PorcentajeIva;
			}
			set
			{
				if ((this._PorcentajeIva != value))
				{
					this._PorcentajeIva = value;
				}
			}
		}
	}
}
