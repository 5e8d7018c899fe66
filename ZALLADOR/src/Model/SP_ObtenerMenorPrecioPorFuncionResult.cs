/*
 * Holds one row returned by a LINQ to SQL stored-procedure call: a single price that its
 * Decimal(18,2) NOT NULL mapping keeps from ever being null, written by the mapper straight into
 * _Precio.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class SP_ObtenerMenorPrecioPorFuncionResult
	{
		
		private decimal _Precio;
		
		public SP_ObtenerMenorPrecioPorFuncionResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Precio", DbType="Decimal(18,2) NOT NULL")]
		public decimal Precio
		{
			get
			{
				return this._Precio;
			}
			set
			{
				if ((this._Precio != value))
				{
					this._Precio = value;
				}
			}
		}
	}
}
