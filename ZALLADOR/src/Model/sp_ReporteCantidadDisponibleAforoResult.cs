/*
 * Carries two nullable integer columns of a LINQ to SQL result row; the class stores them side by
 * side and derives nothing from them.
 */
namespace ZALLADOR.Model {
    
    
    public class sp_ReporteCantidadDisponibleAforoResult {
        
        private System.Nullable<int> _disponible;
        
        private System.Nullable<int> _Capacidad;

        public sp_ReporteCantidadDisponibleAforoResult()
        {
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_disponible", DbType="Int")]
        public System.Nullable<int> disponible
        {
            get
            {
                return this._disponible;
            }
            set
            {
                if ((this._disponible != value))
                {
                    this._disponible = value;
                }
            }
        }
        
        /// <summary>
        /// No relation to disponible is enforced; either may be null, and arithmetic with a null
        /// operand yields null: 10 - null is null, not 10.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Capacidad", DbType="Int")]
        public System.Nullable<int> Capacidad
        {
            get
            {
                return this._Capacidad;
            }
            set
            {
                if ((this._Capacidad != value))
                {
                    this._Capacidad = value;
                }
            }
        }
    }
}
