/*
 * Holds one row of a LINQ to SQL result, with one public property per result column and one
 * private backing field per property. Each Column attribute names its backing field through
 * Storage, so LINQ to SQL writes the fields directly while it builds a row instead of calling the
 * setters. The setters assign only when the new value differs and raise no change notification, so
 * an instance is a plain holder of values. Instances share no state, and the members need no order
 * of calls.
 */
namespace ZALLADOR.Model
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    public class ObtenerTipoentradasPorZonaIDResult
    {
        /// <summary>
        /// LINQ to SQL needs this public parameterless constructor to create each row object before
        /// it fills the mapped fields.
        /// </summary>
        public ObtenerTipoentradasPorZonaIDResult()
        {
        }

        /// <summary>
        /// Storage points at _ID, so rows loaded from the database never pass through this setter,
        /// and any logic added to it would run only when code assigns ID itself.
        /// </summary>
        [Column(Storage = "_ID", DbType = "Int NOT NULL")]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                // The guard skips a write when the value is already equal. With no event raised
                // here, an equal assignment and a skipped one look the same to callers.
                if (this._ID != value)
                {
                    this._ID = value;
                }
            }
        }

        /// <summary>
        /// SQL Money maps to decimal, which keeps all four of the column's decimal places. For
        /// example, 125.5000 arrives as 125.5000m, not as a rounded binary fraction.
        /// </summary>
        [Column(Storage = "_Precio", DbType = "Money NOT NULL")]
        public decimal Precio
        {
            get
            {
                return this._Precio;
            }
            set
            {
                if (this._Precio != value)
                {
                    this._Precio = value;
                }
            }
        }

        /// <summary>
        /// CanBeNull = false marks the column as non-nullable in the mapping, although the string
        /// property itself can still be given null. VarChar(100) describes the column only; nothing
        /// in this setter checks length.
        /// </summary>
        [Column(Storage = "_Nombre", DbType = "VarChar(100) NOT NULL", CanBeNull = false)]
        public string Nombre
        {
            get
            {
                return this._Nombre;
            }
            set
            {
                // String != compares contents ordinally. Assigning a new "Abc" over a stored "Abc"
                // leaves the field untouched, while "abc" replaces it.
                if ((this._Nombre != value))
                {
                    this._Nombre = value;
                }
            }
        }

        /// <summary>
        /// Bit NOT NULL columns map to plain bool, so an object built in code without setting this
        /// property reads false.
        /// </summary>
        [Column(Storage = "_EsEspecial", DbType = "Bit NOT NULL")]
        public bool EsEspecial
        {
            get
            {
                return this._EsEspecial;
            }
            set
            {
                if ((this._EsEspecial != value))
                {
                    this._EsEspecial = value;
                }
            }
        }

        [Column(Storage = "_ExcentoIVA", DbType = "Bit NOT NULL")]
        public bool ExcentoIVA
        {
            get
            {
                return this._ExcentoIVA;
            }
            set
            {
                // The same equality guard applies to every bool setter: assigning true over true
                // does nothing, and true over false stores the new value.
                if ((this._ExcentoIVA != value))
                {
                    this._ExcentoIVA = value;
                }
            }
        }

        [Column(Storage = "_VentaPorTaquilla", DbType = "Bit NOT NULL")]
        public bool VentaPorTaquilla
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

        [Column(Storage = "_VentaPorCanales", DbType = "Bit NOT NULL")]
        public bool VentaPorCanales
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

        /// <summary>
        /// DateTime NOT NULL maps to a non-nullable DateTime, so an unset value reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        [Column(Storage = "_LastModified", DbType = "DateTime NOT NULL")]
        public System.DateTime LastModified
        {
            get
            {
                return this._LastModified;
            }
            set
            {
                // DateTime != compares ticks only and ignores Kind. Assigning a value with the
                // same ticks but Utc instead of Local Kind is skipped, and the old Kind stays in
                // the field.
                if ((this._LastModified != value))
                {
                    this._LastModified = value;
                }
            }
        }

        /// <summary>
        /// Non-nullable Int columns map to int, which reads 0 until it is set.
        /// </summary>
        [Column(Storage = "_EtapaID", DbType = "Int NOT NULL")]
        public int EtapaID
        {
            get
            {
                return this._EtapaID;
            }
            set
            {
                if ((this._EtapaID != value))
                {
                    this._EtapaID = value;
                }
            }
        }

        [Column(Storage = "_FormatoBoletoID", DbType = "Int NOT NULL")]
        public int FormatoBoletoID
        {
            get
            {
                return this._FormatoBoletoID;
            }
            set
            {
                if ((this._FormatoBoletoID != value))
                {
                    this._FormatoBoletoID = value;
                }
            }
        }

        /// <summary>
        /// A DbType without NOT NULL maps to Nullable&lt;int&gt;, so a database NULL arrives as a
        /// null value rather than as 0.
        /// </summary>
        [Column(Storage = "_AbonadoID", DbType = "Int")]
        public Nullable<int> AbonadoID
        {
            get
            {
                return this._AbonadoID;
            }
            set
            {
                // The lifted != on Nullable<int> treats two nulls as equal. Null over null is
                // skipped, 7 over null is stored, and 7 over 7 is skipped.
                if ((this._AbonadoID != value))
                {
                    this._AbonadoID = value;
                }
            }
        }

        [Column(Storage = "_ComisionID", DbType = "Int")]
        public Nullable<int> ComisionID
        {
            get
            {
                return this._ComisionID;
            }
            set
            {
                if ((this._ComisionID != value))
                {
                    this._ComisionID = value;
                }
            }
        }

        [Column(Storage = "_ComisionWebID", DbType = "Int")]
        public Nullable<int> ComisionWebID
        {
            get
            {
                return this._ComisionWebID;
            }
            set
            {
                if ((this._ComisionWebID != value))
                {
                    this._ComisionWebID = value;
                }
            }
        }

        /// <summary>
        /// StatusID is a required int, unlike the nullable foreign-style IDs around it, so every
        /// row carries a value here.
        /// </summary>
        [Column(Storage = "_StatusID", DbType = "Int NOT NULL")]
        public int StatusID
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

        [Column(Storage = "_EsCortesia", DbType = "Bit NOT NULL")]
        public bool EsCortesia
        {
            get
            {
                return this._EsCortesia;
            }
            set
            {
                if ((this._EsCortesia != value))
                {
                    this._EsCortesia = value;
                }
            }
        }

        [Column(Storage = "_ImprimirPorFiscal", DbType = "Bit NOT NULL")]
        public bool ImprimirPorFiscal
        {
            get
            {
                return this._ImprimirPorFiscal;
            }
            set
            {
                if ((this._ImprimirPorFiscal != value))
                {
                    this._ImprimirPorFiscal = value;
                }
            }
        }

        /// <summary>
        /// Like the other Nullable&lt;int&gt; columns, this one may be null independently of every
        /// other property on the row.
        /// </summary>
        [Column(Storage = "_TipoEntradaPlantillaID", DbType = "Int")]
        public Nullable<int> TipoEntradaPlantillaID
        {
            get
            {
                return this._TipoEntradaPlantillaID;
            }
            set
            {
                if ((this._TipoEntradaPlantillaID != value))
                {
                    this._TipoEntradaPlantillaID = value;
                }
            }
        }

        [Column(Storage = "_Descuento", DbType = "Bit NOT NULL")]
        public bool Descuento
        {
            get
            {
                return this._Descuento;
            }
            set
            {
                if ((this._Descuento != value))
                {
                    this._Descuento = value;
                }
            }
        }

        [Column(Storage = "_CuponeraID", DbType = "Int")]
        public Nullable<int> CuponeraID
        {
            get
            {
                return this._CuponeraID;
            }
            set
            {
                if ((this._CuponeraID != value))
                {
                    this._CuponeraID = value;
                }
            }
        }

        /// <summary>
        /// CantidadCuponeras is nullable, so code reading it must tell null apart from 0; nothing
        /// here links it to CuponeraID or VentaCuponera.
        /// </summary>
        [Column(Storage = "_CantidadCuponeras", DbType = "Int")]
        public Nullable<int> CantidadCuponeras
        {
            get
            {
                return this._CantidadCuponeras;
            }
            set
            {
                if ((this._CantidadCuponeras != value))
                {
                    this._CantidadCuponeras = value;
                }
            }
        }

        [Column(Storage = "_VentaCuponera", DbType = "Bit NOT NULL")]
        public bool VentaCuponera
        {
            get
            {
                return this._VentaCuponera;
            }
            set
            {
                if ((this._VentaCuponera != value))
                {
                    this._VentaCuponera = value;
                }
            }
        }

        [Column(Storage = "_Estandard", DbType = "Bit NOT NULL")]
        public bool Estandard
        {
            get
            {
                return this._Estandard;
            }
            set
            {
                if ((this._Estandard != value))
                {
                    this._Estandard = value;
                }
            }
        }

        [Column(Storage = "_SuscripcionID", DbType = "Int")]
        public Nullable<int> SuscripcionID
        {
            get
            {
                return this._SuscripcionID;
            }
            set
            {
                if ((this._SuscripcionID != value))
                {
                    this._SuscripcionID = value;
                }
            }
        }

        /// <summary>
        /// The start and end sale dates are mapped independently as nullable DateTime. Either can
        /// be null, and nothing in this class relates one to the other.
        /// </summary>
        [Column(Storage = "_FechaInicioVenta", DbType = "DateTime")]
        public Nullable<System.DateTime> FechaInicioVenta
        {
            get
            {
                return this._FechaInicioVenta;
            }
            set
            {
                if ((this._FechaInicioVenta != value))
                {
                    this._FechaInicioVenta = value;
                }
            }
        }

        [Column(Storage = "_FechaFinVenta", DbType = "DateTime")]
        public Nullable<System.DateTime> FechaFinVenta
        {
            get
            {
                return this._FechaFinVenta;
            }
            set
            {
                // Lifted comparison on Nullable<DateTime> also ignores Kind. Two nulls count as
                // equal, and null against any date counts as different.
                if ((this._FechaFinVenta != value))
                {
                    this._FechaFinVenta = value;
                }
            }
        }

        /// <summary>
        /// The backing fields are named by the Storage strings above. Renaming a field without
        /// updating its attribute string leaves the mapping pointing at a member that no longer
        /// exists.
        /// </summary>
        private int _ID;

        private decimal _Precio;

        private string _Nombre;

        private bool _EsEspecial;

        private bool _ExcentoIVA;

        private bool _VentaPorTaquilla;

        private bool _VentaPorCanales;

        private System.DateTime _LastModified;

        private int _EtapaID;

        private int _FormatoBoletoID;

        /// <summary>
        /// The nullable fields start as null, while the int, bool, decimal and DateTime fields
        /// start at their type defaults until the mapper or a setter writes them.
        /// </summary>
        private Nullable<int> _AbonadoID;

        private Nullable<int> _ComisionID;

        private Nullable<int> _ComisionWebID;

        private int _StatusID;

        private bool _EsCortesia;

        private bool _ImprimirPorFiscal;

        private Nullable<int> _TipoEntradaPlantillaID;

        private bool _Descuento;

        private Nullable<int> _CuponeraID;

        private Nullable<int> _CantidadCuponeras;

        private bool _VentaCuponera;

        private bool _Estandard;

        private Nullable<int> _SuscripcionID;

        private Nullable<System.DateTime> _FechaInicioVenta;

        /// <summary>
        /// FechaFinVenta's field is the last of the backing fields that LINQ to SQL fills directly,
        /// matching the Storage names declared on the properties above.
        /// </summary>
        private Nullable<System.DateTime> _FechaFinVenta;
    }
}
