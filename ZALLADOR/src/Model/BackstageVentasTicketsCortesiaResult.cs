/*
 * Receives result rows holding a tipoEntrada name, a zona name and a nullable ticket count. Rows
 * are mapped by LINQ to SQL without change tracking, and setters store a value only when it
 * differs.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class BackstageVentasTicketsCortesiaResult
	{
		
		private string _tipoEntrada;
		
		private string _zona;
		
		/// <summary>
		/// An Int without NOT NULL, so a NULL count arrives as null and not as 0.
		/// </summary>
		private System.Nullable<int> _cantidadTicket;
		
		public BackstageVentasTicketsCortesiaResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tipoEntrada", DbType="VarChar(MAX)")]
		public string tipoEntrada
		{
			get
			{
				return this._tipoEntrada;
			}
			set
			{
				if ((this._tipoEntrada != value))
				{
					this._tipoEntrada = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cantidadTicket", DbType="Int")]
		public System.Nullable<int> cantidadTicket
		{
			get
			{
				return this._cantidadTicket;
			}
			set
			{
				if ((this._cantidadTicket != value))
				{
					this._cantidadTicket = value;
				}
			}
		}
	}
}
