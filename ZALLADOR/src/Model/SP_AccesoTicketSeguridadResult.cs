/*
 * Carries one row of a LINQ to SQL result: an access flag and access date, a status text, an entry
 * type, and seat row and seat. It also carries section name and door, buyer, card number text,
 * merchant, payment type, a reference and an order code. Each property is a get/set pair over a
 * private field, and ColumnAttribute names that field in Storage so row data is written straight
 * into it. Text columns marked NOT NULL carry CanBeNull=false, and the others may come back null.
 * The class keeps no state beyond these fields and applies no validation.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace ZALLADOR.Model
{
	public partial class SP_AccesoTicketSeguridadResult
	{
		
		/// <summary>
		/// Bit NOT NULL maps to a plain bool, so there is no third state. TicketFechaAcceso beside
		/// it is nullable, and this class does not tie it to the flag's value.
		/// </summary>
		private bool _TicketAcceso;
		
		private System.Nullable<System.DateTime> _TicketFechaAcceso;
		
		private string _StatusDescripcion;
		
		private string _Tipoentrada;
		
		private string _PuestoFila;
		
		private string _PuestoSilla;
		
		private string _SeccionNombre;
		
		private string _SeccionPuerta;
		
		private string _Comprador;
		
		private string _NumeroTarjeta;
		
		private string _Merchant;
		
		private string _TipoPago;
		
		private string _Referencia;
		
		private string _TicketOrden;
		
		public SP_AccesoTicketSeguridadResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketAcceso", DbType="Bit NOT NULL")]
		public bool TicketAcceso
		{
			get
			{
				return this._TicketAcceso;
			}
			set
			{
				if ((this._TicketAcceso != value))
				{
					this._TicketAcceso = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketFechaAcceso", DbType="DateTime")]
		public System.Nullable<System.DateTime> TicketFechaAcceso
		{
			get
			{
				return this._TicketFechaAcceso;
			}
			set
			{
				if ((this._TicketFechaAcceso != value))
				{
					this._TicketFechaAcceso = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusDescripcion", DbType="VarChar(60) NOT NULL", CanBeNull=false)]
		public string StatusDescripcion
		{
			get
			{
				return this._StatusDescripcion;
			}
			set
			{
				if ((this._StatusDescripcion != value))
				{
					this._StatusDescripcion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tipoentrada", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string Tipoentrada
		{
			get
			{
				return this._Tipoentrada;
			}
			set
			{
				if ((this._Tipoentrada != value))
				{
					this._Tipoentrada = value;
				}
			}
		}
		
		/// <summary>
		/// PuestoFila, PuestoSilla, SeccionNombre and SeccionPuerta have no NOT NULL, so any of
		/// them may be null in a row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuestoFila", DbType="VarChar(20)")]
		public string PuestoFila
		{
			get
			{
				return this._PuestoFila;
			}
			set
			{
				if ((this._PuestoFila != value))
				{
					this._PuestoFila = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuestoSilla", DbType="VarChar(20)")]
		public string PuestoSilla
		{
			get
			{
				return this._PuestoSilla;
			}
			set
			{
				if ((this._PuestoSilla != value))
				{
					this._PuestoSilla = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionNombre", DbType="VarChar(80)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionPuerta", DbType="VarChar(50)")]
		public string SeccionPuerta
		{
			get
			{
				return this._SeccionPuerta;
			}
			set
			{
				if ((this._SeccionPuerta != value))
				{
					this._SeccionPuerta = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comprador", DbType="VarChar(100)")]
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
		
		/// <summary>
		/// Kept as text of at most 18 characters rather than a number, so leading zeros or
		/// separators in the column are preserved as they are.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroTarjeta", DbType="VarChar(18)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Merchant", DbType="VarChar(10)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPago", DbType="VarChar(50)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Referencia", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
		
		/// <summary>
		/// VarChar(14) NOT NULL, so the value is at most 14 characters and declared never NULL.
		/// Referencia above is also NOT NULL but allows up to 100 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketOrden", DbType="VarChar(14) NOT NULL", CanBeNull=false)]
		public string TicketOrden
		{
			get
			{
				return this._TicketOrden;
			}
			set
			{
				// String != compares contents, so assigning an equal string from another instance
				// does not rewrite the field.
				if ((this._TicketOrden != value))
				{
					this._TicketOrden = value;
				}
			}
		}
	}
}
