/*
 * Holds one row of the Sp_ObtenerPuestosBloqueados result: a single text column, IDPuestoWeb, that
 * may be null. Its setter assigns without raising change events.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class Sp_ObtenerPuestosBloqueadosResult
	{
		
		private string _IDPuestoWeb;
		
		public Sp_ObtenerPuestosBloqueadosResult()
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
