/*
 * Holds one row of a LINQ to SQL procedure result. MontoTotal is the only non-nullable column,
 * mapped as Decimal(18,2) NOT NULL to decimal; the remaining ids, counts, amounts and the purchase
 * date are Nullable types and the text columns are strings, so each of those can be null.
 * Properties reach private fields through Storage, and setters store a value only when it differs,
 * raising no notification.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class SP_ObtenerFacturasMembresiaResult
	{
		
		/// <summary>
		/// Nullable&lt;int&gt; keeps a NULL key distinct from 0, which a plain int could not.
		/// </summary>
		private System.Nullable<int> _FacturaMembresiaID;
		
		private System.Nullable<int> _CanalID;
		
		/// <summary>
		/// A NULL count stays null rather than becoming 0, so arithmetic with it yields null under
		/// lifted operators; for example null + 2 is null.
		/// </summary>
		private System.Nullable<int> _CantidadTickets;
		
		private string _EmailCliente;
		
		/// <summary>
		/// Nullable DateTime; under lifted != a stored null compared with a new date counts as
		/// different, so the date is written.
		/// </summary>
		private System.Nullable<System.DateTime> _FechaCompra;
		
		private System.Nullable<int> _MembresiaID;
		
		/// <summary>
		/// Decimal(18,2) in the database; MontoAdicional can be null while MontoTotal cannot, so
		/// adding them, for example 50.00m + null, gives null rather than 50.00.
		/// </summary>
		private System.Nullable<decimal> _MontoAdicional;
		
		/// <summary>
		/// The only value here without a Nullable wrapper; a fresh instance reads 0 until the
		/// mapper sets it.
		/// </summary>
		private decimal _MontoTotal;
		
		private string _NombreCliente;
		
		private string _NombreMembresia;
		
		private System.Nullable<int> _StatusID;
		
		/// <summary>
		/// Storage names this field exactly, so renaming it requires updating the attribute on
		/// membresiaadicionalID.
		/// </summary>
		private System.Nullable<int> _membresiaadicionalID;
		
		public SP_ObtenerFacturasMembresiaResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaMembresiaID", DbType="Int")]
		public System.Nullable<int> FacturaMembresiaID
		{
			get
			{
				return this._FacturaMembresiaID;
			}
			set
			{
				if ((this._FacturaMembresiaID != value))
				{
					this._FacturaMembresiaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanalID", DbType="Int")]
		public System.Nullable<int> CanalID
		{
			get
			{
				return this._CanalID;
			}
			set
			{
				if ((this._CanalID != value))
				{
					this._CanalID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadTickets", DbType="Int")]
		public System.Nullable<int> CantidadTickets
		{
			get
			{
				return this._CantidadTickets;
			}
			set
			{
				if ((this._CantidadTickets != value))
				{
					this._CantidadTickets = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailCliente", DbType="VarChar(MAX)")]
		public string EmailCliente
		{
			get
			{
				return this._EmailCliente;
			}
			set
			{
				if ((this._EmailCliente != value))
				{
					this._EmailCliente = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaCompra", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaCompra
		{
			get
			{
				return this._FechaCompra;
			}
			set
			{
				// Lifted comparison treats two nulls as equal, so assigning null when already null
				// does nothing.
				if ((this._FechaCompra != value))
				{
					this._FechaCompra = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MembresiaID", DbType="Int")]
		public System.Nullable<int> MembresiaID
		{
			get
			{
				return this._MembresiaID;
			}
			set
			{
				if ((this._MembresiaID != value))
				{
					this._MembresiaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoAdicional", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> MontoAdicional
		{
			get
			{
				return this._MontoAdicional;
			}
			set
			{
				if ((this._MontoAdicional != value))
				{
					this._MontoAdicional = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoTotal", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoTotal
		{
			get
			{
				return this._MontoTotal;
			}
			set
			{
				if ((this._MontoTotal != value))
				{
					this._MontoTotal = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreCliente", DbType="VarChar(MAX)")]
		public string NombreCliente
		{
			get
			{
				return this._NombreCliente;
			}
			set
			{
				if ((this._NombreCliente != value))
				{
					this._NombreCliente = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreMembresia", DbType="VarChar(MAX)")]
		public string NombreMembresia
		{
			get
			{
				return this._NombreMembresia;
			}
			set
			{
				if ((this._NombreMembresia != value))
				{
					this._NombreMembresia = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int")]
		public System.Nullable<int> StatusID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_membresiaadicionalID", DbType="Int")]
		public System.Nullable<int> membresiaadicionalID
		{
			get
			{
				return this._membresiaadicionalID;
			}
			set
			{
				if ((this._membresiaadicionalID != value))
				{
					this._membresiaadicionalID = value;
				}
			}
		}
	}
}
