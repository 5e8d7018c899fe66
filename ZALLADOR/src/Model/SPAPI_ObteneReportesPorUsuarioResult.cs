/*
 * Holds one row returned by a LINQ to SQL procedure call that pairs report columns with group
 * columns. Only grupo_ID and reporte_ID are non-nullable integers; every other column is a
 * VarChar(MAX) string, including reporte_FechaFin, reporte_Fechainicio, reporte_top and
 * reporte_EventosActivos, so any conversion is left to the code that reads the row. Properties map
 * to private fields through Storage, and setters store new values only when they differ, with no
 * change notification.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class SPAPI_ObteneReportesPorUsuarioResult
	{
		
		/// <summary>
		/// Mapped as Int NOT NULL to a plain int, so the row shape expects the procedure to always
		/// supply a value; before materialization it reads 0.
		/// </summary>
		private int _grupo_ID;
		
		private string _grupo_Nombre;
		
		private string _reporte_Categoria;
		
		private string _reporte_Empresa;
		
		private string _reporte_Evento;
		
		private string _reporte_EventosActivos;
		
		/// <summary>
		/// Kept as text rather than DateTime, so comparing or sorting these values goes by string
		/// order unless the caller parses them first; for example the string 10 sorts before 9.
		/// </summary>
		private string _reporte_FechaFin;
		
		private string _reporte_Fechainicio;
		
		private string _reporte_Funcion;
		
		/// <summary>
		/// Storage in the mapping below refers to this field by its exact name, so the two must
		/// change together.
		/// </summary>
		private string _reporte_FuncionActicvos;
		
		private string _reporte_Idioma;
		
		private string _reporte_Nombre;
		
		private string _reporte_Pais;
		
		private string _reporte_Usuario;
		
		/// <summary>
		/// reporte_top is also a string column, so any numeric use of it needs parsing by the
		/// caller.
		/// </summary>
		private string _reporte_top;
		
		/// <summary>
		/// Declared last, but together with grupo_ID it is the only value that can never be null.
		/// </summary>
		private int _reporte_ID;
		
		public SPAPI_ObteneReportesPorUsuarioResult()
		{
		}
		
		/// <summary>
		/// With no nullable wrapper, a missing value cannot be told apart from 0 once the field is
		/// set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_grupo_ID", DbType="Int NOT NULL")]
		public int grupo_ID
		{
			get
			{
				return this._grupo_ID;
			}
			set
			{
				if ((this._grupo_ID != value))
				{
					this._grupo_ID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_grupo_Nombre", DbType="VarChar(MAX)")]
		public string grupo_Nombre
		{
			get
			{
				return this._grupo_Nombre;
			}
			set
			{
				if ((this._grupo_Nombre != value))
				{
					this._grupo_Nombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_Categoria", DbType="VarChar(MAX)")]
		public string reporte_Categoria
		{
			get
			{
				return this._reporte_Categoria;
			}
			set
			{
				// Strings compare by value here, so the field changes only when the text differs,
				// and assigning null over a non-null value does store the null.
				if ((this._reporte_Categoria != value))
				{
					this._reporte_Categoria = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_Empresa", DbType="VarChar(MAX)")]
		public string reporte_Empresa
		{
			get
			{
				return this._reporte_Empresa;
			}
			set
			{
				if ((this._reporte_Empresa != value))
				{
					this._reporte_Empresa = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_Evento", DbType="VarChar(MAX)")]
		public string reporte_Evento
		{
			get
			{
				return this._reporte_Evento;
			}
			set
			{
				if ((this._reporte_Evento != value))
				{
					this._reporte_Evento = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_EventosActivos", DbType="VarChar(MAX)")]
		public string reporte_EventosActivos
		{
			get
			{
				return this._reporte_EventosActivos;
			}
			set
			{
				if ((this._reporte_EventosActivos != value))
				{
					this._reporte_EventosActivos = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_FechaFin", DbType="VarChar(MAX)")]
		public string reporte_FechaFin
		{
			get
			{
				return this._reporte_FechaFin;
			}
			set
			{
				if ((this._reporte_FechaFin != value))
				{
					this._reporte_FechaFin = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_Fechainicio", DbType="VarChar(MAX)")]
		public string reporte_Fechainicio
		{
			get
			{
				return this._reporte_Fechainicio;
			}
			set
			{
				if ((this._reporte_Fechainicio != value))
				{
					this._reporte_Fechainicio = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_Funcion", DbType="VarChar(MAX)")]
		public string reporte_Funcion
		{
			get
			{
				return this._reporte_Funcion;
			}
			set
			{
				if ((this._reporte_Funcion != value))
				{
					this._reporte_Funcion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_FuncionActicvos", DbType="VarChar(MAX)")]
		public string reporte_FuncionActicvos
		{
			get
			{
				return this._reporte_FuncionActicvos;
			}
			set
			{
				if ((this._reporte_FuncionActicvos != value))
				{
					this._reporte_FuncionActicvos = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_Idioma", DbType="VarChar(MAX)")]
		public string reporte_Idioma
		{
			get
			{
				return this._reporte_Idioma;
			}
			set
			{
				if ((this._reporte_Idioma != value))
				{
					this._reporte_Idioma = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_Nombre", DbType="VarChar(MAX)")]
		public string reporte_Nombre
		{
			get
			{
				return this._reporte_Nombre;
			}
			set
			{
				if ((this._reporte_Nombre != value))
				{
					this._reporte_Nombre = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_Pais", DbType="VarChar(MAX)")]
		public string reporte_Pais
		{
			get
			{
				return this._reporte_Pais;
			}
			set
			{
				if ((this._reporte_Pais != value))
				{
					this._reporte_Pais = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_Usuario", DbType="VarChar(MAX)")]
		public string reporte_Usuario
		{
			get
			{
				return this._reporte_Usuario;
			}
			set
			{
				if ((this._reporte_Usuario != value))
				{
					this._reporte_Usuario = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_top", DbType="VarChar(MAX)")]
		public string reporte_top
		{
			get
			{
				return this._reporte_top;
			}
			set
			{
				if ((this._reporte_top != value))
				{
					this._reporte_top = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reporte_ID", DbType="Int NOT NULL")]
		public int reporte_ID
		{
			get
			{
				return this._reporte_ID;
			}
			set
			{
				if ((this._reporte_ID != value))
				{
					this._reporte_ID = value;
				}
			}
		}
	}
}
