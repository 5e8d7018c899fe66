/*
 * Holds one row of a LINQ to SQL query result. Each property reads the column of the same name,
 * because no ColumnAttribute gives another Name. Every column is nullable, so the integers, the
 * date and the paypal bit are Nullable types, and any string may be null. Setters only store a
 * differing value and raise no events. The class has no table mapping or notification interfaces,
 * so LINQ to SQL fills it but does not track edits to it.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class FuncionPorEventoConAgotadosSkinV2Result
	{
		
		/// <summary>
		/// Null when the row has no value for this column, so check HasValue before reading Value.
		/// </summary>
		private System.Nullable<int> _CantidadDisponible;
		
		private string _SalaNombre;
		
		/// <summary>
		/// calle1 and calle2 are separate varchar columns, and each may be null on its own.
		/// </summary>
		private string _calle1;
		
		private string _calle2;
		
		private string _cidudadNombre;
		
		private string _descripcionCorta;
		
		private string _eventoNombre;
		
		private System.Nullable<int> _eventoid;
		
		private string _extra;
		
		private System.Nullable<System.DateTime> _fecha;
		
		private System.Nullable<int> _funcionID;
		
		private string _googleMaps;
		
		private string _iso;
		
		private System.Nullable<int> _mapasvgid;
		
		private System.Nullable<int> _mapawebid;
		
		private string _paisNombre;
		
		private System.Nullable<bool> _paypal;
		
		private string _recintoNombre;
		
		private System.Nullable<int> _recintoid;
		
		private string _timezonenombre;
		
		private string _zipcode;
		
		/// <summary>
		/// The public parameterless constructor lets LINQ to SQL create one instance per row before
		/// storing each column.
		/// </summary>
		public FuncionPorEventoConAgotadosSkinV2Result()
		{
		}
		
		/// <summary>
		/// Because the Storage field is named, LINQ to SQL writes _CantidadDisponible directly when
		/// reading a row, so this setter runs only when code assigns the property.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadDisponible", DbType="Int")]
		public System.Nullable<int> CantidadDisponible
		{
			get
			{
				return this._CantidadDisponible;
			}
			set
			{
				// The != on Nullable<int> treats two nulls as equal and a null against a number as
				// different. For example, going from null to 5 stores 5, while null to null does
				// nothing.
				if ((this._CantidadDisponible != value))
				{
					this._CantidadDisponible = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SalaNombre", DbType="VarChar(MAX)")]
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
		
		/// <summary>
		/// The property keeps the spelling cidudadNombre, which must match the result column name
		/// for the value to be read.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcionCorta", DbType="VarChar(MAX)")]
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
		
		/// <summary>
		/// Stored as an SQL DateTime. The row carries timezonenombre as a separate string, and
		/// nothing here adjusts this value by it.
		/// </summary>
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
		
		/// <summary>
		/// mapasvgid and mapawebid are independent nullable ids, so a row may carry either, both or
		/// neither.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paisNombre", DbType="VarChar(MAX)")]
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
		
		/// <summary>
		/// A bit column read as bool?, which gives three states: true, false, or null when the row
		/// has no value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paypal", DbType="Bit")]
		public System.Nullable<bool> paypal
		{
			get
			{
				return this._paypal;
			}
			set
			{
				if ((this._paypal != value))
				{
					this._paypal = value;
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
		
		/// <summary>
		/// A plain nullable int that this class does not link to any entity.
		/// </summary>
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
		/// Held as VarChar(MAX) text, so leading zeros in a zipcode are kept.
		/// </summary>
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
	}
}
