/*
 * Holds one row of the sales-by-evento result: the evento name and id, an activo value stored as a
 * nullable int, the ISO string, a monto total and a tickets count. Every column here is nullable,
 * including id, so a row can carry no event id at all. Properties match columns by name and are
 * filled through their private fields.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class NewDashBoardHomeVentasPorEventoResult
	{
		
		private string _ISO;
		
		private System.Nullable<int> _activo;
		
		private string _evento;
		
		private System.Nullable<int> _id;
		
		private System.Nullable<decimal> _monto;
		
		private System.Nullable<int> _tickets;
		
		public NewDashBoardHomeVentasPorEventoResult()
		{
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
		
		/// <summary>
		/// activo is an int rather than a bool, so any integer the query returns passes through
		/// unchanged. Reading it as a flag means deciding how to treat null and values other than 0
		/// and 1.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_activo", DbType="Int")]
		public System.Nullable<int> activo
		{
			get
			{
				return this._activo;
			}
			set
			{
				if ((this._activo != value))
				{
					this._activo = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_evento", DbType="VarChar(MAX)")]
		public string evento
		{
			get
			{
				return this._evento;
			}
			set
			{
				if ((this._evento != value))
				{
					this._evento = value;
				}
			}
		}
		
		/// <summary>
		/// id is nullable, so code that matches or deduplicates rows by id has to handle rows where
		/// it is missing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int")]
		public System.Nullable<int> id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_monto", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> monto
		{
			get
			{
				return this._monto;
			}
			set
			{
				if ((this._monto != value))
				{
					this._monto = value;
				}
			}
		}
		
		/// <summary>
		/// tickets and monto are separate nullable columns, so one can be null while the other has
		/// a value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tickets", DbType="Int")]
		public System.Nullable<int> tickets
		{
			get
			{
				return this._tickets;
			}
			set
			{
				if ((this._tickets != value))
				{
					this._tickets = value;
				}
			}
		}
	}
}
