/*
 * Carries one row of a query result that holds ticket-level values: a facturafuncion id, a ticket
 * id, a price, seat text, an entry type and a zone. LINQ to SQL creates the object through the
 * parameterless constructor and then writes each private field named by Storage, matching result
 * columns by name. Seven of the eight columns are required; puesto is the only one that may be
 * null.
 */
namespace ZALLADOR.Model
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;

    public class DashBoardSalesSP2Result
    {
        
        private int _facturafuncion;
        
        private int _ticketid;
        
        private decimal _precio;
        
        private string _puesto;
        
        private int _tipoentradaid;
        
        private string _TipoEntradaNombre;
        
        private string _zona;
        
        private int _zonaID;
        
        /// <summary>
        /// LINQ to SQL needs this public parameterless constructor to build each result row.
        /// </summary>
        public DashBoardSalesSP2Result()
        {
        }
        
        /// <summary>
        /// This is a plain int for an Int NOT NULL column, so a NULL would not fit and would make
        /// the row fail to load; ticketid, tipoentradaid and zonaID behave the same way.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_facturafuncion", DbType="Int NOT NULL")]
        public int facturafuncion
        {
            get
            {
                return this._facturafuncion;
            }
            set
            {
                if ((this._facturafuncion != value))
                {
                    this._facturafuncion = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ticketid", DbType="Int NOT NULL")]
        public int ticketid
        {
            get
            {
                return this._ticketid;
            }
            set
            {
                if ((this._ticketid != value))
                {
                    this._ticketid = value;
                }
            }
        }
        
        /// <summary>
        /// Money maps to decimal, so prices keep exact base-10 values with no binary rounding;
        /// summing 0.10 ten times, for example, gives exactly 1.00.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_precio", DbType="Money NOT NULL")]
        public decimal precio
        {
            get
            {
                return this._precio;
            }
            set
            {
                if ((this._precio != value))
                {
                    this._precio = value;
                }
            }
        }
        
        /// <summary>
        /// VarChar(40) without CanBeNull=false means puesto may be null, and any value it holds is
        /// at most 40 characters long.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_puesto", DbType="VarChar(40)")]
        public string puesto
        {
            get
            {
                return this._puesto;
            }
            set
            {
                if ((this._puesto != value))
                {
                    this._puesto = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tipoentradaid", DbType="Int NOT NULL")]
        public int tipoentradaid
        {
            get
            {
                return this._tipoentradaid;
            }
            set
            {
                if ((this._tipoentradaid != value))
                {
                    this._tipoentradaid = value;
                }
            }
        }
        
        /// <summary>
        /// CanBeNull=false declares this column as required in the mapping, although the setter
        /// itself still accepts null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoEntradaNombre", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
        public string TipoEntradaNombre
        {
            get
            {
                return this._TipoEntradaNombre;
            }
            set
            {
                if ((this._TipoEntradaNombre != value))
                {
                    this._TipoEntradaNombre = value;
                }
            }
        }
        
        /// <summary>
        /// zona holds text and zonaID holds a number, and the class keeps them side by side without
        /// checking that they agree.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zona", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string zona
        {
            get
            {
                return this._zona;
            }
            set
            {
                if ((this._zona != value))
                {
                    this._zona = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zonaID", DbType="Int NOT NULL")]
        public int zonaID
        {
            get
            {
                return this._zonaID;
            }
            set
            {
                // The setter writes only when the value changes and raises no event, because
                // loading goes through the Storage field instead.
                if ((this._zonaID != value))
                {
                    this._zonaID = value;
                }
            }
        }
    }
}
