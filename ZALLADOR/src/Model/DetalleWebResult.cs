/*
 * Holds one flat row of nullable values, each tied by a LINQ to SQL ColumnAttribute to a database
 * column of the given DbType so that a query result can be materialized into this type. Each
 * public property pairs with a private backing field named in the attribute's Storage, so the
 * mapper can read and write that field directly instead of going through the setter. The setters
 * assign only when the incoming value differs from the stored one and do nothing more: there is no
 * validation, change notification or link between properties. Every field starts out null, and an
 * instance is a plain container that callers read after the mapper or their own code fills it.
 */
using System;
using System.Data;
using System.Data.Linq.Mapping;
using System.Web;

namespace ZALLADOR.Model
{
    /// <summary>
    /// Every member is an independent nullable column, so a partly filled row is valid here: a
    /// property that no column or caller ever set simply reads back as null, and nothing in this
    /// type checks that related pairs such as an ID and its matching name are both present.
    /// </summary>
    public class DetalleWebResult
    {

        /// <summary>
        /// The backing fields below are the Storage targets named in the attributes further down,
        /// so renaming one without updating the matching Storage string breaks the mapping for that
        /// column. Value types are wrapped in Nullable so a database NULL survives as null instead
        /// of collapsing to 0 or false.
        /// </summary>
        private System.Nullable<int> _TimeZoneID;

        private string _TimeZoneNombre;

        private System.Nullable<int> _CantidadMaximaEntradasCanales;

        private System.Nullable<int> _CantidadMaximaEntradasTaquilla;

        private System.Nullable<int> _MapaWebID;

        private System.Nullable<int> _DistribucionID;

        private System.Nullable<int> _Duracion;

        private System.Nullable<int> _EmpresaID;

        private System.Nullable<int> _EventoID;

        /// <summary>
        /// Paired with a VarChar(MAX) column rather than the VarChar(100) used by most other text
        /// fields, so the column allows text of any length; the string field itself has no length
        /// limit of its own.
        /// </summary>
        private string _Extra;

        /// <summary>
        /// _Fecha and _FinVenta are the only DateTime fields, and their setters use an explicit
        /// HasValue/Value comparison instead of the plain lifted inequality used everywhere else.
        /// </summary>
        private System.Nullable<System.DateTime> _Fecha;

        private System.Nullable<System.DateTime> _FinVenta;

        private System.Nullable<int> _ID;

        private string _NombreOpcional;

        private System.Nullable<int> _Numero;

        /// <summary>
        /// Backs an Int column, so only whole numbers fit: 16 can be stored, but 16.5 cannot.
        /// </summary>
        private System.Nullable<int> _PorcentajeImpuestoMunicipal;

        private System.Nullable<bool> _HabilitarCanje;

        private System.Nullable<int> _ProductoraID;

        private string _ProductoraNombre;

        private string _EmpresaNombre;

        private System.Nullable<int> _SalaID;

        private string _EventoNombre;

        private System.Nullable<int> _MerchantID;

        private string _SalaNombre;

        private System.Nullable<int> _RecintoID;

        private string _RecintoNombre;

        private string _Status;

        private System.Nullable<int> _StatusID;

        private System.Nullable<int> _TipoVentaID;

        private System.Nullable<bool> _MatrizPuestos;

        private System.Nullable<bool> _VentaPorCanales;

        private System.Nullable<bool> _VentaPorTaquilla;

        private string _DescripcionAbonadoEspanol;

        private string _DescripcionAbonadoIngles;

        private string _mensajeSuperiorIngles;

        private string _mensajeSuperiorEspanol;

        private string _mensajeInferiorIngles;

        private string _mensajeInferiorEspanol;

        private string _MensajeInterno;

        private System.Nullable<bool> _Abonado;

        private System.Nullable<bool> _MostrarMapaResponsive;

        private System.Nullable<bool> _Paypal;

        private System.Nullable<bool> _ValidarIdNominal;

        private string _calle1;

        private string _calle2;

        /// <summary>
        /// Kept as a string rather than a number, so a value such as "01234" keeps its leading zero
        /// exactly as stored.
        /// </summary>
        private string _ZipCode;

        private System.Nullable<int> _direccionID;

        private System.Nullable<int> _CiudadRecintoID;

        private string _ciudad;

        private string _Estado;

        private System.Nullable<int> _PaisID;

        private string _paisNombre;

        private string _PaisNombreEspanol;

        private string _Moneda;





