namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class SP_ObtenerFacturasMembresiaResult
	{
		
		private System.Nullable<int> _FacturaMembresiaID;
		
		public SP_ObtenerFacturasMembresiaResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaMembresiaID", DbType="Int")]
		public System.Nullable<int> FacturaMembresiaID
		{
			get
			{
				return this._FacturaMembresiaID;
			}
			set
			{
				if ((this._FacturaMembresiaID != value))
				{
					this._FacturaMembresiaID = value;
				}
			}
		}
	}
}
