/*
 * Holds one row of a result set with user fields such as Login, Cargo and StatusID, plus optional
 * EmpresaID and ProductoraID, filled through LINQ to SQL column mapping. The class has no Table
 * attribute and raises no change events, so edits to an instance are not tracked for saving.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class ValidarUsuarioResult
	{
		
		private bool _AdministradorReportesIntranet;
		
		private string _Cargo;
		
		private System.Nullable<int> _EmpresaID;
		
		private int _ID;
		
		private string _Login;
		
		private int _PersonaID;
		
		private System.Nullable<int> _ProductoraID;
		
		private int _StatusID;
		
		public ValidarUsuarioResult()
		{
		}
		
		/// <summary>
		/// Because Storage names the backing field, materialization writes
		/// _AdministradorReportesIntranet directly rather than going through this setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdministradorReportesIntranet", DbType="Bit NOT NULL")]
		public bool AdministradorReportesIntranet
		{
			get
			{
				return this._AdministradorReportesIntranet;
			}
			set
			{
				// The setter only stores a value that differs from the current one and has no
				// other side effects.
				if ((this._AdministradorReportesIntranet != value))
				{
					this._AdministradorReportesIntranet = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cargo", DbType="VarChar(MAX)")]
		public string Cargo
		{
			get
			{
				return this._Cargo;
			}
			set
			{
				if ((this._Cargo != value))
				{
					this._Cargo = value;
				}
			}
		}
		
		/// <summary>
		/// Null when the row has no EmpresaID; check HasValue before reading Value, which throws
		/// InvalidOperationException on null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmpresaID", DbType="Int")]
		public System.Nullable<int> EmpresaID
		{
			get
			{
				return this._EmpresaID;
			}
			set
			{
				if ((this._EmpresaID != value))
				{
					this._EmpresaID = value;
				}
			}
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Login", DbType="VarChar(MAX)")]
		public string Login
		{
			get
			{
				return this._Login;
			}
			set
			{
				if ((this._Login != value))
				{
					this._Login = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonaID", DbType="Int NOT NULL")]
		public int PersonaID
		{
			get
			{
				return this._PersonaID;
			}
			set
			{
				if ((this._PersonaID != value))
				{
					this._PersonaID = value;
				}
			}
		}
		
		/// <summary>
		/// Nullable like EmpresaID, so a row may carry neither ID, one of them or both.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoraID", DbType="Int")]
		public System.Nullable<int> ProductoraID
		{
			get
			{
				return this._ProductoraID;
			}
			set
			{
				if ((this._ProductoraID != value))
				{
					this._ProductoraID = value;
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL, so it always holds a number; a fresh instance reads 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int NOT NULL")]
		public int StatusID
		{
			get
			{
				return this._StatusID;
			}
			set
			{
				if ((this._StatusID != value))
				{
					this._StatusID = value;
				}
			}
		}
	}
}
