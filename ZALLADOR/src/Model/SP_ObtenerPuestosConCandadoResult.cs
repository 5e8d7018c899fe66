/*
 * Holds one row returned by a LINQ to SQL stored-procedure call, a single nullable VarChar(MAX)
 * string; the setter keeps a value only when it differs and raises no change notification.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class SP_ObtenerPuestosConCandadoResult
	{
		
		private string _IDPuestoWeb;
		
		public SP_ObtenerPuestosConCandadoResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDPuestoWeb", DbType="VarChar(MAX)")]
		public string IDPuestoWeb
		{
			get
			{
				return this._IDPuestoWeb;
			}
			set
			{
				if ((this._IDPuestoWeb != value))
				{
					this._IDPuestoWeb = value;
				}
			}
		}
	}
}
