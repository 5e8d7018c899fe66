/*
 * Holds one row of a LINQ to SQL result with three columns: a short string, a nullable decimal and
 * a short text code. The data context creates the object, then writes the fields named in each
 * Storage, matching columns by property name.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    public class ObtenerLeyendaResult
    {

        private string _color;

        private System.Nullable<decimal> _monto;

        private string _iso;
        public ObtenerLeyendaResult()
        {
        }

        /// <summary>
        /// VarChar(8) is metadata only; the setter stores a string of any length.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_color", DbType = "VarChar(8)")]
        public string color
        {
            get
            {
                return this._color;
            }
            set
            {
                if ((this._color != value))
                {
                    this._color = value;
                }
            }
        }

        /// <summary>
        /// Money maps to Nullable&lt;decimal&gt;, so an amount keeps its exact decimal digits, and
        /// a NULL amount arrives as null, not zero.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_monto", DbType = "Money")]
        public System.Nullable<decimal> monto
        {
            get
            {
                return this._monto;
            }
            set
            {
                if ((this._monto != value))
                {
                    this._monto = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_iso", DbType = "VarChar(20)")]
        public string iso
        {
            get
            {
                return this._iso;
            }
            set
            {
                if ((this._iso != value))
                {
                    this._iso = value;
                }
            }
        }
    }
}
