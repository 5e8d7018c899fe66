/*
 * Holds one result row of cantidad, fecha, iso and monto, read by column name, with no table
 * mapping and no change events. Each setter stores a value only when it differs from the current
 * one.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class NewDashBoardHomeDonacionesPorDiaResult
	{
		
		private System.Nullable<int> _cantidad;
		
		/// <summary>
		/// A null fecha means the column came back null, not that it holds a default date.
		/// </summary>
		private System.Nullable<System.DateTime> _fecha;
		
		private string _iso;
		
		private System.Nullable<decimal> _monto;
		
		public NewDashBoardHomeDonacionesPorDiaResult()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_iso", DbType="VarChar(MAX)")]
		public string iso
		{
			get
			{
				return this._iso;
			}
			set
			{
				if ((this._iso != value))
				{
					this._iso = value;
				}
			}
		}
		
		/// <summary>
		/// The Decimal(18,2) column keeps two digits after the point, and like cantidad the value
		/// is nullable, so sums over rows must handle null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_monto", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> monto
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
	}
}
