#pragma warning disable 1591

namespace ZALLADOR.Model
{
	public class FuncionEventoconAgotadosPorRecintoParaCineResult
	{
		private System.Nullable<int> _funcionID;
		
		private System.Nullable<int> _mapawebid;
		
		private System.Nullable<int> _eventoid;
		
		private System.Nullable<System.DateTime> _fecha;
		
		private string _timezonenombre;
		
		private System.Nullable<int> _CantidadDisponible;
		
		private System.Nullable<int> _MapaWebNew;
		
		private string _censura;
		
		private System.Nullable<int> _duracion;
		
		private string _url;
		
		private string _descripcion;
		
		private string _nombre;
		
		private System.Nullable<System.DateTime> _teinicioventa;
		
		private System.Nullable<System.DateTime> _tefinventa;
		
		private System.Nullable<System.DateTime> _fnfechafinventacanales;
		
		private System.Nullable<System.DateTime> _disInicioFechaVenta;
		
		private System.Nullable<System.DateTime> _etFinFechaVenta;
		
		private System.Nullable<System.DateTime> _etInicioFechaVenta;

		public FuncionEventoconAgotadosPorRecintoParaCineResult()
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadDisponible", DbType="Int")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MapaWebNew", DbType="Int")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_censura", DbType="VarChar(50)")]
		public string censura
		{
			get
			{
				return this._censura;
			}
			set
			{
				if ((this._censura != value))
				{
					this._censura = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_duracion", DbType="Int")]
		public System.Nullable<int> duracion
		{
			get
			{
				return this._duracion;
			}
			set
			{
				if ((this._duracion != value))
				{
					this._duracion = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_url", DbType="VarChar(100)")]
		public string url
		{
			get
			{
				return this._url;
			}
			set
			{
				if ((this._url != value))
				{
					this._url = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcion", DbType="VarChar(MAX)")]
		public string descripcion
		{
			get
			{
				return this._descripcion;
			}
			set
			{
				if ((this._descripcion != value))
				{
					this._descripcion = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nombre", DbType="VarChar(MAX)")]
		public string nombre
		{
			get
			{
				return this._nombre;
			}
			set
			{
				if ((this._nombre != value))
				{
					this._nombre = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_teinicioventa", DbType="DateTime")]
		public System.Nullable<System.DateTime> teinicioventa
		{
			get
			{
				return this._teinicioventa;
			}
			set
			{
				if ((this._teinicioventa != value))
				{
					this._teinicioventa = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tefinventa", DbType="DateTime")]
		public System.Nullable<System.DateTime> tefinventa
		{
			get
			{
				return this._tefinventa;
			}
			set
			{
				if ((this._tefinventa != value))
				{
					this._tefinventa = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fnfechafinventacanales", DbType="DateTime")]
		public System.Nullable<System.DateTime> fnfechafinventacanales
		{
			get
			{
				return this._fnfechafinventacanales;
			}
			set
			{
				if ((this._fnfechafinventacanales != value))
				{
					this._fnfechafinventacanales = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_disInicioFechaVenta", DbType="DateTime")]
		public System.Nullable<System.DateTime> disInicioFechaVenta
		{
			get
			{
				return this._disInicioFechaVenta;
			}
			set
			{
				if ((this._disInicioFechaVenta != value))
				{
					this._disInicioFechaVenta = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_etFinFechaVenta", DbType="DateTime")]
		public System.Nullable<System.DateTime> etFinFechaVenta
		{
			get
			{
				return this._etFinFechaVenta;
			}
			set
			{
				if ((this._etFinFechaVenta != value))
				{
					this._etFinFechaVenta = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_etInicioFechaVenta", DbType="DateTime")]
		public System.Nullable<System.DateTime> etInicioFechaVenta
		{
			get
			{
				return this._etInicioFechaVenta;
			}
			set
			{
				if ((this._etInicioFechaVenta != value))
				{
					this._etInicioFechaVenta = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
