/*
 * Carries one row of a LINQ to SQL stored-procedure result that pairs the values FacturaID,
 * Evento, FuncionFecha, Orden, TimeZoneNombre and TipoEntradaNombre with a Cantidad count and
 * Decimal(18,2) amount columns such as Efectivo, Zelle and Paypal, several with a Usd twin. The
 * mapper fills each value through the field named by Storage, so materializing a row runs none of
 * the property setters. The type tracks no changes and raises no notifications, so editing a row
 * in memory never reaches the database.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class SP_TaquillaObtenerCierreResult
	{
		
		/// <summary>
		/// Every amount field is Nullable&lt;decimal&gt;, matching columns declared Decimal(18,2)
		/// without NOT NULL, so a missing amount stays null instead of turning into 0.
		/// </summary>
		private System.Nullable<decimal> _C2P;
		
		/// <summary>
		/// Nullable because the Int column allows NULL; read it with GetValueOrDefault or ?? where
		/// a number is required.
		/// </summary>
		private System.Nullable<int> _Cantidad;
		
		private System.Nullable<decimal> _Credito;
		
		private System.Nullable<decimal> _CreditoUsd;
		
		private System.Nullable<decimal> _Debito;
		
		private System.Nullable<decimal> _DebitoUsd;
		
		private System.Nullable<decimal> _Efectivo;
		
		private System.Nullable<decimal> _EfectivoUsd;
		
		private string _Evento;
		
		/// <summary>
		/// FacturaID and FuncionFecha are the only non-nullable value fields here, matching their
		/// NOT NULL columns; a fresh instance holds 0 and DateTime.MinValue until a row is mapped.
		/// </summary>
		private int _FacturaID;
		
		private System.DateTime _FuncionFecha;
		
		private string _Orden;
		
		private System.Nullable<decimal> _PagoMovil;
		
		private System.Nullable<decimal> _Paypal;
		
		private System.Nullable<decimal> _Square;
		
		private string _TimeZoneNombre;
		
		private string _TipoEntradaNombre;
		
		private System.Nullable<decimal> _Total;
		
		private System.Nullable<decimal> _Transferencia;
		
		private System.Nullable<decimal> _Zelle;
		
		/// <summary>
		/// The mapper needs this parameterless constructor to create the object before it writes
		/// each column's field.
		/// </summary>
		public SP_TaquillaObtenerCierreResult()
		{
		}
		
		/// <summary>
		/// Storage points the mapper at _C2P, so loading a row bypasses this setter; the setter
		/// only matters for code that edits the row afterwards.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_C2P", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> C2P
		{
			get
			{
				return this._C2P;
			}
			set
			{
				// The lifted != on Nullable<decimal> treats null as a value: null to 5.00 or 5.00
				// to null counts as a change and is stored, while null to null is skipped.
				if ((this._C2P != value))
				{
					this._C2P = value;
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
				// Same lifted comparison on Nullable<int>: with Cantidad at 3, assigning 3 does
				// nothing and assigning null clears it.
				if ((this._Cantidad != value))
				{
					this._Cantidad = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Credito", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Credito
		{
			get
			{
				return this._Credito;
			}
			set
			{
				if ((this._Credito != value))
				{
					this._Credito = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditoUsd", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> CreditoUsd
		{
			get
			{
				return this._CreditoUsd;
			}
			set
			{
				if ((this._CreditoUsd != value))
				{
					this._CreditoUsd = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Debito", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Debito
		{
			get
			{
				return this._Debito;
			}
			set
			{
				if ((this._Debito != value))
				{
					this._Debito = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DebitoUsd", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> DebitoUsd
		{
			get
			{
				return this._DebitoUsd;
			}
			set
			{
				if ((this._DebitoUsd != value))
				{
					this._DebitoUsd = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Efectivo", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Efectivo
		{
			get
			{
				return this._Efectivo;
			}
			set
			{
				if ((this._Efectivo != value))
				{
					this._Efectivo = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EfectivoUsd", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> EfectivoUsd
		{
			get
			{
				return this._EfectivoUsd;
			}
			set
			{
				if ((this._EfectivoUsd != value))
				{
					this._EfectivoUsd = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Evento", DbType="VarChar(MAX)")]
		public string Evento
		{
			get
			{
				return this._Evento;
			}
			set
			{
				// String != compares contents, not references, so assigning an equal string built
				// elsewhere leaves the existing instance in place.
				if ((this._Evento != value))
				{
					this._Evento = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionFecha", DbType="DateTime NOT NULL")]
		public System.DateTime FuncionFecha
		{
			get
			{
				return this._FuncionFecha;
			}
			set
			{
				// DateTime != compares ticks only and ignores Kind, so a Utc and a Local value
				// with the same ticks count as equal and the stored Kind is kept.
				if ((this._FuncionFecha != value))
				{
					this._FuncionFecha = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Orden", DbType="VarChar(MAX)")]
		public string Orden
		{
			get
			{
				return this._Orden;
			}
			set
			{
				if ((this._Orden != value))
				{
					this._Orden = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PagoMovil", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> PagoMovil
		{
			get
			{
				return this._PagoMovil;
			}
			set
			{
				if ((this._PagoMovil != value))
				{
					this._PagoMovil = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Paypal", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Paypal
		{
			get
			{
				return this._Paypal;
			}
			set
			{
				if ((this._Paypal != value))
				{
					this._Paypal = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Square", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Square
		{
			get
			{
				return this._Square;
			}
			set
			{
				if ((this._Square != value))
				{
					this._Square = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZoneNombre", DbType="VarChar(MAX)")]
		public string TimeZoneNombre
		{
			get
			{
				return this._TimeZoneNombre;
			}
			set
			{
				if ((this._TimeZoneNombre != value))
				{
					this._TimeZoneNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoEntradaNombre", DbType="VarChar(MAX)")]
		public string TipoEntradaNombre
		{
			get
			{
				return this._TipoEntradaNombre;
			}
			set
			{
				if ((this._TipoEntradaNombre != value))
				{
					this._TipoEntradaNombre = value;
				}
			}
		}
		
		/// <summary>
		/// Total is mapped like any other column; this type never computes it from the other
		/// amounts, so it shows whatever the procedure returned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Total", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Total
		{
			get
			{
				return this._Total;
			}
			set
			{
				if ((this._Total != value))
				{
					this._Total = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transferencia", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Transferencia
		{
			get
			{
				return this._Transferencia;
			}
			set
			{
				if ((this._Transferencia != value))
				{
					this._Transferencia = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Zelle", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Zelle
		{
			get
			{
				return this._Zelle;
			}
			set
			{
				if ((this._Zelle != value))
				{
					this._Zelle = value;
				}
			}
		}
	}
}
