/*
 * Holds one row of a LINQ to SQL procedure result with exactly the columns of
 * SP_AccesoTicketSeguridadPAResult. Only Acceso and FechaAcceso are declared NOT NULL and map to
 * bool and DateTime; the remaining columns are VarChar(MAX) strings and may come back null. Each
 * property reads and writes a private field named in its Storage attribute, and setters change the
 * field only when the new value differs, raising no events.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class SP_AccesoTicketSeguridadTRResult
	{
		
		/// <summary>
		/// A plain bool for a Bit NOT NULL column; it reads false until the mapper or caller sets
		/// it.
		/// </summary>
		private bool _Acceso;
		
		private string _CedulaCliente;
		
		private string _Comprador;
		
		private string _Descripcion;
		
		private string _EmailCliente;
		
		/// <summary>
		/// Non-nullable DateTime, so an unfilled instance holds DateTime.MinValue rather than null.
		/// </summary>
		private System.DateTime _FechaAcceso;
		
		private string _Merchant;
		
		/// <summary>
		/// Stored as a string, so the column text passes through unchanged, with no numeric
		/// parsing.
		/// </summary>
		private string _NumeroTarjeta;
		
		private string _Puerta;
		
		/// <summary>
		/// One text column; nothing here splits it into separate entries.
		/// </summary>
		private string _Puestos;
		
		private string _Referencia;
		
		private string _SeccionNombre;
		
		private string _TipoEntrada;
		
		private string _TipoPago;
		
		public SP_AccesoTicketSeguridadTRResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Acceso", DbType="Bit NOT NULL")]
		public bool Acceso
		{
			get
			{
				return this._Acceso;
			}
			set
			{
				// Only a different bool writes the field; assigning the current value does
				// nothing.
				if ((this._Acceso != value))
				{
					this._Acceso = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CedulaCliente", DbType="VarChar(MAX)")]
		public string CedulaCliente
		{
			get
			{
				return this._CedulaCliente;
			}
			set
			{
				// String inequality is by value, so assigning identical text from another instance
				// keeps the stored reference.
				if ((this._CedulaCliente != value))
				{
					this._CedulaCliente = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comprador", DbType="VarChar(MAX)")]
		public string Comprador
		{
			get
			{
				return this._Comprador;
			}
			set
			{
				if ((this._Comprador != value))
				{
					this._Comprador = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(MAX)")]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				if ((this._Descripcion != value))
				{
					this._Descripcion = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaAcceso", DbType="DateTime NOT NULL")]
		public System.DateTime FechaAcceso
		{
			get
			{
				return this._FechaAcceso;
			}
			set
			{
				// DateTime != compares ticks only, so a value with the same ticks but another Kind
				// is not written.
				if ((this._FechaAcceso != value))
				{
					this._FechaAcceso = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Merchant", DbType="VarChar(MAX)")]
		public string Merchant
		{
			get
			{
				return this._Merchant;
			}
			set
			{
				if ((this._Merchant != value))
				{
					this._Merchant = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroTarjeta", DbType="VarChar(MAX)")]
		public string NumeroTarjeta
		{
			get
			{
				return this._NumeroTarjeta;
			}
			set
			{
				if ((this._NumeroTarjeta != value))
				{
					this._NumeroTarjeta = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Puerta", DbType="VarChar(MAX)")]
		public string Puerta
		{
			get
			{
				return this._Puerta;
			}
			set
			{
				if ((this._Puerta != value))
				{
					this._Puerta = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Puestos", DbType="VarChar(MAX)")]
		public string Puestos
		{
			get
			{
				return this._Puestos;
			}
			set
			{
				if ((this._Puestos != value))
				{
					this._Puestos = value;
				}
			}
		}
		
		/// <summary>
		/// Like the other text columns, Referencia may be null, unlike Acceso and FechaAcceso.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Referencia", DbType="VarChar(MAX)")]
		public string Referencia
		{
			get
			{
				return this._Referencia;
			}
			set
			{
				if ((this._Referencia != value))
				{
					this._Referencia = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionNombre", DbType="VarChar(MAX)")]
		public string SeccionNombre
		{
			get
			{
				return this._SeccionNombre;
			}
			set
			{
				if ((this._SeccionNombre != value))
				{
					this._SeccionNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoEntrada", DbType="VarChar(MAX)")]
		public string TipoEntrada
		{
			get
			{
				return this._TipoEntrada;
			}
			set
			{
				if ((this._TipoEntrada != value))
				{
					this._TipoEntrada = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPago", DbType="VarChar(MAX)")]
		public string TipoPago
		{
			get
			{
				return this._TipoPago;
			}
			set
			{
				if ((this._TipoPago != value))
				{
					this._TipoPago = value;
				}
			}
		}
	}
}
