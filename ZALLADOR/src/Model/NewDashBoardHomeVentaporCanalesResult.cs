/*
 * Holds one row of the ventas-por-canales result: a canal string and its nullable cantidad,
 * matched to columns of the same names.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class NewDashBoardHomeVentaporCanalesResult
	{
		
		private string _canal;
		
		private System.Nullable<int> _cantidad;
		
		public NewDashBoardHomeVentaporCanalesResult()
		{
		}
		
		/// <summary>
		/// A NULL canal comes through as a null string. Using it directly as a Dictionary key would
		/// throw ArgumentNullException, so it needs a check first.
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
	}
}