        /// <summary>
        /// Sets nothing, so every field keeps its default of null until the mapper or a caller
        /// assigns it; there are no required values at construction.
        /// </summary>
        public DetalleWebResult()
        {
        }


        /// <summary>
        /// Storage points at _TimeZoneID, so rows loaded through LINQ to SQL fill the field
        /// directly and the setter below runs only when code assigns the property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TimeZoneID", DbType = "Int")]
        public System.Nullable<int> TimeZoneID
        {
            get
            {
                return this._TimeZoneID;
            }
            set
            {
                // Uses the lifted inequality of Nullable<int>: two nulls count as equal and are
                // skipped, null versus 0 counts as different and is stored, and 5 versus 5 is
                // skipped. Since nothing else happens in the branch, the field ends holding the
                // new value either way; the check only avoids a redundant write.
                if ((this._TimeZoneID != value))
                {
                    this._TimeZoneID = value;

                }
            }
        }


        /// <summary>
        /// The VarChar(100) DbType describes the column; the setter does not trim or check length,
        /// so a longer string assigned in code is kept as is.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TimeZoneNombre", DbType = "VarChar(100)")]
        public string TimeZoneNombre
        {
            get
            {
                return this._TimeZoneNombre;
            }
            set
            {
                // String inequality compares content ordinally and is case-sensitive: "abc" over
                // "ABC" is stored, null over "" is stored because null and empty differ, and an
                // equal string is skipped, so the existing reference is kept.
                if ((this._TimeZoneNombre != value))
                {
                    this._TimeZoneNombre = value;
                }
            }
        }


