/*
 * Carries two required columns of a LINQ to SQL result row: integer ZonaID, 0 by default, and text
 * Zona of up to 50 characters.
 */
namespace ZALLADOR.Model
{
    public class sp_ReporteCantidadDisponibleResult
    {
        private int _ZonaID;

        private string _Zona;

        public sp_ReporteCantidadDisponibleResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZonaID", DbType="Int NOT NULL")]
		public int ZonaID
		{
			get
			{
				return this._ZonaID;
			}
			set
			{
				if ((this._ZonaID != value))
				{
					this._ZonaID = value;
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks the column required; the property type is still string, so null is
		/// possible before loading.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Zona", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Zona
		{
			get
			{
				return this._Zona;
			}
			set
			{
				if ((this._Zona != value))
				{
					this._Zona = value;
				}
			}
		}
    }
}
