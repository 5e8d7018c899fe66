/*
 * Holds one result row with a nullable cantidad and an iso text. It has no table mapping and no
 * change events, so each setter just stores a differing value.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class NewDashBoardHomeAgregadoResult
	{
		
		private System.Nullable<int> _cantidad;
		
		private string _iso;
		
		public NewDashBoardHomeAgregadoResult()
		{
		}
		
		/// <summary>
		/// Nullable because the result column may be null, so readers must handle a missing count.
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
	}
}
