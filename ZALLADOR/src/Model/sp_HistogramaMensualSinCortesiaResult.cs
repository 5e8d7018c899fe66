/*
 * Carries one row of a LINQ to SQL result with three nullable columns: a date-time, a Money amount
 * held as decimal? and an integer, each of which may be null independently.
 */
namespace ZALLADOR.Model
{
    public class sp_HistogramaMensualSinCortesiaResult
    {
        private System.Nullable<System.DateTime> _Fecha;

        /// <summary>
        /// Money has four decimal places, which decimal holds exactly. Decimal equality ignores
        /// scale, so assigning 1.50m over 1.5m skips the write and the field keeps 1.5m, which
        /// prints with one decimal place.
        /// </summary>
        private System.Nullable<decimal> _Monto;

        private System.Nullable<int> _Cantidad;

        public sp_HistogramaMensualSinCortesiaResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime")]
		public System.Nullable<System.DateTime> Fecha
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Money")]
		public System.Nullable<decimal> Monto
		{
			get
			{
				return this._Monto;
			}
			set
			{
				if ((this._Monto != value))
				{
					this._Monto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cantidad", DbType="Int")]
		public System.Nullable<int> Cantidad
		{
			get
			{
				return this._Cantidad;
			}
			set
			{
				if ((this._Cantidad != value))
				{
					this._Cantidad = value;
				}
			}
		}
    }
}
