/*
 * Carries one result row of five columns, each bound through ColumnAttribute to a private field
 * that LINQ to SQL fills when loading. Whether a value-type property is nullable follows whether
 * its DbType says NOT NULL.
 */
using System;
using System.Data;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    public class DashBoardVentasPorAccesoVideoResult
    {
        /// <summary>
        /// The column is Int without NOT NULL, so cantidad is Nullable&lt;int&gt; and reads null
        /// when the column is NULL.
        /// </summary>
        private System.Nullable<int> _cantidad;
        private string _Nombre;
        private string _Iso;
        private System.Nullable<decimal> _MontoTotal;
        private decimal _Precio;

        public DashBoardVentasPorAccesoVideoResult() { }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_cantidad", DbType = "Int")]
        public System.Nullable<int> cantidad
        {
            get { return _cantidad; }
            set {
                if ((_cantidad != value))
                {
                    this._cantidad = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Nombre", DbType = "VarChar(200)")]
        public string Nombre
        {
            get { return _Nombre; }
            set {
                if ((_Nombre != value))
                {
                    this._Nombre = value;
                }
            }
        }
        
        /// <summary>
        /// CanBeNull = false tells the mapper the column is non-nullable. The property is still a
        /// string, so C# code can still assign null to it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Iso", DbType = "VarChar(5) NOT NULL", CanBeNull = false)]
        public string Iso
        {
            get { return _Iso; }
            set {
                if ((_Iso != value))
                {
                    this._Iso = value;
                }
            }
        }
        
        /// <summary>
        /// Money maps to decimal. MontoTotal may be null while Precio below may not, so code that
        /// combines them must handle null first: under lifted addition, a null MontoTotal plus a
        /// Precio of 3 gives null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MontoTotal", DbType = "Money")]
        public System.Nullable<decimal> MontoTotal
        {
            get { return _MontoTotal; }
            set {
                if ((_MontoTotal != value))
                {
                    this._MontoTotal = value;
                }
            }
        }
        
        /// <summary>
        /// Money NOT NULL maps to non-nullable decimal, which reads 0 until a value is loaded or
        /// assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Precio", DbType = "Money NOT NULL")]
        public decimal Precio {
            get {
                return _Precio;
            }
            set {
                if ((_Precio != value))
                {
                    this._Precio = value;
                }
            }
        }
    }
}
