/*
 * Carries one row of a query result, with each property mapped to a column through LINQ to SQL
 * attributes. Each attribute's Storage names the private backing field, so LINQ to SQL writes that
 * field directly when it builds a row and does not run the setter. The setters assign only when
 * the value differs and raise no change notification, so the object is a plain data carrier.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;

namespace ZALLADOR.Model
{
	public class ConsultaFacturasReimpresionPorPaisResult
	{
		
		private int _FacturaID;
		
		private string _NombreCliente;
		
		private string _EmailCLiente;
		
		/// <summary>
		/// Nullable because the mapped DateTime column allows NULL. The lifted != in the setter
		/// treats two nulls as equal, so assigning null over null leaves the field untouched.
		/// </summary>
		private System.Nullable<System.DateTime> _CanjeFecha;
		
		private System.DateTime _Fecha;
		
		private int _TransaccionID;
		
		private int _PagoID;
		
		/// <summary>
		/// Maps a nullable Int column, so a row with no value gives null here, which stays distinct
		/// from 0.
		/// </summary>
		private System.Nullable<int> _cierreID;
		
		public ConsultaFacturasReimpresionPorPaisResult()
		{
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
				// The equality guard only skips redundant writes; with no notification hooks, the
				// outcome is the same as a plain assignment.
				if ((this._FacturaID != value))
				{
					this._FacturaID = value;
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false matches the NOT NULL column type, so LINQ to SQL treats every row as
		/// having a value, though the string field itself can still be set to null in memory.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreCliente", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailCLiente", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string EmailCLiente
		{
			get
			{
				return this._EmailCLiente;
			}
			set
			{
				if ((this._EmailCLiente != value))
				{
					this._EmailCLiente = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanjeFecha", DbType="DateTime")]
		public System.Nullable<System.DateTime> CanjeFecha
		{
			get
			{
				return this._CanjeFecha;
			}
			set
			{
				if ((this._CanjeFecha != value))
				{
					this._CanjeFecha = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransaccionID", DbType="Int NOT NULL")]
		public int TransaccionID
		{
			get
			{
				return this._TransaccionID;
			}
			set
			{
				if ((this._TransaccionID != value))
				{
					this._TransaccionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PagoID", DbType="Int NOT NULL")]
		public int PagoID
		{
			get
			{
				return this._PagoID;
			}
			set
			{
				if ((this._PagoID != value))
				{
					this._PagoID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cierreID", DbType="Int")]
		public System.Nullable<int> cierreID
		{
			get
			{
				return this._cierreID;
			}
			set
			{
				if ((this._cierreID != value))
				{
					this._cierreID = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
