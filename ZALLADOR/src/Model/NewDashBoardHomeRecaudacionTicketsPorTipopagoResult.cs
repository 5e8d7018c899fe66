/*
 * Holds one row of the tickets-by-tipopago result: ISO, cantidad and tipopago, each matched to the
 * column of the same name. Unlike the other two tipopago row types, the count is spelled cantidad
 * here. Code that handles all three types therefore cannot use one property name for the count.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class NewDashBoardHomeRecaudacionTicketsPorTipopagoResult
	{
		
		private string _ISO;
		
		private System.Nullable<int> _cantidad;
		
		private string _tipopago;
		
		public NewDashBoardHomeRecaudacionTicketsPorTipopagoResult()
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
		
		/// <summary>
		/// Storage lets the materializer write _cantidad directly, so a NULL count arrives as null
		/// rather than zero.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tipopago", DbType="VarChar(MAX)")]
		public string tipopago
		{
			get
			{
				return this._tipopago;
			}
			set
			{
				if ((this._tipopago != value))
				{
					this._tipopago = value;
				}
			}
		}
	}
}
