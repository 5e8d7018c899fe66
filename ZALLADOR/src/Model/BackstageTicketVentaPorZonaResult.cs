/*
 * Receives one LINQ to SQL result row per zone and entry type: zone IDs and names, entry type ID
 * and name, currency ISO, precio, dolares and two counts. No change events are raised and no table
 * is mapped, so rows are only read. Each setter stores a value only when it differs from the
 * current one. Columns declared without NOT NULL map to Nullable types, so SQL NULL stays apart
 * from zero.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class BackstageTicketVentaPorZonaResult
	{
		
		/// <summary>
		/// ZonaId and ZonaPadreId are both NOT NULL ints, so each row always carries both values.
		/// </summary>
		private int _ZonaId;
		
		/// <summary>
		/// The name columns are VarChar(MAX) strings and may be null.
		/// </summary>
		private string _ZonaNombreOpcional;
		
		private int _ZonaPadreId;
		
		/// <summary>
		/// Nullable Decimal(18,2). Code that adds these values up has to handle null, for example
		/// with GetValueOrDefault.
		/// </summary>
		private System.Nullable<decimal> _dolares;
		
		private string _iso;
		
		private int _tipoentradaid;
		
		private string _tipoentradanombre;
		
		private string _zona;
		
		/// <summary>
		/// cantidadticket and Cantidad below are separate nullable columns, each able to be null
		/// independently.
		/// </summary>
		private System.Nullable<int> _cantidadticket;
		
		/// <summary>
		/// Declared NOT NULL, so every row carries a precio.
		/// </summary>
		private decimal _precio;
		
		private System.Nullable<int> _Cantidad;
		
		/// <summary>
		/// LINQ to SQL creates the object with this empty constructor and then sets each column
		/// through its property.
		/// </summary>
		public BackstageTicketVentaPorZonaResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZonaId", DbType="Int NOT NULL")]
		public int ZonaId
		{
			get
			{
				return this._ZonaId;
			}
			set
			{
				if ((this._ZonaId != value))
				{
					this._ZonaId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZonaNombreOpcional", DbType="VarChar(MAX)")]
		public string ZonaNombreOpcional
		{
			get
			{
				return this._ZonaNombreOpcional;
			}
			set
			{
				if ((this._ZonaNombreOpcional != value))
				{
					this._ZonaNombreOpcional = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZonaPadreId", DbType="Int NOT NULL")]
		public int ZonaPadreId
		{
			get
			{
				return this._ZonaPadreId;
			}
			set
			{
				if ((this._ZonaPadreId != value))
				{
					this._ZonaPadreId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dolares", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> dolares
		{
			get
			{
				return this._dolares;
			}
			set
			{
				if ((this._dolares != value))
				{
					this._dolares = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_iso", DbType="VarChar(MAX)")]
		public string iso
		{
			get
			{
				return this._iso;
			}
			set
			{
				if ((this._iso != value))
				{
					this._iso = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tipoentradaid", DbType="Int NOT NULL")]
		public int tipoentradaid
		{
			get
			{
				return this._tipoentradaid;
			}
			set
			{
				if ((this._tipoentradaid != value))
				{
					this._tipoentradaid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tipoentradanombre", DbType="VarChar(MAX)")]
		public string tipoentradanombre
		{
			get
			{
				return this._tipoentradanombre;
			}
			set
			{
				if ((this._tipoentradanombre != value))
				{
					this._tipoentradanombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zona", DbType="VarChar(MAX)")]
		public string zona
		{
			get
			{
				return this._zona;
			}
			set
			{
				if ((this._zona != value))
				{
					this._zona = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cantidadticket", DbType="Int")]
		public System.Nullable<int> cantidadticket
		{
			get
			{
				return this._cantidadticket;
			}
			set
			{
				if ((this._cantidadticket != value))
				{
					this._cantidadticket = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_precio", DbType="Decimal(18,2) NOT NULL")]
		public decimal precio
		{
			get
			{
				return this._precio;
			}
			set
			{
				if ((this._precio != value))
				{
					this._precio = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cantidad", DbType="Int")]
		public System.Nullable<int> Cantidad
		{
			get
			{
				return this._Cantidad;
			}
			set
			{
				if ((this._Cantidad != value))
				{
					this._Cantidad = value;
				}
			}
		}
	}
}
