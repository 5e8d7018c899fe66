/*
 * Holds one nullable UsuarioID read from an Int column. Unlike the table classes, its setter
 * raises no change events, and a NULL column stays null rather than becoming 0.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class UsariosPorTourResult
	{
		
		private System.Nullable<int> _UsuarioID;
		
		public UsariosPorTourResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int")]
		public System.Nullable<int> UsuarioID
		{
			get
			{
				return this._UsuarioID;
			}
			set
			{
				if ((this._UsuarioID != value))
				{
					this._UsuarioID = value;
				}
			}
		}
	}
}
