/*
 * Holds a single text column from a query result, which LINQ to SQL fills through the Storage
 * field when it materializes each row.
 */
namespace ZALLADOR.Model
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;

    public class SP_ObtenerPuestosConCandadoMapasResult
    {
        
        private string _IDPuestoWeb;
        
        public SP_ObtenerPuestosConCandadoMapasResult()
        {
        }
        
        /// <summary>
        /// NChar(10) is fixed-length, so SQL Server pads shorter values with trailing spaces. For
        /// example, a stored A12 comes back as A12 followed by seven spaces, so trim the value
        /// before comparing it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDPuestoWeb", DbType="NChar(10)")]
        public string IDPuestoWeb
        {
            get
            {
                return this._IDPuestoWeb;
            }
            set
            {
                if ((this._IDPuestoWeb != value))
                {
                    this._IDPuestoWeb = value;
                }
            }
        }
    }
}
