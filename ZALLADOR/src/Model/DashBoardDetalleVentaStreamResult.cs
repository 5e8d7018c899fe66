/*
 * Represents one line of a sales detail listing read through LINQ to SQL. It carries a date, an
 * order number, customer, item and access names, amounts, a discount, payment fields, a country,
 * references, an access id and count, and a short code. Every property is a plain get/set over a
 * private field named in its ColumnAttribute Storage, and LINQ to SQL writes that field while
 * building a row. Nullability follows the declared column types: Int NOT NULL maps to int, Int and
 * Money without NOT NULL map to nullable types, and NOT NULL text columns carry CanBeNull=false.
 * Nothing here computes or checks values, so the link between total, monto and descuento is
 * whatever the query returned.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace ZALLADOR.Model
{
	public partial class DashBoardDetalleVentaStreamResult
	{
		
		/// <summary>
		/// This is null when the DateTime column is NULL; no default date is put in its place.
		/// </summary>
		private System.Nullable<System.DateTime> _fecha;
		
		private int _orden;
		
		private string _email;
		
		private string _cliente;
		
		private string _video;
		
		private string _AccesoNombre;
		
		private System.Nullable<decimal> _monto;
		
		/// <summary>
		/// descuento is Int NOT NULL, while monto and total are Money mapped to decimal?.
		/// Arithmetic that combines them mixes int and decimal?, and a null amount makes the lifted
		/// result null: for example, null + 5 gives null.
		/// </summary>
		private int _descuento;
		
		private System.Nullable<decimal> _total;
		
		private string _promocode;
		
		private string _metodopago;
		
		private string _Pais;
		
		private string _confirmacion;
		
		private string _refPago;
		
		private int _accesoID;
		
		private int _CantAcceso;
		
		private string _ISO;
		
		public DashBoardDetalleVentaStreamResult()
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
				if ((this._fecha != value))
				{
					this._fecha = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_orden", DbType="Int NOT NULL")]
		public int orden
		{
			get
			{
				return this._orden;
			}
			set
			{
				if ((this._orden != value))
				{
					this._orden = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_email", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string email
		{
			get
			{
				return this._email;
			}
			set
			{
				if ((this._email != value))
				{
					this._email = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cliente", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string cliente
		{
			get
			{
				return this._cliente;
			}
			set
			{
				if ((this._cliente != value))
				{
					this._cliente = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_video", DbType="VarChar(100)")]
		public string video
		{
			get
			{
				return this._video;
			}
			set
			{
				if ((this._video != value))
				{
					this._video = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccesoNombre", DbType="VarChar(200)")]
		public string AccesoNombre
		{
			get
			{
				return this._AccesoNombre;
			}
			set
			{
				if ((this._AccesoNombre != value))
				{
					this._AccesoNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_monto", DbType="Money")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descuento", DbType="Int NOT NULL")]
		public int descuento
		{
			get
			{
				return this._descuento;
			}
			set
			{
				if ((this._descuento != value))
				{
					this._descuento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_total", DbType="Money")]
		public System.Nullable<decimal> total
		{
			get
			{
				return this._total;
			}
			set
			{
				if ((this._total != value))
				{
					this._total = value;
				}
			}
		}
		
		/// <summary>
		/// VarChar(1) NOT NULL, so the column holds at most one character and is declared never
		/// NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_promocode", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string promocode
		{
			get
			{
				return this._promocode;
			}
			set
			{
				if ((this._promocode != value))
				{
					this._promocode = value;
				}
			}
		}
		
		/// <summary>
		/// NVarChar(4000) is Unicode text, unlike the VarChar columns above. This column may be
		/// NULL, while Pais and refPago below are declared NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_metodopago", DbType="NVarChar(4000)")]
		public string metodopago
		{
			get
			{
				return this._metodopago;
			}
			set
			{
				if ((this._metodopago != value))
				{
					this._metodopago = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pais", DbType="NVarChar(4000) NOT NULL", CanBeNull=false)]
		public string Pais
		{
			get
			{
				return this._Pais;
			}
			set
			{
				if ((this._Pais != value))
				{
					this._Pais = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_confirmacion", DbType="NVarChar(4000)")]
		public string confirmacion
		{
			get
			{
				return this._confirmacion;
			}
			set
			{
				if ((this._confirmacion != value))
				{
					this._confirmacion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_refPago", DbType="NVarChar(4000) NOT NULL", CanBeNull=false)]
		public string refPago
		{
			get
			{
				return this._refPago;
			}
			set
			{
				if ((this._refPago != value))
				{
					this._refPago = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_accesoID", DbType="Int NOT NULL")]
		public int accesoID
		{
			get
			{
				return this._accesoID;
			}
			set
			{
				if ((this._accesoID != value))
				{
					this._accesoID = value;
				}
			}
		}
		
		/// <summary>
		/// CantAcceso and accesoID are both non-nullable ints, so a NULL in either column has no
		/// place in these fields.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantAcceso", DbType="Int NOT NULL")]
		public int CantAcceso
		{
			get
			{
				return this._CantAcceso;
			}
			set
			{
				if ((this._CantAcceso != value))
				{
					this._CantAcceso = value;
				}
			}
		}
		
		/// <summary>
		/// Holds up to five characters and is declared NOT NULL, which is wider than the
		/// three-character ISO1 and ISO2 columns of BackstageVentasPorCanalResult.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ISO", DbType="VarChar(5) NOT NULL", CanBeNull=false)]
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
	}
}
