/*
 * Carries one result row with Author, AuthorBio, Correo and ID, populated through the Storage
 * fields named in its Column attributes. Nothing is tracked and no event is raised on change.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class ValidarVideoLoginResult
	{
		
		private string _Author;
		
		private string _AuthorBio;
		
		private string _Correo;
		
		private int _ID;
		
		public ValidarVideoLoginResult()
		{
		}
		
		/// <summary>
		/// VarChar(MAX) columns map to string and are null when the column value is null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Author", DbType="VarChar(MAX)")]
		public string Author
		{
			get
			{
				return this._Author;
			}
			set
			{
				if ((this._Author != value))
				{
					this._Author = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuthorBio", DbType="VarChar(MAX)")]
		public string AuthorBio
		{
			get
			{
				return this._AuthorBio;
			}
			set
			{
				if ((this._AuthorBio != value))
				{
					this._AuthorBio = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Correo", DbType="VarChar(MAX)")]
		public string Correo
		{
			get
			{
				return this._Correo;
			}
			set
			{
				if ((this._Correo != value))
				{
					this._Correo = value;
				}
			}
		}
		
		/// <summary>
		/// ID is Int NOT NULL, so it cannot be null and reads 0 on a fresh instance.
		/// </summary>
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
	}
}
