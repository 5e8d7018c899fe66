/*
 * Holds one query-result row pairing an Id with a Disponible value, both non-null integers. The
 * setters store only changed values and raise no events.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class sp_ObtenerDisponibidadSeccionResult
	{
		
		private int _Disponible;
		
		private int _Id;
		
		public sp_ObtenerDisponibidadSeccionResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Disponible", DbType="Int NOT NULL")]
		public int Disponible
		{
			get
			{
				return this._Disponible;
			}
			set
			{
				if ((this._Disponible != value))
				{
					this._Disponible = value;
				}
			}
		}
		
		/// <summary>
		/// Spelled Id here, not ID as in the other result types, and mapped under that name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="Int NOT NULL")]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this._Id = value;
				}
			}
		}
	}
}
