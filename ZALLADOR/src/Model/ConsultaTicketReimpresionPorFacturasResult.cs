/*
 * Holds one row of a query result as a plain LINQ to SQL result type. Each public property is tied
 * by its ColumnAttribute to a result column of the same name, and its Storage names the private
 * field that the materializer fills directly. The two integer identifiers are required columns,
 * while the four text columns may come back null. The class has no Table attribute, keys or change
 * tracking, so nothing assigned to an instance is written back to the database.
 */
namespace ZALLADOR.Model
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;

    public class ConsultaTicketReimpresionPorFacturasResult
    {
        
        private int _TicketID;
        
        private int _FacturaID;
        
        private string _Fila;
        
        private string _Numero;
        
        private string _Zona;
        
        private string _Seccion;
        
        /// <summary>
        /// LINQ to SQL needs a public parameterless constructor so it can create one instance per
        /// result row before it fills the fields.
        /// </summary>
        public ConsultaTicketReimpresionPorFacturasResult()
        {
        }
        
        /// <summary>
        /// Int NOT NULL maps to a plain int, so a NULL arriving in this column cannot be stored and
        /// makes the row fail to materialize; FacturaID follows the same rule.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketID", DbType="Int NOT NULL")]
        public int TicketID
        {
            get
            {
                return this._TicketID;
            }
            set
            {
                // Rows are loaded through the Storage field, not through this setter, so the
                // setter only matters for code that builds or edits an instance by hand; it raises
                // no change event.
                if ((this._TicketID != value))
                {
                    this._TicketID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaID", DbType="Int NOT NULL")]
        public int FacturaID
        {
            get
            {
                return this._FacturaID;
            }
            set
            {
                if ((this._FacturaID != value))
                {
                    this._FacturaID = value;
                }
            }
        }
        
        /// <summary>
        /// There is no CanBeNull=false here, so Fila, Numero, Zona and Seccion may each be null,
        /// and VarChar(MAX) puts no length limit on them.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fila", DbType="VarChar(MAX)")]
        public string Fila
        {
            get
            {
                return this._Fila;
            }
            set
            {
                if ((this._Fila != value))
                {
                    this._Fila = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Numero", DbType="VarChar(MAX)")]
        public string Numero
        {
            get
            {
                return this._Numero;
            }
            set
            {
                if ((this._Numero != value))
                {
                    this._Numero = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Zona", DbType="VarChar(MAX)")]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Seccion", DbType="VarChar(MAX)")]
        public string Seccion
        {
            get
            {
                return this._Seccion;
            }
            set
            {
                if ((this._Seccion != value))
                {
                    this._Seccion = value;
                }
            }
        }
    }
}
