/*
 * Carries one row of a query result: each public property is bound to a database column by a
 * ColumnAttribute that names a private backing field and a SQL type. LINQ to SQL creates an
 * instance with the parameterless constructor and fills it column by column. The class holds no
 * logic beyond get and set, and no property reads another. Every column here is declared without
 * NOT NULL, so value-type columns use Nullable<T> and a SQL NULL arrives as null.
 */
using System;
using System.Dynamic;
using System.Linq.Expressions;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model
{
    public class ControlAccesoReportesResult
    {
        /// <summary>
        /// These are the backing fields named in each Storage setting. When Storage is given, LINQ
        /// to SQL writes the fields directly while loading, so the setters below run only when
        /// other code assigns a property.
        /// </summary>
        private System.Nullable<int> _TicketID;
        private string _ticketFila;
        private string _asiento;
        private string _ZonaNombre;
        private System.Nullable<bool> _Acceso;
        private System.Nullable<System.DateTime> _fechaAcceso;
        private System.Nullable<System.DateTime> _FechaVenta;
        private string _Nombre;
        private string _Email;
        private string _Telefono;
        private string _Orden;
        private System.Nullable<int> _FacturaFuncionID;
        private string _TimeZoneNombre;
        private string _SeccionPuerta;

        /// <summary>
        /// LINQ to SQL needs a public parameterless constructor to create result objects, so
        /// removing this one, or adding only constructors that take parameters, stops rows from
        /// loading.
        /// </summary>
        public ControlAccesoReportesResult() { }

        /// <summary>
        /// The Storage string must match the field name exactly. Renaming _TicketID without
        /// updating this text breaks the mapping at run time, not at compile time.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TicketID", DbType = "Int")]
        public System.Nullable<int> TicketID
        {
            get
            {
                return this._TicketID;
            }
            set
            {
                // This is a lifted comparison on Nullable<int>. A current null and a new 5 compare
                // unequal, so 5 is stored; null and null compare equal, so the write is skipped.
                // Skipping has no visible effect, because no change event is raised.
                if ((this._TicketID != value))
                {
                    this._TicketID = value;
                }
            }
        }

        /// <summary>
        /// VarChar(50) describes the column only. The setter does not check length, so a longer
        /// string assigned here is kept in memory as is.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ticketFila", DbType = "VarChar(50)")]
        public string ticketFila
        {
            get
            {
                return this._ticketFila;
            }
            set
            {
                // String != compares contents ordinally, so assigning an equal string from another
                // instance leaves the existing reference in place.
                if ((this._ticketFila != value))
                {
                    this._ticketFila = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_asiento", DbType = "VarChar(50)")]
        public string asiento
        {
            get
            {
                return this._asiento;
            }
            set
            {
                if ((this._asiento != value))
                {
                    this._asiento = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ZonaNombre", DbType = "VarChar(50)")]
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

        /// <summary>
        /// Bit maps to Nullable&lt;bool&gt;, which gives three states: true, false, or null when
        /// the column is NULL. Callers testing Acceso must handle null, for example by writing
        /// Acceso == true.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Acceso", DbType = "Bit")]
        public System.Nullable<bool> Acceso
        {
            get
            {
                return this._Acceso;
            }
            set
            {
                if ((this._Acceso != value))
                {
                    this._Acceso = value;
                }
            }
        }

        /// <summary>
        /// The DateTime is held exactly as read from the column. No time-zone conversion happens
        /// here, even though TimeZoneNombre is carried in the same row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_fechaAcceso", DbType = "DateTime")]
        public System.Nullable<System.DateTime> fechaAcceso
        {
            get
            {
                return this._fechaAcceso;
            }
            set
            {
                if ((this._fechaAcceso != value))
                {
                    this._fechaAcceso = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FechaVenta", DbType = "DateTime")]
        public System.Nullable<System.DateTime> FechaVenta
        {
            get
            {
                return this._FechaVenta;
            }
            set
            {
                if ((this._FechaVenta != value))
                {
                    this._FechaVenta = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Nombre", DbType = "VarChar(MAX)")]
        public string Nombre
        {
            get
            {
                return this._Nombre;
            }
            set
            {
                if ((this._Nombre != value))
                {
                    this._Nombre = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Email", DbType = "VarChar(MAX)")]
        public string Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                if ((this._Email != value))
                {
                    this._Email = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Telefono", DbType = "VarChar(MAX)")]
        public string Telefono
        {
            get
            {
                return this._Telefono;
            }
            set
            {
                if ((this._Telefono != value))
                {
                    this._Telefono = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Orden", DbType = "VarChar(50)")]
        public string Orden
        {
            get
            {
                return this._Orden;
            }
            set
            {
                if ((this._Orden != value))
                {
                    this._Orden = value;
                }
            }
        }

        /// <summary>
        /// The column is Int without NOT NULL, so FacturaFuncionID is null rather than 0 for rows
        /// whose column is NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FacturaFuncionID", DbType = "Int")]
        public System.Nullable<int> FacturaFuncionID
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TimeZoneNombre", DbType = "VarChar(MAX)")]
        public string TimeZoneNombre
        {
            get
            {
                return this._TimeZoneNombre;
            }
            set
            {
                if ((this._TimeZoneNombre != value))
                {
                    this._TimeZoneNombre = value;
                }
            }
        }

        /// <summary>
        /// This follows the same pattern as the other string columns: a plain getter, and a setter
        /// that stores only a differing value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SeccionPuerta", DbType = "VarChar(MAX)")]
        public string SeccionPuerta
        {
            get
            {
                return this._SeccionPuerta;
            }
            set
            {
                if ((this._SeccionPuerta != value))
                {
                    this._SeccionPuerta = value;
                }
            }
        }
    }
}
