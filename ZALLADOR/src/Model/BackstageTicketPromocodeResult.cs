/*
 * Receives one row of a LINQ to SQL query result holding ISO, cantidad, code, descuento, monto and
 * porcentual. There is no table attribute and no change event, so rows are read but not tracked
 * for updates. Each setter stores a value only when it differs from the current one.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class BackstageTicketPromocodeResult
	{
		
		private string _ISO;
		
		/// <summary>
		/// The column is Int without NOT NULL, so a NULL arrives as null rather than 0.
		/// </summary>
		private System.Nullable<int> _cantidad;
		
		private string _code;
		
		/// <summary>
		/// A nullable Decimal(18,2), so a missing descuento stays apart from a zero one.
		/// </summary>
		private System.Nullable<decimal> _descuento;
		
		/// <summary>
		/// Declared NOT NULL, so it maps to a plain decimal that always holds a value.
		/// </summary>
		private decimal _monto;
		
		/// <summary>
		/// A Bit NOT NULL column, so it arrives as a plain bool.
		/// </summary>
		private bool _porcentual;
		
		public BackstageTicketPromocodeResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ISO", DbType="VarChar(MAX)")]
		public string ISO
		{
			get
			{
				return this._ISO;
			}
			set
			{
				if ((this._ISO != value))
				{
					this._ISO = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cantidad", DbType="Int")]
		public System.Nullable<int> cantidad
		{
			get
			{
				return this._cantidad;
			}
			set
			{
				if ((this._cantidad != value))
				{
					this._cantidad = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_code", DbType="VarChar(MAX)")]
		public string code
		{
			get
			{
				return this._code;
			}
			set
			{
				if ((this._code != value))
				{
					this._code = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descuento", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> descuento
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_monto", DbType="Decimal(18,2) NOT NULL")]
		public decimal monto
		{
			get
			{
				return this._monto;
			}
			set
			{
				if ((this._monto != value))
				{
					this._monto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_porcentual", DbType="Bit NOT NULL")]
		public bool porcentual
		{
			get
			{
				return this._porcentual;
			}
			set
			{
				if ((this._porcentual != value))
				{
					this._porcentual = value;
				}
			}
		}
	}
}
