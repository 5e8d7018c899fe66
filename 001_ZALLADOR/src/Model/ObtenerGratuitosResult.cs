namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class ObtenerGratuitosResult
	{
		
		private System.Nullable<int> _categoriaID;
		
		private System.Nullable<int> _ciudadrecintoID;
		
		private System.Nullable<int> _eventoID;
		
		public ObtenerGratuitosResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoriaID", DbType="Int")]
		public System.Nullable<int> categoriaID
		{
			get
			{
				return this._categoriaID;
			}
			set
			{
				if ((this._categoriaID != value))
				{
					this._categoriaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ciudadrecintoID", DbType="Int")]
		public System.Nullable<int> ciudadrecintoID
		{
			get
			{
				return this._ciudadrecintoID;
			}
			set
			{
				if ((this._ciudadrecintoID != value))
				{
					this._ciudadrecintoID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventoID", DbType="Int")]
		public System.Nullable<int> eventoID
		{
			get
			{
				return this._eventoID;
			}
			set
			{
				if ((this._eventoID != value))
				{
					this._eventoID = value;
				}
			}
		}
	}
}
