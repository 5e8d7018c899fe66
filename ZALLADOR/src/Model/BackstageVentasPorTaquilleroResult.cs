/*
 * Receives result rows per taquillero with a ticket count and two amounts, each beside a
 * three-character ISO column. Rows are mapped by LINQ to SQL, are not tracked for changes, and
 * each setter stores a value only when it differs.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class BackstageVentasPorTaquilleroResult
	{
		
		/// <summary>
		/// An Int without NOT NULL, so a NULL count arrives as null.
		/// </summary>
		private System.Nullable<int> _cantidadTicket;
		
		/// <summary>
		/// A VarChar(50) column, so values are at most 50 characters.
		/// </summary>
		private string _taquillero;
		
		private System.Nullable<decimal> _Monto1;
		
		private string _ISO1;
		
		private System.Nullable<decimal> _monto2;
		
		private string _ISO2;
		
		public BackstageVentasPorTaquilleroResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cantidadTicket", DbType="Int")]
		public System.Nullable<int> cantidadTicket
		{
			get
			{
				return this._cantidadTicket;
			}
			set
			{
				if ((this._cantidadTicket != value))
				{
					this._cantidadTicket = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_taquillero", DbType="VarChar(50)")]
		public string taquillero
		{
			get
			{
				return this._taquillero;
			}
			set
			{
				if ((this._taquillero != value))
				{
					this._taquillero = value;
				}
			}
		}
		
		/// <summary>
		/// A Money column mapped to a nullable decimal, so a NULL arrives as null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto1", DbType="Money")]
		public System.Nullable<decimal> Monto1
		{
			get
			{
				return this._Monto1;
			}
			set
			{
				if ((this._Monto1 != value))
				{
					this._Monto1 = value;
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks this string as required. The NOT NULL VarChar(3) column always
		/// returns a value of at most three characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ISO1", DbType="VarChar(3) NOT NULL", CanBeNull=false)]
		public string ISO1
		{
			get
			{
				return this._ISO1;
			}
			set
			{
				if ((this._ISO1 != value))
				{
					this._ISO1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_monto2", DbType="Money")]
		public System.Nullable<decimal> monto2
		{
			get
			{
				return this._monto2;
			}
			set
			{
				if ((this._monto2 != value))
				{
					this._monto2 = value;
				}
			}
		}
		
		/// <summary>
		/// Same rule as ISO1: a required string of at most three characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ISO2", DbType="VarChar(3) NOT NULL", CanBeNull=false)]
		public string ISO2
		{
			get
			{
				return this._ISO2;
			}
			set
			{
				if ((this._ISO2 != value))
				{
					this._ISO2 = value;
				}
			}
		}
	}
}
