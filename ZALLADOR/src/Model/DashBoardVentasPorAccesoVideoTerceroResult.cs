/*
 * Holds one row of a LINQ to SQL result with a name and two nullable counts. Each property is
 * mapped through ColumnAttribute to a column whose Storage field is written when rows are read.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace ZALLADOR.Model
{
	public partial class DashBoardVentasPorAccesoVideoTerceroResult
	{
		
		private string _nombre;
		
		/// <summary>
		/// Both counts come from nullable Int columns, so a missing count arrives as null rather
		/// than 0. Sums over rows therefore need a null check or GetValueOrDefault.
		/// </summary>
		private System.Nullable<int> _cantidad;
		
		private System.Nullable<int> _visualizacion;
		
		public DashBoardVentasPorAccesoVideoTerceroResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nombre", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string nombre
		{
			get
			{
				return this._nombre;
			}
			set
			{
				if ((this._nombre != value))
				{
					this._nombre = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_visualizacion", DbType="Int")]
		public System.Nullable<int> visualizacion
		{
			get
			{
				return this._visualizacion;
			}
			set
			{
				if ((this._visualizacion != value))
				{
					this._visualizacion = value;
				}
			}
		}
	}
}
