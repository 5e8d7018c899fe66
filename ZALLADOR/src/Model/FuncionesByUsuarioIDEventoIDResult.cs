/*
 * Holds one row of a LINQ to SQL query result with a nullable fecha, ID and TimeZone. Each is
 * matched to its column by property name and written directly to its field when rows are read.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class FuncionesByUsuarioIDEventoIDResult
	{
		
		private System.Nullable<System.DateTime> _fecha;
		
		private System.Nullable<int> _ID;
		
		private string _TimeZone;
		
		public FuncionesByUsuarioIDEventoIDResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fecha", DbType="DateTime")]
		public System.Nullable<System.DateTime> fecha
		{
			get
			{
				return this._fecha;
			}
			set
			{
				// Nullable comparison: assigning null over null, or the same date again, stores
				// nothing.
				if ((this._fecha != value))
				{
					this._fecha = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int")]
		public System.Nullable<int> ID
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
		
		/// <summary>
		/// TimeZone is a string column that may be null; it is not the TimeZone entity.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZone", DbType="VarChar(MAX)")]
		public string TimeZone
		{
			get
			{
				return this._TimeZone;
			}
			set
			{
				if ((this._TimeZone != value))
				{
					this._TimeZone = value;
				}
			}
		}
	}
}
