/*
 * Holds one search-result row with a single non-null integer ID column. Its setter raises no
 * change events, so these rows are not change-tracked.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class sp_BuscarUsuariosFiltrosResult
	{
		
		private int _ID;
		
		public sp_BuscarUsuariosFiltrosResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int NOT NULL")]
		public int ID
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
