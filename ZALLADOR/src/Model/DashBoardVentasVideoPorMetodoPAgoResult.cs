/*
 * Carries one result row of four columns, each bound through ColumnAttribute to a private field
 * that LINQ to SQL fills when loading. The setters store a value only when it differs from the
 * current one.
 */
using System;
using System.Data;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    public class DashBoardVentasVideoPorMetodoPAgoResult
    {
        private string _TipoPAgo;
        private string _Nombre;
        private string _Iso;
        private System.Nullable<decimal> _MontoTotal;
        
        public DashBoardVentasVideoPorMetodoPAgoResult() { }

        /// <summary>
        /// NVarChar(4000) is a Unicode column, unlike the VarChar columns below. Both kinds map to
        /// string, so the property types do not show the difference.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPAgo", DbType="NVarChar(4000)")]
        public string TipoPAgo {
            get {
                return this._TipoPAgo;
            }
            set {
                if ((this._TipoPAgo != value)) {
                    this._TipoPAgo = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(200)")]
        public string Nombre {
            get {
                return this._Nombre;
            }
            set {
                if ((this._Nombre != value)) {
                    this._Nombre = value;
                }
            }
        }

        /// <summary>
        /// The column is declared NOT NULL with CanBeNull = false, yet the property is typed as
        /// string, so nothing in this class stops a null assignment.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Iso", DbType="VarChar(5) NOT NULL", CanBeNull=false)]
        public string Iso {
            get {
                return this._Iso;
            }
            set {
                if ((this._Iso != value)) {
                    this._Iso = value;
                }
            }
        }

        /// <summary>
        /// Money without NOT NULL maps to Nullable&lt;decimal&gt;, so a NULL total arrives as null,
        /// not 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoTotal", DbType="Money")]
        public System.Nullable<decimal> MontoTotal {
            get {
                return this._MontoTotal;
            }
            set {
                if ((this._MontoTotal != value)) {
                    this._MontoTotal = value;
                }
            }
        }
    }
}
