/*
 * Each instance holds one row of a sales summary query that LINQ to SQL materializes. A row
 * combines a performance, its section and zone, the ticket type and price, an invoice line, a
 * payment and its method, a channel, a donation, a promo code and a customer name. Each
 * ColumnAttribute maps a column to a public property and names the private field it fills through
 * Storage. The class only stores values: no member derives one amount from another, validates a
 * row, or raises a change notification.
 */
#pragma warning disable 1591

namespace ZALLADOR.Model
{
	public partial class ResumendeVentasPorFuncionesHistoricos_1Result
	{
		
		/// <summary>
		/// Every field must keep the exact name its Storage string gives, or the mapping no longer
		/// lines up. Value-type columns are Nullable so that NULLs produced by the query come
		/// through as null.
		/// </summary>
		private System.Nullable<int> _FuncionID;
		
		private string _SeccionNombre;
		
		private System.Nullable<int> _Seccionid;
		
		private string _tipoEntradaNombre;
		
		/// <summary>
		/// TipoEntradaPrecio, monto, MontoDonacion, montoPago and facturaFuncionMonto are five
		/// separate Money columns. None of them is computed from the others here, so any totals
		/// must be built by the code that reads these rows.
		/// </summary>
		private System.Nullable<decimal> _TipoEntradaPrecio;
		
		private System.Nullable<int> _TipoEntradaID;
		
		private System.Nullable<int> _facturafuncionID;
		
		private System.Nullable<decimal> _monto;
		
		private string _TipoPagonombre;
		
		private System.Nullable<int> _TipoPagoID;
		
		private System.Nullable<int> _CanalID;
		
		private string _canal;
		
		private System.Nullable<int> _DonacionID;
		
		private System.Nullable<decimal> _MontoDonacion;
		
		private System.Nullable<int> _codeID;
		
		private System.Nullable<int> _CantidadDisponible;
		
		/// <summary>
		/// CantidadAsisgnada keeps its misspelled name because the column name is taken from the
		/// property name. Correcting it here alone would break the match with the query's column.
		/// </summary>
		private System.Nullable<int> _CantidadAsisgnada;
		
		private System.Nullable<int> _disponibilidadID;
		
		private string _codigo;
		
		/// <summary>
		/// descuento is an int and descuentoPorcentual is a separate bool. No member combines the
		/// two into an amount, so this row alone does not give a discounted price.
		/// </summary>
		private System.Nullable<int> _descuento;
		
		private System.Nullable<bool> _descuentoPorcentual;
		
		private System.Nullable<int> _PromoCodeID;
		
		private System.Nullable<decimal> _montoPago;
		
		private System.Nullable<int> _facturaID;
		
		private System.Nullable<int> _pagoID;
		
		/// <summary>
		/// TimeZone is a plain string. The DateTime values in fecha and funcionfecha carry no
		/// offset of their own, and nothing here converts between them.
		/// </summary>
		private string _TimeZone;
		
		private System.Nullable<System.DateTime> _fecha;
		
		private System.Nullable<int> _transaccionID;
		
		private string _nombreCliente;
		
		private System.Nullable<System.DateTime> _funcionfecha;
		
		private System.Nullable<decimal> _facturaFuncionMonto;
		
		private string _ZonaNombre;
		
		private System.Nullable<int> _Zonaid;
		
		/// <summary>
		/// LINQ to SQL calls this public parameterless constructor once per row, then writes each
		/// column into its Storage field.
		/// </summary>
		public ResumendeVentasPorFuncionesHistoricos_1Result()
		{
		}
		
