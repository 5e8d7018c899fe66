/*
 * Holds one row describing a membership record. It carries the FacturaMembresiaID and FacturaID
 * keys, MembresiaID and the Membresia name, the client's name and email, Fecha, Monto and the
 * optional Adicional, CantidadTickets, StatusID, and the optional canalID and
 * membresiaadicionalID. Non-null columns map to plain value types and nullable ones to Nullable
 * types, so a missing Adicional or CantidadTickets arrives as null rather than 0. Setters store
 * only changed values and raise no events.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class sp_ObtenerMembresiasPorIDResult
	{
		
		private int _FacturaMembresiaID;
		
		/// <summary>
		/// Decimal(18,2) keeps two decimal places, e.g. 12.5 arrives as 12.50; the value is null
		/// when the column is empty.
		/// </summary>
		private System.Nullable<decimal> _Adicional;
		
		private System.Nullable<int> _CantidadTickets;
		
		private string _EmailCliente;
		
		private int _FacturaID;
		
		/// <summary>
		/// DateTime NOT NULL, so Fecha is never null; a SQL datetime carries no time zone, so the
		/// value arrives with Kind Unspecified.
		/// </summary>
		private System.DateTime _Fecha;
		
		private string _Membresia;
		
		private int _MembresiaID;
		
		/// <summary>
		/// Required, unlike Adicional; adding a null Adicional to Monto gives null under lifted
		/// arithmetic, e.g. 100.00 + null is null.
		/// </summary>
		private decimal _Monto;
		
		private string _NombreCliente;
		
		private int _StatusID;
		
		/// <summary>
		/// canalID and membresiaadicionalID are the only nullable key columns, so either may be
		/// absent on a row.
		/// </summary>
		private System.Nullable<int> _canalID;
		
		private System.Nullable<int> _membresiaadicionalID;
		
		public sp_ObtenerMembresiasPorIDResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaMembresiaID", DbType="Int NOT NULL")]
		public int FacturaMembresiaID
		{
			get
			{
				return this._FacturaMembresiaID;
			}
			set
			{
				// Each setter compares before assigning; for the Nullable fields null equals null,
				// so no write happens.
				if ((this._FacturaMembresiaID != value))
				{
					this._FacturaMembresiaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Adicional", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Adicional
		{
			get
			{
				return this._Adicional;
			}
			set
			{
				if ((this._Adicional != value))
				{
					this._Adicional = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaID", DbType="Int NOT NULL")]
		public int FacturaID
		{
			get
			{
				return this._FacturaID;
			}
			set
			{
				if ((this._FacturaID != value))
				{
					this._FacturaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		public System.DateTime Fecha
		{
			get
			{
				return this._Fecha;
			}
			set
			{
				if ((this._Fecha != value))
				{
					this._Fecha = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Membresia", DbType="VarChar(MAX)")]
		public string Membresia
		{
			get
			{
				return this._Membresia;
			}
			set
			{
				if ((this._Membresia != value))
				{
					this._Membresia = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MembresiaID", DbType="Int NOT NULL")]
		public int MembresiaID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Decimal(18,2) NOT NULL")]
		public decimal Monto
		{
			get
			{
				return this._Monto;
			}
			set
			{
				if ((this._Monto != value))
				{
					this._Monto = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canalID", DbType="Int")]
		public System.Nullable<int> canalID
		{
			get
			{
				return this._canalID;
			}
			set
			{
				if ((this._canalID != value))
				{
					this._canalID = value;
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
