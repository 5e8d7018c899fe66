#pragma warning disable 1591

namespace ZALLADOR.Model
{
	public partial class FuncionPorEventoConAgotadosSkinResult
	{
		
		/// <summary>
		/// These backing fields are what the Storage strings in the ColumnAttributes point to. A
		/// Storage string must match its field name exactly, including case, so renaming a field
		/// means editing its attribute too. Nullable value types let a database NULL come through
		/// as null instead of failing materialization.
		/// </summary>
		private System.Nullable<int> _funcionID;
		
		private System.Nullable<int> _mapawebid;
		
		private System.Nullable<int> _eventoid;
		
		private string _extra;
		
		private System.Nullable<System.DateTime> _fecha;
		
		/// <summary>
		/// The odd spelling cidudadNombre is part of the mapping. The property takes the same name,
		/// and LINQ to SQL uses that name as the column name, so it must keep matching the result
		/// set.
		/// </summary>
		private string _cidudadNombre;
		
		private string _recintoNombre;
		
		private string _timezonenombre;
		
		private System.Nullable<bool> _Gratuito;
		
		private System.Nullable<bool> _ReservacionGratuito;
		
		private string _iso;
		
		private System.Nullable<bool> _mostrardecimal;
		
		private string _calle1;
		
		private string _calle2;
		
		private string _zipcode;
		
		private string _googleMaps;
		
		/// <summary>
		/// CantidadMaximaEntradas and CantidadDisponible are stored independently. Nothing here
		/// checks that one is not greater than the other.
		/// </summary>
		private System.Nullable<int> _CantidadMaximaEntradas;
		
		private System.Nullable<int> _CantidadDisponible;
		
		private string _DescripcionAbonadoEspanol;
		
		private string _DescripcionAbonadoIngles;
		
		private System.Nullable<bool> _FuncionAbonada;
		
		private System.Nullable<int> _MapaWebNew;
		
		private string _eventoNombre;
		
		private System.Nullable<int> _mapasvgid;
		
		private System.Nullable<int> _recintoid;
		
		private string _paisNombre;
		
		/// <summary>
		/// Money columns arrive as decimal, which holds the SQL money range and its four decimal
		/// places without binary rounding.
		/// </summary>
		private System.Nullable<decimal> _precio;
		
		private string _descripcionCorta;
		
		private string _SalaNombre;
		
		/// <summary>
		/// LINQ to SQL needs a public parameterless constructor to create an instance for each row
		/// before it fills the fields.
		/// </summary>
		public FuncionPorEventoConAgotadosSkinResult()
		{
		}
		
		/// <summary>
		/// No Name is given, so the column name defaults to the property name, funcionID. Because
		/// the DbType is Int, a SQL NULL becomes a null Nullable&lt;int&gt;.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_funcionID", DbType="Int")]
		public System.Nullable<int> funcionID
		{
			get
			{
				return this._funcionID;
			}
			set
			{
				// This lifted comparison treats two nulls as equal and null versus a value as
				// different. For example, null to 5 assigns, while 5 to 5 skips the assignment.
				// The field ends up equal to value in every case.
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
		
		/// <summary>
		/// VarChar(MAX) puts no length limit on the column, and the setter does no length check of
		/// its own.
		/// </summary>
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
		
		/// <summary>
		/// Gratuito has three states: true, false and null. Callers need a test such as Gratuito ==
		/// true, or GetValueOrDefault(), because reading .Value on a null instance throws
		/// InvalidOperationException.
		/// </summary>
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
		
		/// <summary>
		/// googleMaps is kept as plain text. No member here parses it or checks its format.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaximaEntradas", DbType="Int")]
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
		
		/// <summary>
		/// The VarChar(100) in DbType is not enforced by this class. A longer string assigned in
		/// code stays in the object unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionAbonadoEspanol", DbType="VarChar(100)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionAbonadoIngles", DbType="VarChar(100)")]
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
		/// FuncionAbonada and the two DescripcionAbonado strings are separate columns. Nothing here
		/// requires a description to be present when the flag is true.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionAbonada", DbType="Bit")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventoNombre", DbType="VarChar(MAX)")]
		public string eventoNombre
		{
			get
			{
				return this._eventoNombre;
			}
			set
			{
				if ((this._eventoNombre != value))
				{
					this._eventoNombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mapasvgid", DbType="Int")]
		public System.Nullable<int> mapasvgid
		{
			get
			{
				return this._mapasvgid;
			}
			set
			{
				if ((this._mapasvgid != value))
				{
					this._mapasvgid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recintoid", DbType="Int")]
		public System.Nullable<int> recintoid
		{
			get
			{
				return this._recintoid;
			}
			set
			{
				if ((this._recintoid != value))
				{
					this._recintoid = value;
				}
			}
		}
		
		/// <summary>
		/// paisNombre is declared as VarChar(50), narrower than the VarChar(MAX) used for
		/// cidudadNombre and recintoNombre.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paisNombre", DbType="VarChar(50)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_precio", DbType="Money")]
		public System.Nullable<decimal> precio
		{
			get
			{
				return this._precio;
			}
			set
			{
				if ((this._precio != value))
				{
					this._precio = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcionCorta", DbType="VarChar(200)")]
		public string descripcionCorta
		{
			get
			{
				return this._descripcionCorta;
			}
			set
			{
				if ((this._descripcionCorta != value))
				{
					this._descripcionCorta = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SalaNombre", DbType="VarChar(100)")]
		public string SalaNombre
		{
			get
			{
				return this._SalaNombre;
			}
			set
			{
				// For strings, != compares contents, not references. Assigning an equal string
				// held in a different object keeps the existing reference.
				if ((this._SalaNombre != value))
				{
					this._SalaNombre = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
