/*
 * Holds one row of a stored procedure result, a non-null DateTime and a Decimal(18,2) amount,
 * which LINQ to SQL fills through the Storage fields named in the column attributes; unlike the
 * table entities, these setters raise no change notifications.
 */
#pragma warning disable 1591
namespace SGB.Datos
{
	using System;
	
	public partial class spRptDashboard_DetalleCanalSubRedResult
	{
		
		private System.DateTime _obtenerFecha;
		
		private decimal _Monto;
		
		public spRptDashboard_DetalleCanalSubRedResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_obtenerFecha", DbType="DateTime NOT NULL")]
		public System.DateTime obtenerFecha
		{
			get
			{
				return this._obtenerFecha;
			}
			set
			{
				if ((this._obtenerFecha != value))
				{
					this._obtenerFecha = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Decimal(18,2) NOT NULL")]
		public decimal Monto
		{
			get
			{
				return this._Monto;
			}
			set
			{
				if ((this._Monto != value))
				{
					this._Monto = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
