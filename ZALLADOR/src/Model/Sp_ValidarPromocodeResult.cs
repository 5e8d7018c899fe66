/*
 * Maps one LINQ to SQL result row of five Bit flags, a Money amount and an Int id, all nullable.
 * The mapper writes each column straight into the field named in its Storage string, so the
 * guarded setters matter only when code assigns values itself.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    /// <summary>
    /// Any flag may be null, so a test like Web == true treats null as not set, while Web != false
    /// treats it as set.
    /// </summary>
    public class Sp_ValidarPromocodeResult
    {
        
        private System.Nullable<bool> _Estatus;
        
        private System.Nullable<bool> _PorFactura;
        
        private System.Nullable<bool> _Esporcentual;
        
        /// <summary>
        /// Money is read as decimal, which holds its four decimal places exactly; null means the
        /// column came back NULL, not zero.
        /// </summary>
        private System.Nullable<decimal> _Valor;
        
        private System.Nullable<int> _CodeFuncionID;
        
        private System.Nullable<bool> _Web;
        
        private System.Nullable<bool> _Taq;
        
        public Sp_ValidarPromocodeResult()
        {
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Estatus", DbType="Bit")]
        public System.Nullable<bool> Estatus
        {
            get
            {
                return this._Estatus;
            }
            set
            {
                if ((this._Estatus != value))
                {
                    this._Estatus = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PorFactura", DbType="Bit")]
        public System.Nullable<bool> PorFactura
        {
            get
            {
                return this._PorFactura;
            }
            set
            {
                if ((this._PorFactura != value))
                {
                    this._PorFactura = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Esporcentual", DbType="Bit")]
        public System.Nullable<bool> Esporcentual
        {
            get
            {
                return this._Esporcentual;
            }
            set
            {
                if ((this._Esporcentual != value))
                {
                    this._Esporcentual = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor", DbType="Money")]
        public System.Nullable<decimal> Valor
        {
            get
            {
                return this._Valor;
            }
            set
            {
                // Decimal != compares numeric value, so 5.0 and 5.0000 count as equal and the
                // stored scale is kept.
                if ((this._Valor != value))
                {
                    this._Valor = value;
                }
            }
        }
        
        /// <summary>
        /// CodeFuncionID is the only integer column; check HasValue before using it as a key.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodeFuncionID", DbType="Int")]
        public System.Nullable<int> CodeFuncionID
        {
            get
            {
                return this._CodeFuncionID;
            }
            set
            {
                if ((this._CodeFuncionID != value))
                {
                    this._CodeFuncionID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Web", DbType="Bit")]
        public System.Nullable<bool> Web
        {
            get
            {
                return this._Web;
            }
            set
            {
                if ((this._Web != value))
                {
                    this._Web = value;
                }
            }
        }
        
        /// <summary>
        /// Like every property here, Taq gives no Name in its attribute, so its property name must
        /// match the result column name.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Taq", DbType="Bit")]
        public System.Nullable<bool> Taq
        {
            get
            {
                return this._Taq;
            }
            set
            {
                if ((this._Taq != value))
                {
                    this._Taq = value;
                }
            }
        }
    }
}
