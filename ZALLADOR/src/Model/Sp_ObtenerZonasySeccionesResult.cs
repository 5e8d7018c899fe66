/*
 * Carries one row of a query result that combines section and zone identifiers with three counts
 * and two flags. LINQ to SQL builds the object with the parameterless constructor and fills each
 * private field named by Storage, matching result columns by name. Only SeccionWebID and ZonaWebID
 * may be null; every other column is required, which is why the integers and booleans are plain
 * value types.
 */
namespace ZALLADOR.Model
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System;

    public class Sp_ObtenerZonasySeccionesResult
    {
        
        private int _sID;
        
        private string _SeccionWebID;
        
        private System.Nullable<int> _ZonaWebID;
        
        private int _TeID;
        
        private int _CantidadDisponible;
        
        private int _CantidadMaxima;
        
        private int _CantidadAsignada;
        
        private bool _Estandard;
        
        private bool _PorPuesto;
        
        /// <summary>
        /// LINQ to SQL needs this public parameterless constructor to create one object per result
        /// row.
        /// </summary>
        public Sp_ObtenerZonasySeccionesResult()
        {
        }
        
        /// <summary>
        /// sID and TeID are Int NOT NULL, so a NULL in either column could not be stored in an int
        /// and would make the row fail to load.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sID", DbType="Int NOT NULL")]
        public int sID
        {
            get
            {
                return this._sID;
            }
            set
            {
                if ((this._sID != value))
                {
                    this._sID = value;
                }
            }
        }
        
        /// <summary>
        /// SeccionWebID is text of up to 100 characters, and it may be null because CanBeNull is
        /// not set to false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionWebID", DbType="VarChar(100)")]
        public string SeccionWebID
        {
            get
            {
                return this._SeccionWebID;
            }
            set
            {
                if ((this._SeccionWebID != value))
                {
                    this._SeccionWebID = value;
                }
            }
        }
        
        /// <summary>
        /// This property is nullable, so a missing zone value stays null instead of turning into 0;
        /// check HasValue before reading Value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZonaWebID", DbType="Int")]
        public System.Nullable<int> ZonaWebID
        {
            get
            {
                return this._ZonaWebID;
            }
            set
            {
                if ((this._ZonaWebID != value))
                {
                    this._ZonaWebID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TeID", DbType="Int NOT NULL")]
        public int TeID
        {
            get
            {
                return this._TeID;
            }
            set
            {
                if ((this._TeID != value))
                {
                    this._TeID = value;
                }
            }
        }
        
        /// <summary>
        /// The three counts arrive as separate columns. This class does not check that
        /// CantidadDisponible or CantidadAsignada stay within CantidadMaxima, so readers cannot
        /// assume that relation holds.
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaxima", DbType="Int NOT NULL")]
        public int CantidadMaxima
        {
            get
            {
                return this._CantidadMaxima;
            }
            set
            {
                if ((this._CantidadMaxima != value))
                {
                    this._CantidadMaxima = value;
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
        
        /// <summary>
        /// Bit NOT NULL maps to bool, so 1 reads as true and 0 as false. Estandard and PorPuesto
        /// are independent, and the type allows both of them to be true at once.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Estandard", DbType="Bit NOT NULL")]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PorPuesto", DbType="Bit NOT NULL")]
        public bool PorPuesto
        {
            get
            {
                return this._PorPuesto;
            }
            set
            {
                // Like every setter here, this one writes only on a change and raises no event,
                // because row loading bypasses it through Storage.
                if ((this._PorPuesto != value))
                {
                    this._PorPuesto = value;
                }
            }
        }
    }
}
