namespace ZALLADOR.Model
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System;
    
    public class FuncionEventoYCiudadconAgotadosResult
    {
        
        private System.Nullable<int> _funcionID;
        
        private System.Nullable<int> _mapawebid;
        
        private System.Nullable<int> _eventoid;
        
        private string _extra;
        
        private System.Nullable<System.DateTime> _fecha;
        
        private System.Nullable<int> _ciudadID;
        
        private string _cidudadNombre;
        
        private string _recintoNombre;
        
        private System.Nullable<int> _recintoID;
        
        private System.Nullable<bool> _CiudadConsulta;
        
        private string _timezonenombre;
        
        private System.Nullable<bool> _Gratuito;
        
        private System.Nullable<bool> _ReservacionGratuito;
        
        private string _iso;
        
        private System.Nullable<bool> _mostrardecimal;
        
        private string _PaisNombreEspanol;
        
        private string _PaisNombreIngles;
        
        private System.Nullable<int> _paisID;
        
        private string _calle1;
        
        private string _calle2;
        
        private string _zipcode;
        
        private string _googleMaps;

        private System.Nullable<int> _CantidadMaximaEntradas;

        private System.Nullable<int> _CantidadDisponible;

        private string _DescripcionAbonadoEspanol;

        private string _DescripcionAbonadoIngles;

        private System.Nullable<bool> _FuncionAbonada;

        private System.Nullable<int> _AgrupacionCiudad;

        private System.Nullable<int> _MapaWebNew;

        public FuncionEventoYCiudadconAgotadosResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_funcionID", DbType="Int")]
        public System.Nullable<int> funcionID
        {
            get
            {
                return this._funcionID;
            }
            set
            {
                if ((this._funcionID != value))
                {
                    this._funcionID = value;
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventoid", DbType="Int")]
        public System.Nullable<int> eventoid
        {
            get
            {
                return this._eventoid;
            }
            set
            {
                if ((this._eventoid != value))
                {
                    this._eventoid = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_extra", DbType="VarChar(MAX)")]
        public string extra
        {
            get
            {
                return this._extra;
            }
            set
            {
                if ((this._extra != value))
                {
                    this._extra = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fecha", DbType="DateTime")]
        public System.Nullable<System.DateTime> fecha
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ciudadID", DbType="Int")]
        public System.Nullable<int> ciudadID
        {
            get
            {
                return this._ciudadID;
            }
            set
            {
                if ((this._ciudadID != value))
                {
                    this._ciudadID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cidudadNombre", DbType="VarChar(MAX)")]
        public string cidudadNombre
        {
            get
            {
                return this._cidudadNombre;
            }
            set
            {
                if ((this._cidudadNombre != value))
                {
                    this._cidudadNombre = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recintoNombre", DbType="VarChar(MAX)")]
        public string recintoNombre
        {
            get
            {
                return this._recintoNombre;
            }
            set
            {
                if ((this._recintoNombre != value))
                {
                    this._recintoNombre = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recintoID", DbType="Int")]
        public System.Nullable<int> recintoID
        {
            get
            {
                return this._recintoID;
            }
            set
            {
                if ((this._recintoID != value))
                {
                    this._recintoID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CiudadConsulta", DbType="Bit")]
        public System.Nullable<bool> CiudadConsulta
        {
            get
            {
                return this._CiudadConsulta;
            }
            set
            {
                if ((this._CiudadConsulta != value))
                {
                    this._CiudadConsulta = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_timezonenombre", DbType="VarChar(MAX)")]
        public string timezonenombre
        {
            get
            {
                return this._timezonenombre;
            }
            set
            {
                if ((this._timezonenombre != value))
                {
                    this._timezonenombre = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Gratuito", DbType="Bit")]
        public System.Nullable<bool> Gratuito
        {
            get
            {
                return this._Gratuito;
            }
            set
            {
                if ((this._Gratuito != value))
                {
                    this._Gratuito = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReservacionGratuito", DbType="Bit")]
        public System.Nullable<bool> ReservacionGratuito
        {
            get
            {
                return this._ReservacionGratuito;
            }
            set
            {
                if ((this._ReservacionGratuito != value))
                {
                    this._ReservacionGratuito = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_iso", DbType="VarChar(MAX)")]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mostrardecimal", DbType="Bit")]
        public System.Nullable<bool> mostrardecimal
        {
            get
            {
                return this._mostrardecimal;
            }
            set
            {
                if ((this._mostrardecimal != value))
                {
                    this._mostrardecimal = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisNombreEspanol", DbType="VarChar(MAX)")]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisNombreIngles", DbType="VarChar(MAX)")]
        public string PaisNombreIngles
        {
            get
            {
                return this._PaisNombreIngles;
            }
            set
            {
                if ((this._PaisNombreIngles != value))
                {
                    this._PaisNombreIngles = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paisID", DbType="Int")]
        public System.Nullable<int> paisID
        {
            get
            {
                return this._paisID;
            }
            set
            {
                if ((this._paisID != value))
                {
                    this._paisID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_calle1", DbType="VarChar(MAX)")]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_calle2", DbType="VarChar(MAX)")]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zipcode", DbType="VarChar(MAX)")]
        public string zipcode
        {
            get
            {
                return this._zipcode;
            }
            set
            {
                if ((this._zipcode != value))
                {
                    this._zipcode = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_googleMaps", DbType="VarChar(MAX)")]
        public string googleMaps
        {
            get
            {
                return this._googleMaps;
            }
            set
            {
                if ((this._googleMaps != value))
                {
                    this._googleMaps = value;
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CantidadMaximaEntradas", DbType = "Int")]
        public System.Nullable<int> CantidadMaximaEntradas
        {
            get
            {
                return this._CantidadMaximaEntradas;
            }
            set
            {
                if ((this._CantidadMaximaEntradas != value))
                {
                    this._CantidadMaximaEntradas = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CantidadDisponible", DbType = "Int")]
        public System.Nullable<int> CantidadDisponible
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FuncionAbonada", DbType = "Bit")]
        public System.Nullable<bool> FuncionAbonada
        {
            get
            {
                return this._FuncionAbonada;
            }
            set
            {
                if ((this._FuncionAbonada != value))
                {
                    this._FuncionAbonada = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AgrupacionCiudad", DbType = "Int")]
        public System.Nullable<int> AgrupacionCiudad
        {
            get
            {
                return this._AgrupacionCiudad;
            }
            set
            {
                if ((this._AgrupacionCiudad != value))
                {
                    this._AgrupacionCiudad = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MapaWebNew", DbType = "Int")]
        public System.Nullable<int> MapaWebNew
        {
            get
            {
                return this._MapaWebNew;
            }
            set
            {
                if ((this._MapaWebNew != value))
                {
                    this._MapaWebNew = value;
                }
            }
        }
    }
}
