namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class SPAPI_ObteneReportesPorUsuarioResult
	{
		
		private int _grupo_ID;
		
		private string _grupo_Nombre;
		
		public SPAPI_ObteneReportesPorUsuarioResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_grupo_ID", DbType="Int NOT NULL")]
		public int grupo_ID
		{
			get
			{
				return this._grupo_ID;
			}
			set
			{
				if ((this._grupo_ID != value))
				{
					this._grupo_ID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_grupo_Nombre", DbType="VarChar(MAX)")]
		public string grupo_Nombre
		{
			get
			{
				return this._grupo_Nombre;
			}
			set
			{
				if ((this._grupo_Nombre != value))
				{
					this._grupo_Nombre = value;
				}
			}
		}
	}
}
