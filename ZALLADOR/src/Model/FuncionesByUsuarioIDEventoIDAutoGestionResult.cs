/*
 * Holds one row of a LINQ to SQL query result with five nullable columns, each matched by property
 * name. Setters store only differing values and raise no events, so nothing tracks edits to these
 * objects.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class FuncionesByUsuarioIDEventoIDAutoGestionResult
	{
		
		/// <summary>
		/// ID is nullable here, unlike a table's identity key, so a row may arrive with no ID.
		/// </summary>
		private System.Nullable<int> _ID;
		
		private System.Nullable<int> _PaisID;
		
		private string _TimeZone;
		
		private System.Nullable<System.DateTime> _fecha;
		
		private System.Nullable<int> _statusid;
		
		public FuncionesByUsuarioIDEventoIDAutoGestionResult()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int")]
		public System.Nullable<int> PaisID
		{
			get
			{
				return this._PaisID;
			}
			set
			{
				if ((this._PaisID != value))
				{
					this._PaisID = value;
				}
			}
		}
		
		/// <summary>
		/// TimeZone is plain text here, not the TimeZone entity, and may be null.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fecha", DbType="DateTime")]
		public System.Nullable<System.DateTime> fecha
		{
			get
			{
				return this._fecha;
			}
			set
			{
				if ((this._fecha != value))
				{
					this._fecha = value;
				}
			}
		}
		
		/// <summary>
		/// statusid is a bare nullable int, and nothing in this class links it to a Status object.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_statusid", DbType="Int")]
		public System.Nullable<int> statusid
		{
			get
			{
				return this._statusid;
			}
			set
			{
				if ((this._statusid != value))
				{
					this._statusid = value;
				}
			}
		}
	}
}
