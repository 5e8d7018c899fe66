/*
 * Holds one row of a query result, with each public property bound to one result column through
 * ColumnAttribute. LINQ to SQL creates each instance with the parameterless constructor. It then
 * writes row values straight into the private fields named by each attribute's Storage setting, so
 * the setters do not run during loading. Non-nullable CLR types match the NOT NULL columns, and
 * nullable types match columns that may hold null. The setters only skip assignments when the
 * value is equal and raise no change notifications.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class DashBoardFacturasConTicketsResult
	{
		
		/// <summary>
		/// Null when the Comision column is null; Decimal(18,2) allows at most 18 digits, 2 of them
		/// after the point.
		/// </summary>
		private System.Nullable<decimal> _Comision;
		
		private int _EventoID;
		
		private int _FacturaFuncionID;
		
		private int _FacturaID;
		
		/// <summary>
		/// DateTime NOT NULL column, so every loaded row fills it; an instance built by hand holds
		/// DateTime.MinValue until set.
		/// </summary>
		private System.DateTime _FechaVenta;
		
		private int _FuncionID;
		
		private decimal _Monto;
		
		private System.Nullable<decimal> _MontoDonacion;
		
		private string _NombreEvento;
		
		private System.Nullable<decimal> _Precio;
		
		private System.Nullable<bool> _TicketCortesia;
		
		/// <summary>
		/// Precio, TicketCortesia, TicketID and TicketStatusid are all nullable, so a row can
		/// arrive with none of them set; check HasValue before reading Value.
		/// </summary>
		private System.Nullable<int> _TicketID;
		
		private System.Nullable<int> _TicketStatusid;
		
		private string _TimeZoneNombre;
		
		private string _TipoPago;
		
		private int _TipoPagoID;
		
		private string _canal;
		
		private int _pagoId;
		
		/// <summary>
		/// Leaves every field at its default (0, null or DateTime.MinValue) until the mapper or the
		/// caller fills it.
		/// </summary>
		public DashBoardFacturasConTicketsResult()
		{
		}
		
		/// <summary>
		/// No Name is given, so the column name defaults to the property name and must match the
		/// result column exactly.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comision", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Comision
		{
			get
			{
				return this._Comision;
			}
			set
			{
				// Nullable comparison counts two nulls as equal and null as unequal to any value.
				// Decimal equality ignores scale, so assigning 5.0 over a stored 5.00 is skipped
				// and the field keeps 5.00.
				if ((this._Comision != value))
				{
					this._Comision = value;
				}
			}
		}
		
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
					this._EventoID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaFuncionID", DbType="Int NOT NULL")]
		public int FacturaFuncionID
		{
			get
			{
				return this._FacturaFuncionID;
			}
			set
			{
				if ((this._FacturaFuncionID != value))
				{
					this._FacturaFuncionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaID", DbType="Int NOT NULL")]
		public int FacturaID
		{
			get
			{
				return this._FacturaID;
			}
			set
			{
				if ((this._FacturaID != value))
				{
					this._FacturaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaVenta", DbType="DateTime NOT NULL")]
		public System.DateTime FechaVenta
		{
			get
			{
				return this._FechaVenta;
			}
			set
			{
				if ((this._FechaVenta != value))
				{
					this._FechaVenta = value;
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
					this._FuncionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Decimal(18,2) NOT NULL")]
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
					this._Monto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoDonacion", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> MontoDonacion
		{
			get
			{
				return this._MontoDonacion;
			}
			set
			{
				if ((this._MontoDonacion != value))
				{
					this._MontoDonacion = value;
				}
			}
		}
		
		/// <summary>
		/// A string needs no Nullable wrapper, so a null VarChar(MAX) column arrives as a null
		/// reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreEvento", DbType="VarChar(MAX)")]
		public string NombreEvento
		{
			get
			{
				return this._NombreEvento;
			}
			set
			{
				// String != compares contents ordinally, so setting an equal but distinct string
				// keeps the existing instance.
				if ((this._NombreEvento != value))
				{
					this._NombreEvento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Precio", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Precio
		{
			get
			{
				return this._Precio;
			}
			set
			{
				if ((this._Precio != value))
				{
					this._Precio = value;
				}
			}
		}
		
		/// <summary>
		/// Bit maps to bool?, giving three states: true, false, and null when the row carries no
		/// value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketCortesia", DbType="Bit")]
		public System.Nullable<bool> TicketCortesia
		{
			get
			{
				return this._TicketCortesia;
			}
			set
			{
				if ((this._TicketCortesia != value))
				{
					this._TicketCortesia = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketID", DbType="Int")]
		public System.Nullable<int> TicketID
		{
			get
			{
				return this._TicketID;
			}
			set
			{
				if ((this._TicketID != value))
				{
					this._TicketID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketStatusid", DbType="Int")]
		public System.Nullable<int> TicketStatusid
		{
			get
			{
				return this._TicketStatusid;
			}
			set
			{
				if ((this._TicketStatusid != value))
				{
					this._TicketStatusid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZoneNombre", DbType="VarChar(MAX)")]
		public string TimeZoneNombre
		{
			get
			{
				return this._TimeZoneNombre;
			}
			set
			{
				if ((this._TimeZoneNombre != value))
				{
					this._TimeZoneNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPago", DbType="VarChar(MAX)")]
		public string TipoPago
		{
			get
			{
				return this._TipoPago;
			}
			set
			{
				if ((this._TipoPago != value))
				{
					this._TipoPago = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPagoID", DbType="Int NOT NULL")]
		public int TipoPagoID
		{
			get
			{
				return this._TipoPagoID;
			}
			set
			{
				if ((this._TipoPagoID != value))
				{
					this._TipoPagoID = value;
				}
			}
		}
		
		/// <summary>
		/// The lowercase name must stay as is, because it is also the column name the mapper looks
		/// for.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canal", DbType="VarChar(MAX)")]
		public string canal
		{
			get
			{
				return this._canal;
			}
			set
			{
				if ((this._canal != value))
				{
					this._canal = value;
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL, so loaded rows always fill it; a hand-built instance holds 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pagoId", DbType="Int NOT NULL")]
		public int pagoId
		{
			get
			{
				return this._pagoId;
			}
			set
			{
				if ((this._pagoId != value))
				{
					this._pagoId = value;
				}
			}
		}
	}
}
