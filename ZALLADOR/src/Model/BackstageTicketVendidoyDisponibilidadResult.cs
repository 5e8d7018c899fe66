/*
 * Receives result rows holding a required cantidadDisponible count and a nullable ticket count,
 * mapped by LINQ to SQL without change tracking.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class BackstageTicketVendidoyDisponibilidadResult
	{
		
		private int _cantidadDisponible;
		
		/// <summary>
		/// The column is Int without NOT NULL, so a NULL arrives as null and not as 0.
		/// </summary>
		private System.Nullable<int> _ticket;
		
		public BackstageTicketVendidoyDisponibilidadResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cantidadDisponible", DbType="Int NOT NULL")]
		public int cantidadDisponible
		{
			get
			{
				return this._cantidadDisponible;
			}
			set
			{
				if ((this._cantidadDisponible != value))
				{
					this._cantidadDisponible = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ticket", DbType="Int")]
		public System.Nullable<int> ticket
		{
			get
			{
				return this._ticket;
			}
			set
			{
				if ((this._ticket != value))
				{
					this._ticket = value;
				}
			}
		}
	}
}
