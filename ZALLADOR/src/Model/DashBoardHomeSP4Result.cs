/*
 * Holds a single EventoID column from a query result row. LINQ to SQL creates the instance with
 * the parameterless constructor and writes the value straight into _EventoID through the
 * attribute's Storage setting. Because the column is NOT NULL, every loaded row carries a value.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class DashBoardHomeSP4Result
	{
		
		private int _EventoID;
		
		public DashBoardHomeSP4Result()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoID", DbType="Int NOT NULL")]
		public int EventoID
		{
			get
			{
				return this._EventoID;
			}
			set
			{
				if ((this._EventoID != value))
				{
					this._EventoID = value;
				}
			}
		}
	}
}
