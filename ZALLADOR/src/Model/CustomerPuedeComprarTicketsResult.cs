/*
 * Carries one row from a LINQ to SQL result with an e-mail, a registration-detail id, two ticket
 * counts, a per-user maximum, an availability count and a nullable bit flag. Each property's
 * ColumnAttribute ties it to a result column and names its backing field in Storage, which LINQ to
 * SQL fills directly when building the object. The class does no checks of its own, so no rule
 * linking the counts to the flag is applied here. Callers read the values exactly as the query
 * delivered them.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace ZALLADOR.Model
{
	public partial class CustomerPuedeComprarTicketsResult
	{
		
		/// <summary>
		/// Two count columns sit side by side: this nullable CantidadTicket and the non-null
		/// CantidadTickets below. Their names differ only by the final letter, so check which one a
		/// caller reads.
		/// </summary>
		private System.Nullable<int> _CantidadTicket;
		
		private string _Email;
		
		private int _DetalleRegistroId;
		
		private System.Nullable<int> _FuncionId;
		
		private int _CantidadTickets;
		
		private System.Nullable<int> _CantidadMaximaEntradasUsuario;
		
		private System.Nullable<int> _CantidadEntradasDisponible;
		
		/// <summary>
		/// The flag has three states: true, false, or null when the Bit column is NULL. Code that
		/// tests it with == true treats null the same as false.
		/// </summary>
		private System.Nullable<bool> _PuedeComprar;
		
		public CustomerPuedeComprarTicketsResult()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="VarChar(MAX)")]
		public string Email
		{
			get
			{
				return this._Email;
			}
			set
			{
				if ((this._Email != value))
				{
					this._Email = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DetalleRegistroId", DbType="Int NOT NULL")]
		public int DetalleRegistroId
		{
			get
			{
				return this._DetalleRegistroId;
			}
			set
			{
				if ((this._DetalleRegistroId != value))
				{
					this._DetalleRegistroId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionId", DbType="Int")]
		public System.Nullable<int> FuncionId
		{
			get
			{
				return this._FuncionId;
			}
			set
			{
				if ((this._FuncionId != value))
				{
					this._FuncionId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadTickets", DbType="Int NOT NULL")]
		public int CantidadTickets
		{
			get
			{
				return this._CantidadTickets;
			}
			set
			{
				if ((this._CantidadTickets != value))
				{
					this._CantidadTickets = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaximaEntradasUsuario", DbType="Int")]
		public System.Nullable<int> CantidadMaximaEntradasUsuario
		{
			get
			{
				return this._CantidadMaximaEntradasUsuario;
			}
			set
			{
				if ((this._CantidadMaximaEntradasUsuario != value))
				{
					this._CantidadMaximaEntradasUsuario = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadEntradasDisponible", DbType="Int")]
		public System.Nullable<int> CantidadEntradasDisponible
		{
			get
			{
				return this._CantidadEntradasDisponible;
			}
			set
			{
				if ((this._CantidadEntradasDisponible != value))
				{
					this._CantidadEntradasDisponible = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuedeComprar", DbType="Bit")]
		public System.Nullable<bool> PuedeComprar
		{
			get
			{
				return this._PuedeComprar;
			}
			set
			{
				// The comparison is lifted on Nullable<bool>, so changing null to false counts as
				// a change and false is stored.
				if ((this._PuedeComprar != value))
				{
					this._PuedeComprar = value;
				}
			}
		}
	}
}
