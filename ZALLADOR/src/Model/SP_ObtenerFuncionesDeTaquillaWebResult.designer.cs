namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	public class SP_ObtenerFuncionesDeTaquillaWebResult
	{
		
		private int _ID;
		
		private System.DateTime _Fecha;
		
		private int _Numero;
		
		private int _CantidadMaximaEntradas;
		
		private System.Nullable<int> _CantidadMaximaEntradasTaquilla;
		
		private int _DistribucionID;
		
		private System.Nullable<int> _MapaWebID;
		
		private int _EmpresaID;
		
		private bool _FuncionAbonada;
		
		private string _mensajeSuperiorEspanol;
		
		private string _mensajeInferiorEspanol;
		
		private string _mensajeSuperiorIngles;
		
		private string _mensajeInferiorIngles;
		
		private string _MensajeInterno;
		
		private string _NombreOpcionalRecinto;
		
		private int _PaisID;
		
		private string _Ciudad;
		
		private string _Nombre;
		
		private int _Agotado;
		
		private string _RecintoNombre;
		
		private System.Nullable<int> _MerchantID;
		
		private int _RecintoID;
		
		private System.Nullable<int> _MapaSVGID;
		
		private string _NombreOpcional;
		
		private string _Extra;
		
		private decimal _PorcentajeImpuestoMunicipal;
		
		private System.Nullable<int> _FuncionPadreId;
		
		private System.Nullable<bool> _AplicaIGTF;

		public SP_ObtenerFuncionesDeTaquillaWebResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		public System.DateTime Fecha
		{
			get
			{
				return this._Fecha;
			}
			set
			{
				if ((this._Fecha != value))
				{
					this._Fecha = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Numero", DbType="Int NOT NULL")]
		public int Numero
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaximaEntradas", DbType="Int NOT NULL")]
		public int CantidadMaximaEntradas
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaximaEntradasTaquilla", DbType="Int")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DistribucionID", DbType="Int NOT NULL")]
		public int DistribucionID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MapaWebID", DbType="Int")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmpresaID", DbType="Int NOT NULL")]
		public int EmpresaID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionAbonada", DbType="Bit NOT NULL")]
		public bool FuncionAbonada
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mensajeSuperiorEspanol", DbType="VarChar(15)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mensajeInferiorEspanol", DbType="VarChar(15)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mensajeSuperiorIngles", DbType="VarChar(15)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mensajeInferiorIngles", DbType="VarChar(15)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MensajeInterno", DbType="VarChar(5)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreOpcionalRecinto", DbType="VarChar(MAX)")]
		public string NombreOpcionalRecinto
		{
			get
			{
				return this._NombreOpcionalRecinto;
			}
			set
			{
				if ((this._NombreOpcionalRecinto != value))
				{
					this._NombreOpcionalRecinto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int NOT NULL")]
		public int PaisID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ciudad", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Ciudad
		{
			get
			{
				return this._Ciudad;
			}
			set
			{
				if ((this._Ciudad != value))
				{
					this._Ciudad = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(80) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Agotado", DbType="Int NOT NULL")]
		public int Agotado
		{
			get
			{
				return this._Agotado;
			}
			set
			{
				if ((this._Agotado != value))
				{
					this._Agotado = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecintoNombre", DbType="VarChar(80) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MerchantID", DbType="Int")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecintoID", DbType="Int NOT NULL")]
		public int RecintoID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MapaSVGID", DbType="Int")]
		public System.Nullable<int> MapaSVGID
		{
			get
			{
				return this._MapaSVGID;
			}
			set
			{
				if ((this._MapaSVGID != value))
				{
					this._MapaSVGID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreOpcional", DbType="VarChar(50)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Extra", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PorcentajeImpuestoMunicipal", DbType="Decimal(4,2) NOT NULL")]
		public decimal PorcentajeImpuestoMunicipal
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionPadreId", DbType="Int")]
		public System.Nullable<int> FuncionPadreId
		{
			get
			{
				return this._FuncionPadreId;
			}
			set
			{
				if ((this._FuncionPadreId != value))
				{
					this._FuncionPadreId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AplicaIGTF", DbType="Bit")]
		public System.Nullable<bool> AplicaIGTF
		{
			get
			{
				return this._AplicaIGTF;
			}
			set
			{
				if ((this._AplicaIGTF != value))
				{
					this._AplicaIGTF = value;
				}
			}
		}
	}
}
