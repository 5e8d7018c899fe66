/*
 * Holds one row of the streaming-by-tipopago result: a nullable Cantidad plus the ISO and tipopago
 * strings. Its shape matches the RecaudacionDonaciones row type column for column, but the two are
 * separate classes. A change to one query's columns therefore has to be made in its own class.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class NewDashBoardHomeRecaudacionStreamingPorTipopagoResult
	{
		
		private System.Nullable<int> _Cantidad;
		
		private string _ISO;
		
		private string _tipopago;
		
		public NewDashBoardHomeRecaudacionStreamingPorTipopagoResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cantidad", DbType="Int")]
		public System.Nullable<int> Cantidad
		{
			get
			{
				return this._Cantidad;
			}
			set
			{
				if ((this._Cantidad != value))
				{
					this._Cantidad = value;
				}
			}
		}
		
		/// <summary>
		/// VarChar(MAX) gives ISO no length limit. A NULL column arrives as a null string, so code
		/// that groups or compares by ISO has to allow for null.
		/// </summary>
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
