/*
 * Holds one row of a LINQ to SQL query result: a ticket count, a channel text, and two money
 * amounts, each paired with a three-character code. Each public property's ColumnAttribute ties it
 * to a result column. The Storage value in that attribute names the private field that LINQ to SQL
 * fills when it reads a row, so building an object writes the fields directly rather than going
 * through the setters.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace ZALLADOR.Model
{
	public partial class BackstageVentasPorCanalResult
	{
		
		/// <summary>
		/// Nullable because the Int column allows NULL, so a row with no count yields null here,
		/// not zero.
		/// </summary>
		private System.Nullable<int> _cantidadTicket;
		
		private string _canal;
		
		private System.Nullable<decimal> _Monto1;
		
		private string _ISO1;
		
		private System.Nullable<decimal> _monto2;
		
		private string _ISO2;
		
		public BackstageVentasPorCanalResult()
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
				// The comparison is lifted on Nullable<int>, so changing null to 0 counts as a
				// change and 0 is stored. An equal value is skipped, and no notification is raised
				// either way.
				if ((this._cantidadTicket != value))
				{
					this._cantidadTicket = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canal", DbType="VarChar(50)")]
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
		/// CanBeNull=false declares this column NOT NULL, although the string field itself could
		/// still be set to null by code.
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
