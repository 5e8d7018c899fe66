/*
 * Receives rows of a query returning categoria with categoriaid, ciudadrecintoid, CiudadNombre, an
 * optional genero with generoid, and CantidadEventos. Like the other result shapes it has no table
 * mapping and raises no change events. LINQ to SQL writes straight into the Storage fields, and
 * the setters only skip equal values.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class MegaMenuResult
	{
		
		private string _categoria;
		
		/// <summary>
		/// categoriaid and ciudadrecintoid are NOT NULL and non-nullable, so a NULL in either
		/// column makes materialization throw instead of yielding a row.
		/// </summary>
		private int _categoriaid;
		
		private int _ciudadrecintoid;
		
		private System.Nullable<int> _CantidadEventos;
		
		private string _CiudadNombre;
		
		private string _genero;
		
		/// <summary>
		/// generoid and CantidadEventos are nullable, so a row without them keeps null rather than
		/// 0; test HasValue before using either.
		/// </summary>
		private System.Nullable<int> _generoid;
		
		public MegaMenuResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoria", DbType="VarChar(MAX)")]
		public string categoria
		{
			get
			{
				return this._categoria;
			}
			set
			{
				if ((this._categoria != value))
				{
					this._categoria = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoriaid", DbType="Int NOT NULL")]
		public int categoriaid
		{
			get
			{
				return this._categoriaid;
			}
			set
			{
				if ((this._categoriaid != value))
				{
					this._categoriaid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ciudadrecintoid", DbType="Int NOT NULL")]
		public int ciudadrecintoid
		{
			get
			{
				return this._ciudadrecintoid;
			}
			set
			{
				if ((this._ciudadrecintoid != value))
				{
					this._ciudadrecintoid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadEventos", DbType="Int")]
		public System.Nullable<int> CantidadEventos
		{
			get
			{
				return this._CantidadEventos;
			}
			set
			{
				if ((this._CantidadEventos != value))
				{
					this._CantidadEventos = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CiudadNombre", DbType="VarChar(MAX)")]
		public string CiudadNombre
		{
			get
			{
				return this._CiudadNombre;
			}
			set
			{
				if ((this._CiudadNombre != value))
				{
					this._CiudadNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_genero", DbType="VarChar(MAX)")]
		public string genero
		{
			get
			{
				return this._genero;
			}
			set
			{
				if ((this._genero != value))
				{
					this._genero = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_generoid", DbType="Int")]
		public System.Nullable<int> generoid
		{
			get
			{
				return this._generoid;
			}
			set
			{
				if ((this._generoid != value))
				{
					this._generoid = value;
				}
			}
		}
	}
}