		/// <summary>
		/// The DbType Int maps a SQL int, possibly NULL, to Nullable&lt;int&gt;. Without a Name
		/// argument the column name defaults to FuncionID.
		/// </summary>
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
					this._FuncionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionNombre", DbType="VarChar(200)")]
		public string SeccionNombre
		{
			get
			{
				return this._SeccionNombre;
			}
			set
			{
				if ((this._SeccionNombre != value))
				{
					this._SeccionNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Seccionid", DbType="Int")]
		public System.Nullable<int> Seccionid
		{
			get
			{
				return this._Seccionid;
			}
			set
			{
				if ((this._Seccionid != value))
				{
					this._Seccionid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tipoEntradaNombre", DbType="VarChar(200)")]
		public string tipoEntradaNombre
		{
			get
			{
				return this._tipoEntradaNombre;
			}
			set
			{
				if ((this._tipoEntradaNombre != value))
				{
					this._tipoEntradaNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoEntradaPrecio", DbType="Money")]
		public System.Nullable<decimal> TipoEntradaPrecio
		{
			get
			{
				return this._TipoEntradaPrecio;
			}
			set
			{
				if ((this._TipoEntradaPrecio != value))
				{
					this._TipoEntradaPrecio = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoEntradaID", DbType="Int")]
		public System.Nullable<int> TipoEntradaID
		{
			get
			{
				return this._TipoEntradaID;
			}
			set
			{
				if ((this._TipoEntradaID != value))
				{
					this._TipoEntradaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_facturafuncionID", DbType="Int")]
		public System.Nullable<int> facturafuncionID
		{
			get
			{
				return this._facturafuncionID;
			}
			set
			{
				if ((this._facturafuncionID != value))
				{
					this._facturafuncionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_monto", DbType="Money")]
		public System.Nullable<decimal> monto
		{
			get
			{
				return this._monto;
			}
			set
			{
				// Decimal equality compares numeric value and ignores scale. For example, with
				// 10.00m stored, assigning 10.0000m compares as equal and skips the assignment, so
				// the field keeps its original scale of two digits.
				if ((this._monto != value))
				{
					this._monto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPagonombre", DbType="VarChar(200)")]
		public string TipoPagonombre
		{
			get
			{
				return this._TipoPagonombre;
			}
			set
			{
				if ((this._TipoPagonombre != value))
				{
					this._TipoPagonombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPagoID", DbType="Int")]
		public System.Nullable<int> TipoPagoID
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
					this._CanalID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canal", DbType="VarChar(200)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonacionID", DbType="Int")]
		public System.Nullable<int> DonacionID
		{
			get
			{
				return this._DonacionID;
			}
			set
			{
				if ((this._DonacionID != value))
				{
					this._DonacionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoDonacion", DbType="Money")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_codeID", DbType="Int")]
		public System.Nullable<int> codeID
		{
			get
			{
				return this._codeID;
			}
			set
			{
				if ((this._codeID != value))
				{
					this._codeID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadDisponible", DbType="Int")]
		public System.Nullable<int> CantidadDisponible
		{
			get
			{
				return this._CantidadDisponible;
			}
			set
			{
				if ((this._CantidadDisponible != value))
				{
					this._CantidadDisponible = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadAsisgnada", DbType="Int")]
		public System.Nullable<int> CantidadAsisgnada
		{
			get
			{
				return this._CantidadAsisgnada;
			}
			set
			{
				if ((this._CantidadAsisgnada != value))
				{
					this._CantidadAsisgnada = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_disponibilidadID", DbType="Int")]
		public System.Nullable<int> disponibilidadID
		{
			get
			{
				return this._disponibilidadID;
			}
			set
			{
				if ((this._disponibilidadID != value))
				{
					this._disponibilidadID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_codigo", DbType="VarChar(200)")]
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
					this._codigo = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descuento", DbType="Int")]
		public System.Nullable<int> descuento
		{
			get
			{
				return this._descuento;
			}
			set
			{
				if ((this._descuento != value))
				{
					this._descuento = value;
				}
			}
		}
		
		/// <summary>
		/// descuentoPorcentual can be true, false or null. A check such as descuentoPorcentual ==
		/// true treats null as false, while reading .Value on null throws
		/// InvalidOperationException.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descuentoPorcentual", DbType="Bit")]
		public System.Nullable<bool> descuentoPorcentual
		{
			get
			{
				return this._descuentoPorcentual;
			}
			set
			{
				if ((this._descuentoPorcentual != value))
				{
					this._descuentoPorcentual = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PromoCodeID", DbType="Int")]
		public System.Nullable<int> PromoCodeID
		{
			get
			{
				return this._PromoCodeID;
			}
			set
			{
				if ((this._PromoCodeID != value))
				{
					this._PromoCodeID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_montoPago", DbType="Money")]
		public System.Nullable<decimal> montoPago
		{
			get
			{
				return this._montoPago;
			}
			set
			{
				if ((this._montoPago != value))
				{
					this._montoPago = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_facturaID", DbType="Int")]
		public System.Nullable<int> facturaID
		{
			get
			{
				return this._facturaID;
			}
			set
			{
				if ((this._facturaID != value))
				{
					this._facturaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pagoID", DbType="Int")]
		public System.Nullable<int> pagoID
		{
			get
			{
				return this._pagoID;
			}
			set
			{
				if ((this._pagoID != value))
				{
					this._pagoID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZone", DbType="VarChar(200)")]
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
					this._TimeZone = value;
				}
			}
		}
		
		/// <summary>
		/// fecha and funcionfecha are two separate DateTime columns. Nothing here relates them, and
		/// either one can be null on its own.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fecha", DbType="DateTime")]
		public System.Nullable<System.DateTime> fecha
		{
			get
			{
				return this._fecha;
			}
			set
			{
				if ((this._fecha != value))
				{
					this._fecha = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_transaccionID", DbType="Int")]
		public System.Nullable<int> transaccionID
		{
			get
			{
				return this._transaccionID;
			}
			set
			{
				if ((this._transaccionID != value))
				{
					this._transaccionID = value;
				}
			}
		}
		
		/// <summary>
		/// The VarChar(200) length on nombreCliente is declared only for the mapping. The setter
		/// stores strings of any length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nombreCliente", DbType="VarChar(200)")]
		public string nombreCliente
		{
			get
			{
				return this._nombreCliente;
			}
			set
			{
				if ((this._nombreCliente != value))
				{
					this._nombreCliente = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_funcionfecha", DbType="DateTime")]
		public System.Nullable<System.DateTime> funcionfecha
		{
			get
			{
				return this._funcionfecha;
			}
			set
			{
				if ((this._funcionfecha != value))
				{
					this._funcionfecha = value;
				}
			}
		}
		
		/// <summary>
		/// facturaFuncionMonto sits alongside monto and montoPago without any check that they
		/// agree. A row can hold all three with different values, or with some of them null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_facturaFuncionMonto", DbType="Money")]
		public System.Nullable<decimal> facturaFuncionMonto
		{
			get
			{
				return this._facturaFuncionMonto;
			}
			set
			{
				if ((this._facturaFuncionMonto != value))
				{
					this._facturaFuncionMonto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZonaNombre", DbType="VarChar(200)")]
		public string ZonaNombre
		{
			get
			{
				return this._ZonaNombre;
			}
			set
			{
				if ((this._ZonaNombre != value))
				{
					this._ZonaNombre = value;
				}
			}
		}
		
		/// <summary>
		/// Zonaid and ZonaNombre are separate columns, so a row may have a zone id without a name
		/// or a name without an id.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Zonaid", DbType="Int")]
		public System.Nullable<int> Zonaid
		{
			get
			{
				return this._Zonaid;
			}
			set
			{
				// As in the other setters, the assignment runs only when the values differ. With
				// Zonaid null, assigning null is skipped, and assigning 3 stores 3.
				if ((this._Zonaid != value))
				{
					this._Zonaid = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
