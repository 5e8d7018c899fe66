/*
 * Holds one query-result row: an ID, a name, a URL and a category ID and name. Each setter writes
 * its field only when the value differs and raises no notification. The rows are therefore plain
 * read results rather than tracked entities.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class sp_EventosMasVendidosResult
	{
		
		private int _ID;
		
		private string _Nombre;
		
		private string _URL;
		
		/// <summary>
		/// Int NOT NULL, so every row carries a category ID, while the VarChar(MAX) name and URL
		/// columns may be null.
		/// </summary>
		private int _CategoriaID;
		
		private string _CategoriaNombre;
		
		public sp_EventosMasVendidosResult()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_URL", DbType="VarChar(MAX)")]
		public string URL
		{
			get
			{
				return this._URL;
			}
			set
			{
				if ((this._URL != value))
				{
					this._URL = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CategoriaID", DbType="Int NOT NULL")]
		public int CategoriaID
		{
			get
			{
				return this._CategoriaID;
			}
			set
			{
				if ((this._CategoriaID != value))
				{
					this._CategoriaID = value;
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
	}
}
