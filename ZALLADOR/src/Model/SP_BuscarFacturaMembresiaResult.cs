/*
 * Defines five LINQ to SQL result-row classes. The DataContext fills each one from a single row of
 * a result set. Each ColumnAttribute ties a property to the result column with the same name, and
 * through Storage to the private field that LINQ to SQL writes directly while materializing.
 * Setters therefore run only when other code assigns a value. Nullable property types mirror
 * columns that may hold NULL; only ConsultaFacturasReimpresionResult uses plain int and DateTime,
 * for its columns declared NOT NULL. The classes share no state and call nothing.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    /// <summary>
    /// Holds one row of five columns, all of which can come back NULL. Callers must check HasValue
    /// on ID, Fecha and TransaccionID before reading .Value, and must expect null strings.
    /// </summary>
    public class SP_BuscarFacturaMembresiaResult
    {
        
        private System.Nullable<int> _ID;
        
        /// <summary>
        /// A DateTime column carries no offset; the row's TimeZone string is a separate column, and
        /// nothing in this class links the two.
        /// </summary>
        private System.Nullable<System.DateTime> _Fecha;
        
        private string _TimeZone;
        
        private System.Nullable<int> _TransaccionID;
        
        private string _Suscripcion;
        
        /// <summary>
        /// LINQ to SQL needs this parameterless constructor to create each row object before
        /// filling its fields.
        /// </summary>
        public SP_BuscarFacturaMembresiaResult()
        {
        }
        
        /// <summary>
        /// Storage names the private field by string, so renaming _ID without updating this
        /// attribute breaks the mapping of the column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int")]
        public System.Nullable<int> ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                // The lifted != on int? treats two nulls as equal and null against a number as
                // different, so assigning null over null, or 5 over 5, skips the write. There is
                // no change notification, so the guard has no other visible effect.
                if ((this._ID != value))
                {
                    this._ID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime")]
        public System.Nullable<System.DateTime> Fecha
        {
            get
            {
                return this._Fecha;
            }
            set
            {
                // DateTime? inequality compares Ticks only, so a value that differs just in Kind
                // counts as equal and the stored Kind is kept.
                if ((this._Fecha != value))
                {
                    this._Fecha = value;
                }
            }
        }
        
        /// <summary>
        /// VarChar(MAX) sets no length limit, and a NULL in the column arrives as a null reference.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZone", DbType="VarChar(MAX)")]
        public string TimeZone
        {
            get
            {
                return this._TimeZone;
            }
            set
            {
                // String != compares contents ordinally, not references, so an equal string from
                // another source does not replace the stored instance.
                if ((this._TimeZone != value))
                {
                    this._TimeZone = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransaccionID", DbType="Int")]
        public System.Nullable<int> TransaccionID
        {
            get
            {
                return this._TransaccionID;
            }
            set
            {
                if ((this._TransaccionID != value))
                {
                    this._TransaccionID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Suscripcion", DbType="VarChar(MAX)")]
        public string Suscripcion
        {
            get
            {
                return this._Suscripcion;
            }
            set
            {
                if ((this._Suscripcion != value))
                {
                    this._Suscripcion = value;
                }
            }
        }
    }
    
    /// <summary>
    /// Carries EmpresaID, ProductoraID, FuncionID, EventoID and the habilitarcanje flag for one
    /// row. It has the same columns as CanjeTaquillaWebChileResult but is a distinct type with no
    /// shared base, so a row of one cannot be assigned to the other without copying each property.
    /// </summary>
    public class CanjeTaquillaEfectivoWebChileResult
    {
        
        private System.Nullable<int> _EmpresaID;
        
        private System.Nullable<int> _ProductoraID;
        
        private System.Nullable<int> _FuncionID;
        
        private System.Nullable<int> _EventoID;
        
        private System.Nullable<bool> _habilitarcanje;
        
        public CanjeTaquillaEfectivoWebChileResult()
        {
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmpresaID", DbType="Int")]
        public System.Nullable<int> EmpresaID
        {
            get
            {
                return this._EmpresaID;
            }
            set
            {
                if ((this._EmpresaID != value))
                {
                    this._EmpresaID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoraID", DbType="Int")]
        public System.Nullable<int> ProductoraID
        {
            get
            {
                return this._ProductoraID;
            }
            set
            {
                if ((this._ProductoraID != value))
                {
                    this._ProductoraID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int")]
        public System.Nullable<int> FuncionID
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoID", DbType="Int")]
        public System.Nullable<int> EventoID
        {
            get
            {
                return this._EventoID;
            }
            set
            {
                if ((this._EventoID != value))
                {
                    this._EventoID = value;
                }
            }
        }
        
        /// <summary>
        /// Bit maps to bool?, giving three states: true, false, and null when the column is NULL. A
        /// check such as habilitarcanje == true treats null the same as false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_habilitarcanje", DbType="Bit")]
        public System.Nullable<bool> habilitarcanje
        {
            get
            {
                return this._habilitarcanje;
            }
            set
            {
                if ((this._habilitarcanje != value))
                {
                    this._habilitarcanje = value;
                }
            }
        }
    }
    
    /// <summary>
    /// Same five columns and types as CanjeTaquillaEfectivoWebChileResult; a change to either
    /// result set's column list must be made in that class alone, since the two share nothing in
    /// code.
    /// </summary>
    public class CanjeTaquillaWebChileResult
    {
        
        private System.Nullable<int> _EmpresaID;
        
        private System.Nullable<int> _ProductoraID;
        
        private System.Nullable<int> _FuncionID;
        
        private System.Nullable<int> _EventoID;
        
        private System.Nullable<bool> _habilitarcanje;
        
        public CanjeTaquillaWebChileResult()
        {
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmpresaID", DbType="Int")]
        public System.Nullable<int> EmpresaID
        {
            get
            {
                return this._EmpresaID;
            }
            set
            {
                if ((this._EmpresaID != value))
                {
                    this._EmpresaID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoraID", DbType="Int")]
        public System.Nullable<int> ProductoraID
        {
            get
            {
                return this._ProductoraID;
            }
            set
            {
                if ((this._ProductoraID != value))
                {
                    this._ProductoraID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int")]
        public System.Nullable<int> FuncionID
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoID", DbType="Int")]
        public System.Nullable<int> EventoID
        {
            get
            {
                return this._EventoID;
            }
            set
            {
                if ((this._EventoID != value))
                {
                    this._EventoID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_habilitarcanje", DbType="Bit")]
        public System.Nullable<bool> habilitarcanje
        {
            get
            {
                return this._habilitarcanje;
            }
            set
            {
                if ((this._habilitarcanje != value))
                {
                    this._habilitarcanje = value;
                }
            }
        }
    }
    
    /// <summary>
    /// Holds one row of thirteen columns: twelve integers plus sectionNombre, all nullable. Any
    /// arithmetic over them is lifted, so with venta 3 and cortesia null, venta + cortesia yields
    /// null rather than 3; callers must supply defaults explicitly, for example with ?? 0.
    /// </summary>
    public class DisponibilidadPorFuncionResult
    {
        
        private System.Nullable<int> _cantidadAsignada;
        
        private System.Nullable<int> _cantidaddisponible;
        
        private System.Nullable<int> _disponibilidadid;
        
        private System.Nullable<int> _venta;
        
        private System.Nullable<int> _retiroProductor;
        
        private System.Nullable<int> _seleccionados;
        
        private System.Nullable<int> _protegido;
        
        private System.Nullable<int> _cortesia;
        
        private System.Nullable<int> _aforo;
        
        private string _sectionNombre;
        
        private System.Nullable<int> _mapawebid;
        
        private System.Nullable<int> _zonaid;
        
        private System.Nullable<int> _bloqueados;

        public DisponibilidadPorFuncionResult()
        {
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cantidadAsignada", DbType="Int")]
        public System.Nullable<int> cantidadAsignada
        {
            get
            {
                return this._cantidadAsignada;
            }
            set
            {
                if ((this._cantidadAsignada != value))
                {
                    this._cantidadAsignada = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cantidaddisponible", DbType="Int")]
        public System.Nullable<int> cantidaddisponible
        {
            get
            {
                return this._cantidaddisponible;
            }
            set
            {
                if ((this._cantidaddisponible != value))
                {
                    this._cantidaddisponible = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_disponibilidadid", DbType="Int")]
        public System.Nullable<int> disponibilidadid
        {
            get
            {
                return this._disponibilidadid;
            }
            set
            {
                if ((this._disponibilidadid != value))
                {
                    this._disponibilidadid = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_venta", DbType="Int")]
        public System.Nullable<int> venta
        {
            get
            {
                return this._venta;
            }
            set
            {
                if ((this._venta != value))
                {
                    this._venta = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retiroProductor", DbType="Int")]
        public System.Nullable<int> retiroProductor
        {
            get
            {
                return this._retiroProductor;
            }
            set
            {
                if ((this._retiroProductor != value))
                {
                    this._retiroProductor = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_seleccionados", DbType="Int")]
        public System.Nullable<int> seleccionados
        {
            get
            {
                return this._seleccionados;
            }
            set
            {
                if ((this._seleccionados != value))
                {
                    this._seleccionados = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_protegido", DbType="Int")]
        public System.Nullable<int> protegido
        {
            get
            {
                return this._protegido;
            }
            set
            {
                if ((this._protegido != value))
                {
                    this._protegido = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cortesia", DbType="Int")]
        public System.Nullable<int> cortesia
        {
            get
            {
                return this._cortesia;
            }
            set
            {
                if ((this._cortesia != value))
                {
                    this._cortesia = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_aforo", DbType="Int")]
        public System.Nullable<int> aforo
        {
            get
            {
                return this._aforo;
            }
            set
            {
                if ((this._aforo != value))
                {
                    this._aforo = value;
                }
            }
        }
        
        /// <summary>
        /// VarChar(50) is only the declared database type; this property does not truncate or check
        /// length when assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sectionNombre", DbType="VarChar(50)")]
        public string sectionNombre
        {
            get
            {
                return this._sectionNombre;
            }
            set
            {
                if ((this._sectionNombre != value))
                {
                    this._sectionNombre = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mapawebid", DbType="Int")]
        public System.Nullable<int> mapawebid
        {
            get
            {
                return this._mapawebid;
            }
            set
            {
                if ((this._mapawebid != value))
                {
                    this._mapawebid = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zonaid", DbType="Int")]
        public System.Nullable<int> zonaid
        {
            get
            {
                return this._zonaid;
            }
            set
            {
                if ((this._zonaid != value))
                {
                    this._zonaid = value;
                }
            }
        }
        
        /// <summary>
        /// To add a column to this result set, add both a new private field and a property whose
        /// Storage string names that field.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bloqueados", DbType="Int")]
        public System.Nullable<int> bloqueados
        {
            get
            {
                return this._bloqueados;
            }
            set
            {
                if ((this._bloqueados != value))
                {
                    this._bloqueados = value;
                }
            }
        }
    }
    
    /// <summary>
    /// Unlike the other rows here, most columns are declared NOT NULL and use non-nullable types;
    /// only CanjeFecha may be NULL. An int or DateTime field cannot hold a NULL, so the mapping
    /// relies on the result set never returning NULL for FacturaID, Fecha, TransaccionID or PagoID.
    /// </summary>
    public class ConsultaFacturasReimpresionResult
    {
        
        private int _FacturaID;
        
        private string _NombreCliente;
        
        private string _EmailCLiente;

        private System.Nullable<System.DateTime> _CanjeFecha;

        /// <summary>
        /// An unassigned Fecha is DateTime.MinValue, not null, so a missing value cannot be
        /// detected with a null check.
        /// </summary>
        private System.DateTime _Fecha;

        private int _TransaccionID;
        
        private int _PagoID;

        public ConsultaFacturasReimpresionResult()
        {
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
        /// CanBeNull=false records that the column is NOT NULL; the setter itself still accepts a
        /// null string if code assigns one.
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
        /// EmailCLiente keeps its spelling because the property name is also the result column name
        /// the mapping matches.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailCLiente", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
        public string EmailCLiente
        {
            get
            {
                return this._EmailCLiente;
            }
            set
            {
                if ((this._EmailCLiente != value))
                {
                    this._EmailCLiente = value;
                }
            }
        }
        
        /// <summary>
        /// CanjeFecha is the only nullable column in this row; HasValue false means the column came
        /// back NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanjeFecha", DbType="DateTime")]
        public System.Nullable<System.DateTime> CanjeFecha
        {
            get
            {
                return this._CanjeFecha;
            }
            set
            {
                if ((this._CanjeFecha != value))
                {
                    this._CanjeFecha = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
        public System.DateTime Fecha
        {
            get
            {
                return this._Fecha;
            }
            set
            {
                // A non-nullable DateTime also compares Ticks only, so 00:00 Utc and 00:00 Local
                // are equal and the setter leaves the old value and its Kind in place.
                if ((this._Fecha != value))
                {
                    this._Fecha = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransaccionID", DbType="Int NOT NULL")]
        public int TransaccionID
        {
            get
            {
                return this._TransaccionID;
            }
            set
            {
                if ((this._TransaccionID != value))
                {
                    this._TransaccionID = value;
                }
            }
        }
        
        /// <summary>
        /// PagoID, like FacturaID and TransaccionID, is a plain int, so an instance built in code
        /// and never assigned reports 0 rather than null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PagoID", DbType="Int NOT NULL")]
        public int PagoID
        {
            get
            {
                return this._PagoID;
            }
            set
            {
                if ((this._PagoID != value))
                {
                    this._PagoID = value;
                }
            }
        }
    }
}
