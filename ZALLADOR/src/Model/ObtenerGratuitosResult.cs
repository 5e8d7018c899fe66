/*
 * Holds one row of the gratuitos listing. It carries the ids for categoria, genero, evento and
 * ciudadrecinto, the categoria, genero and evento names, the categoriaNombreIngles and
 * generoNombreIngles variants, a timezoneNombre and the funcionFecha. Every column is nullable, so
 * any of these ids may be missing on a given row. Properties match columns by name, and the
 * private fields are written directly when rows are read. The setters therefore run only when
 * other code assigns values by hand.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class ObtenerGratuitosResult
	{
		
		private System.Nullable<int> _categoriaID;
		
		/// <summary>
		/// A row may carry no ciudadrecintoID, so filtering on it needs a HasValue check.
		/// </summary>
		private System.Nullable<int> _ciudadrecintoID;
		
		private System.Nullable<int> _eventoID;
		
		private string _categoriaNombre;
		
		/// <summary>
		/// This value is stored independently of categoriaNombre. Nothing here falls back from one
		/// to the other when one of them is null.
		/// </summary>
		private string _categoriaNombreIngles;
		
		private string _eventoNombre;
		
		private string _generoNombre;
		
		private string _generoNombreIngles;
		
		private string _timezoneNombre;
		
		/// <summary>
		/// funcionFecha is a plain DateTime with no offset. timezoneNombre is a separate column,
		/// and nothing in this type combines the two, so any conversion between them happens in the
		/// caller.
		/// </summary>
		private System.Nullable<System.DateTime> _funcionFecha;
		
		private System.Nullable<int> _generoID;
		
		public ObtenerGratuitosResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoriaID", DbType="Int")]
		public System.Nullable<int> categoriaID
		{
			get
			{
				return this._categoriaID;
			}
			set
			{
				if ((this._categoriaID != value))
				{
					this._categoriaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ciudadrecintoID", DbType="Int")]
		public System.Nullable<int> ciudadrecintoID
		{
			get
			{
				return this._ciudadrecintoID;
			}
			set
			{
				if ((this._ciudadrecintoID != value))
				{
					this._ciudadrecintoID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventoID", DbType="Int")]
		public System.Nullable<int> eventoID
		{
			get
			{
				return this._eventoID;
			}
			set
			{
				if ((this._eventoID != value))
				{
					this._eventoID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoriaNombre", DbType="VarChar(MAX)")]
		public string categoriaNombre
		{
			get
			{
				return this._categoriaNombre;
			}
			set
			{
				if ((this._categoriaNombre != value))
				{
					this._categoriaNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoriaNombreIngles", DbType="VarChar(MAX)")]
		public string categoriaNombreIngles
		{
			get
			{
				return this._categoriaNombreIngles;
			}
			set
			{
				if ((this._categoriaNombreIngles != value))
				{
					this._categoriaNombreIngles = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventoNombre", DbType="VarChar(MAX)")]
		public string eventoNombre
		{
			get
			{
				return this._eventoNombre;
			}
			set
			{
				if ((this._eventoNombre != value))
				{
					this._eventoNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_generoNombre", DbType="VarChar(MAX)")]
		public string generoNombre
		{
			get
			{
				return this._generoNombre;
			}
			set
			{
				if ((this._generoNombre != value))
				{
					this._generoNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_generoNombreIngles", DbType="VarChar(MAX)")]
		public string generoNombreIngles
		{
			get
			{
				return this._generoNombreIngles;
			}
			set
			{
				if ((this._generoNombreIngles != value))
				{
					this._generoNombreIngles = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_timezoneNombre", DbType="VarChar(MAX)")]
		public string timezoneNombre
		{
			get
			{
				return this._timezoneNombre;
			}
			set
			{
				if ((this._timezoneNombre != value))
				{
					this._timezoneNombre = value;
				}
			}
		}
		
		/// <summary>
		/// The != check treats two nulls as equal and a null versus a date as different. Setting
		/// null over an existing date therefore does clear it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_funcionFecha", DbType="DateTime")]
		public System.Nullable<System.DateTime> funcionFecha
		{
			get
			{
				return this._funcionFecha;
			}
			set
			{
				if ((this._funcionFecha != value))
				{
					this._funcionFecha = value;
				}
			}
		}
		
		/// <summary>
		/// generoID is declared last, although it pairs with generoNombre. Declaration order has no
		/// effect on the mapping, because columns are bound by name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_generoID", DbType="Int")]
		public System.Nullable<int> generoID
		{
			get
			{
				return this._generoID;
			}
			set
			{
				if ((this._generoID != value))
				{
					this._generoID = value;
				}
			}
		}
	}
}
