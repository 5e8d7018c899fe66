namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;
	
	public class etapasPorFuncionResult
	{
		
		private System.Nullable<int> _seccionid;
		
		private System.Nullable<int> _etapaid;
		
		private System.Nullable<int> _numeracion;
		
		private System.Nullable<int> _dispID;
		
		public etapasPorFuncionResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_seccionid", DbType="Int")]
		public System.Nullable<int> seccionid
		{
			get
			{
				return this._seccionid;
			}
			set
			{
				if ((this._seccionid != value))
				{
                    this._seccionid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_etapaid", DbType="Int")]
		public System.Nullable<int> etapaid
		{
			get
			{
				return this._etapaid;
			}
			set
			{
				if ((this._etapaid != value))
				{
					this._etapaid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numeracion", DbType="Int")]
		public System.Nullable<int> numeracion
		{
			get
			{
				return this._numeracion;
			}
			set
			{
				if ((this._numeracion != value))
				{
					this._numeracion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dispID", DbType="Int")]
		public System.Nullable<int> dispID
		{
			get
			{
				return this._dispID;
			}
			set
			{
				if ((this._dispID != value))
				{
					this._dispID = value;
				}
			}
		}
    }

    public class obtenerSeccionesSinEtapaResult
    {

        private int _id;

        public obtenerSeccionesSinEtapaResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_id", DbType = "Int NOT NULL")]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this._id = value;
                }
            }
        }
    }

    public class obtenerSeccionesSintipoentradaResult
    {

        private int _id;

        public obtenerSeccionesSintipoentradaResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_id", DbType = "Int NOT NULL")]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this._id = value;
                }
            }
        }
    }

    public class FuncionesActivasPaisByUsuarioIDResult
    {

        private System.Nullable<int> _ID;

        public FuncionesActivasPaisByUsuarioIDResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ID", DbType = "Int")]
        public System.Nullable<int> ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this._ID = value;
                }
            }
        }
    }

    public class ListaEventoPorPaisResult
    {

        private int _ID;

        public ListaEventoPorPaisResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ID", DbType = "Int NOT NULL")]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this._ID = value;
                }
            }
        }
    }

    public class ValidarUsuarioPaisResult
    {

        private int _ID;

        private string _Login;

        private System.Data.Linq.Binary _Password;

        private string _Cargo;

        private bool _VentaEntradaEspecial;

        private int _PersonaID;

        private System.Nullable<int> _EmpresaID;

        private System.Nullable<int> _ProductoraID;

        private int _StatusID;

        private bool _AdministradorReportesIntranet;

        private int _paisid;

        private string _paisnombre;

        private string _paisnombreespanol;

        private string _productora;

        private string _empresa;

        public ValidarUsuarioPaisResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ID", DbType = "Int NOT NULL")]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this._ID = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Login", DbType = "VarChar(45) NOT NULL", CanBeNull = false)]
        public string Login
        {
            get
            {
                return this._Login;
            }
            set
            {
                if ((this._Login != value))
                {
                    this._Login = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Password", DbType = "VarBinary(255) NOT NULL", CanBeNull = false, UpdateCheck = global::System.Data.Linq.Mapping.UpdateCheck.Never)]
        public System.Data.Linq.Binary Password
        {
            get
            {
                return this._Password;
            }
            set
            {
                if ((this._Password != value))
                {
                    this._Password = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cargo", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Cargo
        {
            get
            {
                return this._Cargo;
            }
            set
            {
                if ((this._Cargo != value))
                {
                    this._Cargo = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_VentaEntradaEspecial", DbType = "Bit NOT NULL")]
        public bool VentaEntradaEspecial
        {
            get
            {
                return this._VentaEntradaEspecial;
            }
            set
            {
                if ((this._VentaEntradaEspecial != value))
                {
                    this._VentaEntradaEspecial = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PersonaID", DbType = "Int NOT NULL")]
        public int PersonaID
        {
            get
            {
                return this._PersonaID;
            }
            set
            {
                if ((this._PersonaID != value))
                {
                    this._PersonaID = value;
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_StatusID", DbType = "Int NOT NULL")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AdministradorReportesIntranet", DbType = "Bit NOT NULL")]
        public bool AdministradorReportesIntranet
        {
            get
            {
                return this._AdministradorReportesIntranet;
            }
            set
            {
                if ((this._AdministradorReportesIntranet != value))
                {
                    this._AdministradorReportesIntranet = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_paisid", DbType = "Int NOT NULL")]
        public int paisid
        {
            get
            {
                return this._paisid;
            }
            set
            {
                if ((this._paisid != value))
                {
                    this._paisid = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_paisnombre", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string paisnombre
        {
            get
            {
                return this._paisnombre;
            }
            set
            {
                if ((this._paisnombre != value))
                {
                    this._paisnombre = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_paisnombreespanol", DbType = "VarChar(50)")]
        public string paisnombreespanol
        {
            get
            {
                return this._paisnombreespanol;
            }
            set
            {
                if ((this._paisnombreespanol != value))
                {
                    this._paisnombreespanol = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_productora", DbType = "VarChar(150)")]
        public string productora
        {
            get
            {
                return this._productora;
            }
            set
            {
                if ((this._productora != value))
                {
                    this._productora = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_empresa", DbType = "VarChar(150)")]
        public string empresa
        {
            get
            {
                return this._empresa;
            }
            set
            {
                if ((this._empresa != value))
                {
                    this._empresa = value;
                }
            }
        }
    }

    public class CanjeTaquillaWebEfectivoResult
    {

        private System.Nullable<int> _EmpresaID;

        private System.Nullable<int> _ProductoraID;

        private System.Nullable<int> _FuncionID;

        private System.Nullable<int> _EventoID;

        private System.Nullable<bool> _habilitarcanje;

        public CanjeTaquillaWebEfectivoResult()
        {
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FuncionID", DbType = "Int")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_habilitarcanje", DbType = "Bit")]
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

    public class CanjeTaquillaWebResult
    {

        private System.Nullable<int> _EmpresaID;

        private System.Nullable<int> _ProductoraID;

        private System.Nullable<int> _FuncionID;

        private System.Nullable<int> _EventoID;

        private System.Nullable<bool> _habilitarcanje;

        public CanjeTaquillaWebResult()
        {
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FuncionID", DbType = "Int")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_habilitarcanje", DbType = "Bit")]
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
}
