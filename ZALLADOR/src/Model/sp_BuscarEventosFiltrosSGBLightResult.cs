/*
 * Carries a single non-nullable integer id of a LINQ to SQL result row; it reads 0 until loaded or
 * assigned, and the setter skips the write when the value is unchanged.
 */
namespace ZALLADOR.Model {
    
    
    public class sp_BuscarEventosFiltrosSGBLightResult {

        private int _id;

        public sp_BuscarEventosFiltrosSGBLightResult()
        {
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="Int NOT NULL")]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this._id = value;
                }
            }
        }
    }
}
