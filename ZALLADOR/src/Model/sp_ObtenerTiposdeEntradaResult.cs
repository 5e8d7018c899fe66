/*
 * Holds one query-result row: ID, Nombre, Precio, the EtapaID and SeccionID keys and the Estandard
 * flag. Every column but Nombre is NOT NULL and maps to a plain value type, so only Nombre can be
 * null. Setters store changed values only and raise no events.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class sp_ObtenerTiposdeEntradaResult
	{
		
		/// <summary>
		/// Mapped from a Bit column: 1 reads as true and 0 as false.
		/// </summary>
		private bool _Estandard;
		
		private int _EtapaID;
		
		private int _ID;
		
		private string _Nombre;
		
		/// <summary>
		/// Decimal(18,2), e.g. a stored 25 arrives as 25.00.
		/// </summary>
		private decimal _Precio;
		
		private int _SeccionID;
		
		public sp_ObtenerTiposdeEntradaResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Estandard", DbType="Bit NOT NULL")]
		public bool Estandard
		{
			get
			{
				return this._Estandard;
			}
			set
			{
				if ((this._Estandard != value))
				{
					this._Estandard = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EtapaID", DbType="Int NOT NULL")]
		public int EtapaID
		{
			get
			{
				return this._EtapaID;
			}
			set
			{
				if ((this._EtapaID != value))
				{
					this._EtapaID = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Precio", DbType="Decimal(18,2) NOT NULL")]
		public decimal Precio
		{
			get
			{
				return this._Precio;
			}
			set
			{
				if ((this._Precio != value))
				{
					this._Precio = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionID", DbType="Int NOT NULL")]
		public int SeccionID
		{
			get
			{
				return this._SeccionID;
			}
			set
			{
				if ((this._SeccionID != value))
				{
					this._SeccionID = value;
				}
			}
		}
	}
}
