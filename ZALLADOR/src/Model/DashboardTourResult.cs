/*
 * Holds one query result row made of a ticket count, an ISO text, two PaisNombre texts and a
 * decimal recaudado_Ticket amount. Each row is bound column by column through ColumnAttribute,
 * with values written straight into the Storage fields. None of the five columns is NOT NULL, so
 * any of them can be null in a loaded row. Callers must handle a null count or amount before
 * summing or formatting them.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class DashboardTourResult
	{
		
		/// <summary>
		/// Int without NOT NULL, so a row with no count gives null rather than 0; in the setter,
		/// null and 0 compare unequal.
		/// </summary>
		private System.Nullable<int> _CantidadTicket;
		
		private string _ISO;
		
		private string _PaisNombre;
		
		private string _PaisNombreEspanol;
		
		/// <summary>
		/// Decimal(18,2) leaves 16 digits before the point. For example, 1234.5 compares equal to a
		/// stored 1234.50, so the setter keeps 1234.50.
		/// </summary>
		private System.Nullable<decimal> _recaudado_Ticket;
		
		public DashboardTourResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadTicket", DbType="Int")]
		public System.Nullable<int> CantidadTicket
		{
			get
			{
				return this._CantidadTicket;
			}
			set
			{
				if ((this._CantidadTicket != value))
				{
					this._CantidadTicket = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ISO", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisNombre", DbType="VarChar(MAX)")]
		public string PaisNombre
		{
			get
			{
				return this._PaisNombre;
			}
			set
			{
				if ((this._PaisNombre != value))
				{
					this._PaisNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisNombreEspanol", DbType="VarChar(MAX)")]
		public string PaisNombreEspanol
		{
			get
			{
				return this._PaisNombreEspanol;
			}
			set
			{
				if ((this._PaisNombreEspanol != value))
				{
					this._PaisNombreEspanol = value;
				}
			}
		}
		
		/// <summary>
		/// The underscore in the property name is part of the column name the mapper matches, since
		/// no Name is given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recaudado_Ticket", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> recaudado_Ticket
		{
			get
			{
				return this._recaudado_Ticket;
			}
			set
			{
				if ((this._recaudado_Ticket != value))
				{
					this._recaudado_Ticket = value;
				}
			}
		}
	}
}
