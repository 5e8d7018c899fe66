/*
 * Holds one row returned for an event: a non-null ID plus the text columns Nombre, Descripcion,
 * VideoUrl, CategoriaNombre, CensuraNombre, GeneroNombre and TalentoNombre. Each column is mapped
 * through its Storage field, so rows are filled by writing the fields directly rather than through
 * the setters. The setters assign only on change and raise no notification events.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class sp_ObtenerEventoPorIDResult
	{
		
		/// <summary>
		/// The only non-null column; every VarChar(MAX) column may come back null, so callers must
		/// handle a null name or URL.
		/// </summary>
		private int _ID;
		
		private string _CategoriaNombre;
		
		private string _CensuraNombre;
		
		private string _Descripcion;
		
		private string _GeneroNombre;
		
		private string _Nombre;
		
		private string _TalentoNombre;
		
		private string _VideoUrl;
		
		public sp_ObtenerEventoPorIDResult()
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
				// Comparing first makes assigning the same value a no-op.
				if ((this._ID != value))
				{
					this._ID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CategoriaNombre", DbType="VarChar(MAX)")]
		public string CategoriaNombre
		{
			get
			{
				return this._CategoriaNombre;
			}
			set
			{
				if ((this._CategoriaNombre != value))
				{
					this._CategoriaNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CensuraNombre", DbType="VarChar(MAX)")]
		public string CensuraNombre
		{
			get
			{
				return this._CensuraNombre;
			}
			set
			{
				if ((this._CensuraNombre != value))
				{
					this._CensuraNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(MAX)")]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				if ((this._Descripcion != value))
				{
					this._Descripcion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GeneroNombre", DbType="VarChar(MAX)")]
		public string GeneroNombre
		{
			get
			{
				return this._GeneroNombre;
			}
			set
			{
				if ((this._GeneroNombre != value))
				{
					this._GeneroNombre = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TalentoNombre", DbType="VarChar(MAX)")]
		public string TalentoNombre
		{
			get
			{
				return this._TalentoNombre;
			}
			set
			{
				if ((this._TalentoNombre != value))
				{
					this._TalentoNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VideoUrl", DbType="VarChar(MAX)")]
		public string VideoUrl
		{
			get
			{
				return this._VideoUrl;
			}
			set
			{
				if ((this._VideoUrl != value))
				{
					this._VideoUrl = value;
				}
			}
		}
	}
}
