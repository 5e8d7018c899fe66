/*
 * Carries one nullable integer ID for each row of a query result; it has no table mapping and no
 * change events, so it is untracked and LINQ to SQL fills it through _ID.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class FuncionesByUsuarioIDResult
	{
		
		private System.Nullable<int> _ID;
		
		public FuncionesByUsuarioIDResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int")]
		public System.Nullable<int> ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if ((this._ID != value))
				{
					this._ID = value;
				}
			}
		}
	}
}
