/*
 * Receives result rows with two amounts, two ISO strings and a NombreEspanol name, mapped by LINQ
 * to SQL without change tracking. Every column is nullable, and each setter stores a value only
 * when it differs.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class BackstageVentasMetodoPAgoResult
	{
		
		/// <summary>
		/// ISO1, ISO2, Monto1 and monto2 are independent columns; nothing in the class ties one
		/// amount to one ISO.
		/// </summary>
		private string _ISO1;
		
		private string _ISO2;
		
		/// <summary>
		/// Nullable Decimal(18,2), so a missing amount arrives as null and not as 0.
		/// </summary>
		private System.Nullable<decimal> _Monto1;
		
		private System.Nullable<decimal> _monto2;
		
		private string _NombreEspanol;
		
		public BackstageVentasMetodoPAgoResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ISO1", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ISO2", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto1", DbType="Decimal(18,2)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_monto2", DbType="Decimal(18,2)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreEspanol", DbType="VarChar(MAX)")]
		public string NombreEspanol
		{
			get
			{
				return this._NombreEspanol;
			}
			set
			{
				if ((this._NombreEspanol != value))
				{
					this._NombreEspanol = value;
				}
			}
		}
	}
}