        /// <summary>
        /// This and the next property are separate Int columns; null and 0 stay distinct, so a
        /// caller can tell an unset maximum from a maximum of zero.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CantidadMaximaEntradasCanales", DbType = "Int")]
        public System.Nullable<int> CantidadMaximaEntradasCanales
        {
            get
            {
                return this._CantidadMaximaEntradasCanales;
            }
            set
            {
                if ((this._CantidadMaximaEntradasCanales != value))
                {
                    this._CantidadMaximaEntradasCanales = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CantidadMaximaEntradasTaquilla", DbType = "Int")]
        public System.Nullable<int> CantidadMaximaEntradasTaquilla
        {
            get
            {
                return this._CantidadMaximaEntradasTaquilla;
            }
            set
            {
                if ((this._CantidadMaximaEntradasTaquilla != value))
                {
                    this._CantidadMaximaEntradasTaquilla = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MapaWebID", DbType = "Int")]
        public System.Nullable<int> MapaWebID
        {
            get
            {
                return this._MapaWebID;
            }
            set
            {
                if ((this._MapaWebID != value))
                {
                    this._MapaWebID = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DistribucionID", DbType = "Int")]
        public System.Nullable<int> DistribucionID
        {
            get
            {
                return this._DistribucionID;
            }
            set
            {
                if ((this._DistribucionID != value))
                {
                    this._DistribucionID = value;
                }
            }
        }


        /// <summary>
        /// Holds a plain Int with no unit attached in this type; whatever the column stores is
        /// passed through unchanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Duracion", DbType = "Int")]
        public System.Nullable<int> Duracion
        {
            get
            {
                return this._Duracion;
            }
            set
            {
                if ((this._Duracion != value))
                {
                    this._Duracion = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EmpresaID", DbType = "Int")]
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


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EventoID", DbType = "Int")]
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
        /// Storage names _Extra, the one field mapped to VarChar(MAX) in this type.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Extra", DbType = "VarChar(MAX)")]
        public string Extra
        {
            get
            {
                return this._Extra;
            }
            set
            {
                if ((this._Extra != value))
                {
                    this._Extra = value;
                }
            }
        }


        /// <summary>
        /// Maps to a DateTime column; LINQ to SQL returns a DateTime for it, and a NULL column
        /// arrives as null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Fecha", DbType = "DateTime")]
        public System.Nullable<System.DateTime> Fecha
        {
            get
            {
                return this._Fecha;
            }
            set
            {
                // The short-circuit order guarantees value.Value is read only when both sides have
                // a value. Traces: old null and new set, HasValue differs, so it stores; old set
                // and new null, stores null; both null, the first test is false and the second
                // fails on the old HasValue, so it skips without touching value.Value. DateTime
                // inequality compares ticks only, so a new value with equal ticks but a different
                // Kind is skipped and the old Kind remains.
                if (((this._Fecha.HasValue != value.HasValue) 
                            || (this._Fecha.HasValue 
                                        && (this._Fecha.Value != value.Value))))
                {
                    this._Fecha = value;

                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FinVenta", DbType = "DateTime")]
        public System.Nullable<System.DateTime> FinVenta
        {
            get
            {
                return this._FinVenta;
            }
            set
            {
                // Same null-safe comparison as Fecha: HasValue is compared first, and Value is
                // compared only when both sides hold a date, so no InvalidOperationException is
                // possible here.
                if (((this._FinVenta.HasValue != value.HasValue) 
                            || (this._FinVenta.HasValue 
                                        && (this._FinVenta.Value != value.Value))))
                {
                    this._FinVenta = value;

                }
            }
        }


        /// <summary>
        /// Nullable, so a row without this column value yields null instead of 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ID", DbType = "Int")]
        public System.Nullable<int> ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                // With the lifted comparison, assigning null over 7 stores null and assigning 7
                // over 7 does nothing.
                if ((this._ID != value))
                {
                    this._ID = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_NombreOpcional", DbType = "VarChar(100)")]
        public string NombreOpcional
        {
            get
            {
                return this._NombreOpcional;
            }
            set
            {
                if ((this._NombreOpcional != value))
                {
                    this._NombreOpcional = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Numero", DbType = "Int")]
        public System.Nullable<int> Numero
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


        /// <summary>
        /// Stored as received; the setter applies no range check, so negative values or values
        /// above 100 are kept.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PorcentajeImpuestoMunicipal", DbType = "Int")]
        public System.Nullable<int> PorcentajeImpuestoMunicipal
        {
            get
            {
                return this._PorcentajeImpuestoMunicipal;
            }
            set
            {
                if ((this._PorcentajeImpuestoMunicipal != value))
                {
                    this._PorcentajeImpuestoMunicipal = value;
                }
            }
        }


        /// <summary>
        /// Maps a Bit column to bool?, which has three states: true, false, and null for a database
        /// NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_HabilitarCanje", DbType = "Bit")]
        public System.Nullable<bool> HabilitarCanje
        {
            get
            {
                return this._HabilitarCanje;
            }
            set
            {
                // Lifted bool? inequality: setting false over null stores false, null over null is
                // skipped, and true over true is skipped.
                if ((this._HabilitarCanje != value))
                {
                    this._HabilitarCanje = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ProductoraID", DbType = "Int")]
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


        /// <summary>
        /// Name text stored separately from ProductoraID; assigning one does not update or check
        /// the other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ProductoraNombre", DbType = "VarChar(100)")]
        public string ProductoraNombre
        {
            get
            {
                return this._ProductoraNombre;
            }
            set
            {
                if ((this._ProductoraNombre != value))
                {
                    this._ProductoraNombre = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EmpresaNombre", DbType = "VarChar(100)")]
        public string EmpresaNombre
        {
            get
            {
                return this._EmpresaNombre;
            }
            set
            {
                if ((this._EmpresaNombre != value))
                {
                    this._EmpresaNombre = value;

                }
            }
        }


        /// <summary>
        /// SalaID and SalaNombre below are independent fields, so they may disagree or be only
        /// partly set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SalaID", DbType = "Int")]
        public System.Nullable<int> SalaID
        {
            get
            {
                return this._SalaID;
            }
            set
            {
                if ((this._SalaID != value))
                {
                    this._SalaID = value;

                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EventoNombre", DbType = "VarChar(100)")]
        public string EventoNombre
        {
            get
            {
                return this._EventoNombre;
            }
            set
            {
                if ((this._EventoNombre != value))
                {
                    this._EventoNombre = value;
                }
            }
        }


        /// <summary>
        /// Another independent Int column; null means the column held NULL or the property was
        /// never set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MerchantID", DbType = "Int")]
        public System.Nullable<int> MerchantID
        {
            get
            {
                return this._MerchantID;
            }
            set
            {
                if ((this._MerchantID != value))
                {
                    this._MerchantID = value;

                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SalaNombre", DbType = "VarChar(100)")]
        public string SalaNombre
        {
            get
            {
                return this._SalaNombre;
            }
            set
            {
                if ((this._SalaNombre != value))
                {
                    this._SalaNombre = value;

                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_RecintoID", DbType = "Int")]
        public System.Nullable<int> RecintoID
        {
            get
            {
                return this._RecintoID;
            }
            set
            {
                if ((this._RecintoID != value))
                {
                    this._RecintoID = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_RecintoNombre", DbType = "VarChar(100)")]
        public string RecintoNombre
        {
            get
            {
                return this._RecintoNombre;
            }
            set
            {
                if ((this._RecintoNombre != value))
                {
                    this._RecintoNombre = value;
                }
            }
        }


        /// <summary>
        /// Status text and StatusID are separate columns with no link in this type; changing one
        /// leaves the other as it was.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Status", DbType = "VarChar(100)")]
        public string Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                if ((this._Status != value))
                {
                    this._Status = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_StatusID", DbType = "Int")]
        public System.Nullable<int> StatusID
        {
            get
            {
                return this._StatusID;
            }
            set
            {
                if ((this._StatusID != value))
                {
                    this._StatusID = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TipoVentaID", DbType = "Int")]
        public System.Nullable<int> TipoVentaID
        {
            get
            {
                return this._TipoVentaID;
            }
            set
            {
                if ((this._TipoVentaID != value))
                {
                    this._TipoVentaID = value;
                }
            }
        }


        /// <summary>
        /// This and the next two Bit-backed properties each hold true, false or null independently;
        /// nothing here forces one of them to be set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MatrizPuestos", DbType = "Bit")]
        public System.Nullable<bool> MatrizPuestos
        {
            get
            {
                return this._MatrizPuestos;
            }
            set
            {
                if ((this._MatrizPuestos != value))
                {
                    this._MatrizPuestos = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_VentaPorCanales", DbType = "Bit")]
        public System.Nullable<bool> VentaPorCanales
        {
            get
            {
                return this._VentaPorCanales;
            }
            set
            {
                if ((this._VentaPorCanales != value))
                {
                    this._VentaPorCanales = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_VentaPorTaquilla", DbType = "Bit")]
        public System.Nullable<bool> VentaPorTaquilla
        {
            get
            {
                return this._VentaPorTaquilla;
            }
            set
            {
                if ((this._VentaPorTaquilla != value))
                {
                    this._VentaPorTaquilla = value;
                }
            }
        }


        /// <summary>
        /// The Espanol and Ingles text fields are separate columns; neither setter falls back to
        /// the other when its own value is null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DescripcionAbonadoEspanol", DbType = "VarChar(100)")]
        public string DescripcionAbonadoEspanol
        {
            get
            {
                return this._DescripcionAbonadoEspanol;
            }
            set
            {
                if ((this._DescripcionAbonadoEspanol != value))
                {
                    this._DescripcionAbonadoEspanol = value;

                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DescripcionAbonadoIngles", DbType = "VarChar(100)")]
        public string DescripcionAbonadoIngles
        {
            get
            {
                return this._DescripcionAbonadoIngles;
            }
            set
            {
                if ((this._DescripcionAbonadoIngles != value))
                {
                    this._DescripcionAbonadoIngles = value;
                }
            }
        }


        /// <summary>
        /// Starts with a lowercase letter, and the Storage string must match _mensajeSuperiorIngles
        /// exactly, case included, for the mapping to resolve.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_mensajeSuperiorIngles", DbType = "VarChar(100)")]
        public string mensajeSuperiorIngles
        {
            get
            {
                return this._mensajeSuperiorIngles;
            }
            set
            {
                if ((this._mensajeSuperiorIngles != value))
                {
                    this._mensajeSuperiorIngles = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_mensajeSuperiorEspanol", DbType = "VarChar(100)")]
        public string mensajeSuperiorEspanol
        {
            get
            {
                return this._mensajeSuperiorEspanol;
            }
            set
            {
                if ((this._mensajeSuperiorEspanol != value))
                {
                    this._mensajeSuperiorEspanol = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_mensajeInferiorIngles", DbType = "VarChar(100)")]
        public string mensajeInferiorIngles
        {
            get
            {
                return this._mensajeInferiorIngles;
            }
            set
            {
                if ((this._mensajeInferiorIngles != value))
                {
                    this._mensajeInferiorIngles = value;
                }
            }
        }


        /// <summary>
        /// The last of the four mensaje properties; each one reads and writes only its own field.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_mensajeInferiorEspanol", DbType = "VarChar(100)")]
        public string mensajeInferiorEspanol
        {
            get
            {
                return this._mensajeInferiorEspanol;
            }
            set
            {
                if ((this._mensajeInferiorEspanol != value))
                {
                    this._mensajeInferiorEspanol = value;

                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MensajeInterno", DbType = "VarChar(100)")]
        public string MensajeInterno
        {
            get
            {
                return this._MensajeInterno;
            }
            set
            {
                if ((this._MensajeInterno != value))
                {
                    this._MensajeInterno = value;
                }
            }
        }


        /// <summary>
        /// Bit column as bool?; a null here is distinct from false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Abonado", DbType = "Bit")]
        public System.Nullable<bool> Abonado
        {
            get
            {
                return this._Abonado;
            }
            set
            {
                if ((this._Abonado != value))
                {
                    this._Abonado = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MostrarMapaResponsive", DbType = "Bit")]
        public System.Nullable<bool> MostrarMapaResponsive
        {
            get
            {
                return this._MostrarMapaResponsive;
            }
            set
            {
                if ((this._MostrarMapaResponsive != value))
                {
                    this._MostrarMapaResponsive = value;

                }
            }
        }


        /// <summary>
        /// Another three-state Bit column, assigned only when the incoming value differs.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Paypal", DbType = "Bit")]
        public System.Nullable<bool> Paypal
        {
            get
            {
                return this._Paypal;
            }
            set
            {
                if ((this._Paypal != value))
                {
                    this._Paypal = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ValidarIdNominal", DbType = "Bit")]
        public System.Nullable<bool> ValidarIdNominal
        {
            get
            {
                return this._ValidarIdNominal;
            }
            set
            {
                if ((this._ValidarIdNominal != value))
                {
                    this._ValidarIdNominal = value;
                }
            }
        }


        /// <summary>
        /// calle1 and calle2 are separate VarChar(100) columns, stored untouched with no trimming
        /// or joining.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_calle1", DbType = "VarChar(100)")]
        public string calle1
        {
            get
            {
                return this._calle1;
            }
            set
            {
                if ((this._calle1 != value))
                {
                    this._calle1 = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_calle2", DbType = "VarChar(100)")]
        public string calle2
        {
            get
            {
                return this._calle2;
            }
            set
            {
                if ((this._calle2 != value))
                {
                    this._calle2 = value;

                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ZipCode", DbType = "VarChar(100)")]
        public string ZipCode
        {
            get
            {
                return this._ZipCode;
            }
            set
            {
                if ((this._ZipCode != value))
                {
                    this._ZipCode = value;
                }
            }
        }


        /// <summary>
        /// Lowercase property name; its Storage string _direccionID has to keep that same case.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_direccionID", DbType = "Int")]
        public System.Nullable<int> direccionID
        {
            get
            {
                return this._direccionID;
            }
            set
            {
                if ((this._direccionID != value))
                {
                    this._direccionID = value;
                }
            }
        }


        /// <summary>
        /// Int identifier kept apart from the ciudad text below; the two are not cross-checked.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CiudadRecintoID", DbType = "Int")]
        public System.Nullable<int> CiudadRecintoID
        {
            get
            {
                return this._CiudadRecintoID;
            }
            set
            {
                if ((this._CiudadRecintoID != value))
                {
                    this._CiudadRecintoID = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ciudad", DbType = "VarChar(100)")]
        public string ciudad
        {
            get
            {
                return this._ciudad;
            }
            set
            {
                if ((this._ciudad != value))
                {
                    this._ciudad = value;

                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Estado", DbType = "VarChar(100)")]
        public string Estado
        {
            get
            {
                return this._Estado;
            }
            set
            {
                if ((this._Estado != value))
                {
                    this._Estado = value;
                }
            }
        }


        /// <summary>
        /// PaisID, paisNombre and PaisNombreEspanol are three independent fields, so any of them
        /// can be null while the others are set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PaisID", DbType = "Int")]
        public System.Nullable<int> PaisID
        {
            get
            {
                return this._PaisID;
            }
            set
            {
                if ((this._PaisID != value))
                {
                    this._PaisID = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_paisNombre", DbType = "VarChar(100)")]
        public string paisNombre
        {
            get
            {
                return this._paisNombre;
            }
            set
            {
                if ((this._paisNombre != value))
                {
                    this._paisNombre = value;
                }
            }
        }


        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PaisNombreEspanol", DbType = "VarChar(100)")]
        public string PaisNombreEspanol
        {
            get
            {
                return this._PaisNombreEspanol;
            }
            set
            {
                if ((this._PaisNombreEspanol != value))
                {
                    this._PaisNombreEspanol = value;
                }
            }
        }


        /// <summary>
        /// Stored as a string of up to VarChar(100) in the column, with no check on its format in
        /// the setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Moneda", DbType = "VarChar(100)")]
        public string Moneda
        {
            get
            {
                return this._Moneda;
            }
            set
            {
                // Same string guard as the other text setters: ordinal, case-sensitive content
                // comparison, with null and "" treated as different values.
                if ((this._Moneda != value))
                {
                    this._Moneda = value;
                }
            }
        }

    }
}
