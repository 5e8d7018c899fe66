/*
 * Holds one row of a LINQ to SQL result with three integer columns, local, tercero and total. Each
 * is mapped by ColumnAttribute to a Storage field that is filled while reading.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace ZALLADOR.Model
{
	public partial class DashBoardVentasVideoGraficaResult
	{
		
		/// <summary>
		/// local is Int NOT NULL, but tercero and total may be NULL. total is not computed here, so
		/// it need not equal local plus tercero.
		/// </summary>
		private int _local;
		
		private System.Nullable<int> _tercero;
		
		private System.Nullable<int> _total;
		
		public DashBoardVentasVideoGraficaResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_local", DbType="Int NOT NULL")]
		public int local
		{
			get
			{
				return this._local;
			}
			set
			{
				if ((this._local != value))
				{
					this._local = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tercero", DbType="Int")]
		public System.Nullable<int> tercero
		{
			get
			{
				return this._tercero;
			}
			set
			{
				if ((this._tercero != value))
				{
					this._tercero = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_total", DbType="Int")]
		public System.Nullable<int> total
		{
			get
			{
				return this._total;
			}
			set
			{
				if ((this._total != value))
				{
					this._total = value;
				}
			}
		}
	}
}
