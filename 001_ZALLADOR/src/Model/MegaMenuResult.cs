namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class MegaMenuResult
	{
		
		private string _categoria;
		
		private int _categoriaid;
		
		private int _ciudadrecintoid;
		
		public MegaMenuResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoria", DbType="VarChar(MAX)")]
		public string categoria
		{
			get
			{
				return this._categoria;
			}
			set
			{
				if ((this._categoria != value))
				{
					this._categoria = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoriaid", DbType="Int NOT NULL")]
		public int categoriaid
		{
			get
			{
				return this._categoriaid;
			}
			set
			{
				if ((this._categoriaid != value))
				{
					this._categoriaid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ciudadrecintoid", DbType="Int NOT NULL")]
		public int ciudadrecintoid
		{
			get
			{
				return this._ciudadrecintoid;
			}
			set
			{
				if ((this._ciudadrecintoid != value))
				{
					this._ciudadrecintoid = value;
				}
			}
		}
	}
}
