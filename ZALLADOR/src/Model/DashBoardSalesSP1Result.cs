/*
 * Carries one row of a wide query result that flattens identifiers, dates, money amounts, payment,
 * client, zone, code and channel values into a single record. Each property's ColumnAttribute ties
 * it to a result column, and its Storage names the private field that LINQ to SQL writes directly
 * when it materializes the row. Required columns use plain int, DateTime and decimal, or strings
 * marked CanBeNull=false. Optional columns use Nullable<int>, Nullable<decimal> or unmarked
 * strings, so readers must handle null there. The class only holds data and computes nothing, so
 * any totals or groupings over these rows happen outside this type.
 */
namespace ZALLADOR.Model
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System;

    /// <summary>
    /// Mapping goes by result column name, so renaming a property without adding a Name to its
    /// ColumnAttribute changes which column it binds to. Several names here differ from one another
    /// only in casing style, such as FuncionFecha and fecha, or FacturaFuncionID and
    /// facturaFuncionMonto.
    /// </summary>
    public class DashBoardSalesSP1Result
    {
        
        private int _FuncionID;
        
        private System.DateTime _FuncionFecha;
        
        private string _SeccionNombre;
        
        private int _SeccionID;
        
        private int _FacturaFuncionID;
        
        /// <summary>
        /// _fecha and _FuncionFecha are two separate DateTime columns. Both are NOT NULL and are
        /// read as DateTime with Kind Unspecified, because SQL DateTime carries no offset.
        /// </summary>
        private System.DateTime _fecha;
        
        private decimal _facturaFuncionMonto;
        
        private decimal _Monto;
        
        private int _pagoID;
        
        /// <summary>
        /// This field is nullable because the column allows NULL, so a row with no value here
        /// leaves CodeId null rather than 0.
        /// </summary>
        private System.Nullable<int> _CodeId;
        
        private string _TipoPagoNombre;
        
        private int _TipoPagoID;
        
        /// <summary>
        /// The nullable CanalID sits beside the nullable string Canal, and the class does not
        /// require both to be null or both to be set.
        /// </summary>
        private System.Nullable<int> _CanalID;
        
        private int _facturaID;
        
        private string _NombreCliente;
        
        private int _CantidadDisponible;
        
        private int _CantidadAsignada;
        
        private int _disponibilidadID;
        
        private string _TimeZone;
        
        private string _ZonaNombre;
        
        private int _ZonaID;
        
        private string _codigo;
        
        private System.Nullable<decimal> _descuento;
        
        private System.Nullable<int> _descuentoPorcentual;
        
        private System.Nullable<int> _PromoCodeID;
        
        private string _Canal;
        
        /// <summary>
        /// This field backs the column literally named order; the bracketed Name on its mapping
        /// explains why.
        /// </summary>
        private string _order;
        
        /// <summary>
        /// LINQ to SQL needs this public parameterless constructor to create each row object before
        /// it fills the Storage fields.
        /// </summary>
        public DashBoardSalesSP1Result()
        {
        }
        
        /// <summary>
        /// Int NOT NULL means a NULL here cannot fit in an int and makes the row fail to load. The
        /// same holds for every non-nullable int and DateTime member below.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int NOT NULL")]
        public int FuncionID
        {
            get
            {
                return this._FuncionID;
            }
            set
            {
                if ((this._FuncionID != value))
                {
                    this._FuncionID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionFecha", DbType="DateTime NOT NULL")]
        public System.DateTime FuncionFecha
        {
            get
            {
                return this._FuncionFecha;
            }
            set
            {
                if ((this._FuncionFecha != value))
                {
                    this._FuncionFecha = value;
                }
            }
        }
        
        /// <summary>
        /// CanBeNull=false marks this string column as required in the mapping, but it does not
        /// stop code from assigning null through the setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionNombre", DbType="VarChar(80) NOT NULL", CanBeNull=false)]
        public string SeccionNombre
        {
            get
            {
                return this._SeccionNombre;
            }
            set
            {
                if ((this._SeccionNombre != value))
                {
                    this._SeccionNombre = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionID", DbType="Int NOT NULL")]
        public int SeccionID
        {
            get
            {
                return this._SeccionID;
            }
            set
            {
                if ((this._SeccionID != value))
                {
                    this._SeccionID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaFuncionID", DbType="Int NOT NULL")]
        public int FacturaFuncionID
        {
            get
            {
                return this._FacturaFuncionID;
            }
            set
            {
                if ((this._FacturaFuncionID != value))
                {
                    this._FacturaFuncionID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fecha", DbType="DateTime NOT NULL")]
        public System.DateTime fecha
        {
            get
            {
                return this._fecha;
            }
            set
            {
                if ((this._fecha != value))
                {
                    this._fecha = value;
                }
            }
        }
        
        /// <summary>
        /// Money maps to decimal, which keeps amounts exact in base 10. facturaFuncionMonto and
        /// Monto are separate columns, and this class computes no relation between them.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_facturaFuncionMonto", DbType="Money NOT NULL")]
        public decimal facturaFuncionMonto
        {
            get
            {
                return this._facturaFuncionMonto;
            }
            set
            {
                if ((this._facturaFuncionMonto != value))
                {
                    this._facturaFuncionMonto = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Money NOT NULL")]
        public decimal Monto
        {
            get
            {
                return this._Monto;
            }
            set
            {
                if ((this._Monto != value))
                {
                    this._Monto = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pagoID", DbType="Int NOT NULL")]
        public int pagoID
        {
            get
            {
                return this._pagoID;
            }
            set
            {
                if ((this._pagoID != value))
                {
                    this._pagoID = value;
                }
            }
        }
        
        /// <summary>
        /// CodeId and PromoCodeID are both nullable ints, and this class does not link them to each
        /// other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodeId", DbType="Int")]
        public System.Nullable<int> CodeId
        {
            get
            {
                return this._CodeId;
            }
            set
            {
                if ((this._CodeId != value))
                {
                    this._CodeId = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPagoNombre", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string TipoPagoNombre
        {
            get
            {
                return this._TipoPagoNombre;
            }
            set
            {
                if ((this._TipoPagoNombre != value))
                {
                    this._TipoPagoNombre = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPagoID", DbType="Int NOT NULL")]
        public int TipoPagoID
        {
            get
            {
                return this._TipoPagoID;
            }
            set
            {
                if ((this._TipoPagoID != value))
                {
                    this._TipoPagoID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanalID", DbType="Int")]
        public System.Nullable<int> CanalID
        {
            get
            {
                return this._CanalID;
            }
            set
            {
                if ((this._CanalID != value))
                {
                    this._CanalID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_facturaID", DbType="Int NOT NULL")]
        public int facturaID
        {
            get
            {
                return this._facturaID;
            }
            set
            {
                if ((this._facturaID != value))
                {
                    this._facturaID = value;
                }
            }
        }
        
        /// <summary>
        /// VarChar(MAX) NOT NULL gives the column no length cap, but it is declared as required.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreCliente", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
        public string NombreCliente
        {
            get
            {
                return this._NombreCliente;
            }
            set
            {
                if ((this._NombreCliente != value))
                {
                    this._NombreCliente = value;
                }
            }
        }
        
        /// <summary>
        /// CantidadDisponible and CantidadAsignada arrive as separate counts. Nothing here derives
        /// one from the other or checks that either stays within a range.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadDisponible", DbType="Int NOT NULL")]
        public int CantidadDisponible
        {
            get
            {
                return this._CantidadDisponible;
            }
            set
            {
                if ((this._CantidadDisponible != value))
                {
                    this._CantidadDisponible = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadAsignada", DbType="Int NOT NULL")]
        public int CantidadAsignada
        {
            get
            {
                return this._CantidadAsignada;
            }
            set
            {
                if ((this._CantidadAsignada != value))
                {
                    this._CantidadAsignada = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_disponibilidadID", DbType="Int NOT NULL")]
        public int disponibilidadID
        {
            get
            {
                return this._disponibilidadID;
            }
            set
            {
                if ((this._disponibilidadID != value))
                {
                    this._disponibilidadID = value;
                }
            }
        }
        
        /// <summary>
        /// TimeZone is a text column carried next to the DateTime values, but this class does not
        /// apply it to them, so any conversion has to be done by whatever reads the row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZone", DbType="VarChar(80) NOT NULL", CanBeNull=false)]
        public string TimeZone
        {
            get
            {
                return this._TimeZone;
            }
            set
            {
                if ((this._TimeZone != value))
                {
                    this._TimeZone = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZonaNombre", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string ZonaNombre
        {
            get
            {
                return this._ZonaNombre;
            }
            set
            {
                if ((this._ZonaNombre != value))
                {
                    this._ZonaNombre = value;
                }
            }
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
        /// codigo is at most 20 characters, as set by its column type, and may be null because
        /// CanBeNull is not set to false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_codigo", DbType="VarChar(20)")]
        public string codigo
        {
            get
            {
                return this._codigo;
            }
            set
            {
                if ((this._codigo != value))
                {
                    this._codigo = value;
                }
            }
        }
        
        /// <summary>
        /// descuento (Money) and descuentoPorcentual (Int) are both optional, so the type allows a
        /// row to carry either, both or neither; readers should check each for null before using
        /// it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descuento", DbType="Money")]
        public System.Nullable<decimal> descuento
        {
            get
            {
                return this._descuento;
            }
            set
            {
                if ((this._descuento != value))
                {
                    this._descuento = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descuentoPorcentual", DbType="Int")]
        public System.Nullable<int> descuentoPorcentual
        {
            get
            {
                return this._descuentoPorcentual;
            }
            set
            {
                if ((this._descuentoPorcentual != value))
                {
                    this._descuentoPorcentual = value;
                }
            }
        }
        
        /// <summary>
        /// PromoCodeID maps a nullable Int column, so a missing value stays null instead of
        /// becoming 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PromoCodeID", DbType="Int")]
        public System.Nullable<int> PromoCodeID
        {
            get
            {
                return this._PromoCodeID;
            }
            set
            {
                if ((this._PromoCodeID != value))
                {
                    this._PromoCodeID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Canal", DbType="VarChar(50)")]
        public string Canal
        {
            get
            {
                return this._Canal;
            }
            set
            {
                if ((this._Canal != value))
                {
                    this._Canal = value;
                }
            }
        }
        
        /// <summary>
        /// order is a reserved word in SQL, so the column name is bracketed as [order] for the
        /// generated mapping. The property keeps the bare name, which C# accepts as an ordinary
        /// identifier.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="[order]", Storage="_order", DbType="VarChar(32)")]
        public string order
        {
            get
            {
                return this._order;
            }
            set
            {
                // The != operator compares strings by content, so assigning an equal string leaves
                // the field as it is; either way, no event is raised.
                if ((this._order != value))
                {
                    this._order = value;
                }
            }
        }
    }
}
