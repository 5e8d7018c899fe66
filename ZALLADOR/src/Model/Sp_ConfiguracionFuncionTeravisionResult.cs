/*
 * Holds one row returned by the Sp_ConfiguracionFuncionTeravision query, filled by LINQ to SQL
 * through the column-mapped properties. Setters assign only when the value differs and raise no
 * change events, so instances are plain read results that a DataContext does not track for
 * updates.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class Sp_ConfiguracionFuncionTeravisionResult
	{
		
		private int _CantidadMaximaEntradas;
		
		/// <summary>
		/// Null when the column is NULL. The lifted != in the setter treats two nulls as equal, so
		/// assigning null over null does nothing.
		/// </summary>
		private System.Nullable<int> _CantidadMaximaEntradasTaquilla;
		
		private string _ISO;
		
		private bool _MostrarDecimales;
		
		private string _Nombre;
		
		public Sp_ConfiguracionFuncionTeravisionResult()
		{
		}
		
		/// <summary>
		/// The column is NOT NULL, so every row supplies a value, and a zero here came from the
		/// database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaximaEntradas", DbType="Int NOT NULL")]
		public int CantidadMaximaEntradas
		{
			get
			{
				return this._CantidadMaximaEntradas;
			}
			set
			{
				if ((this._CantidadMaximaEntradas != value))
				{
					this._CantidadMaximaEntradas = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaximaEntradasTaquilla", DbType="Int")]
		public System.Nullable<int> CantidadMaximaEntradasTaquilla
		{
			get
			{
				return this._CantidadMaximaEntradasTaquilla;
			}
			set
			{
				if ((this._CantidadMaximaEntradasTaquilla != value))
				{
					this._CantidadMaximaEntradasTaquilla = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ISO", DbType="VarChar(MAX)")]
		public string ISO
		{
			get
			{
				return this._ISO;
			}
			set
			{
				if ((this._ISO != value))
				{
					this._ISO = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MostrarDecimales", DbType="Bit NOT NULL")]
		public bool MostrarDecimales
		{
			get
			{
				return this._MostrarDecimales;
			}
			set
			{
				if ((this._MostrarDecimales != value))
				{
					this._MostrarDecimales = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(MAX)")]
		public string Nombre
		{
			get
			{
				return this._Nombre;
			}
			set
			{
				if ((this._Nombre != value))
				{
					this._Nombre = value;
				}
			}
		}
	}
}
