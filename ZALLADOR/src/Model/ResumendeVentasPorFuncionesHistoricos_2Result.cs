/*
 * Holds one row returned by a LINQ to SQL stored-procedure call. Each public property carries a
 * ColumnAttribute whose Storage names its private field, so the mapper writes results straight
 * into the fields while application code reads through the getters. Every column is nullable here,
 * as Nullable<int>, Nullable<decimal> or string, so any value may be null when the result row
 * leaves it empty. The setters store a value only when it differs from the current one and raise
 * no change notification, so instances are plain data holders with no tracking.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class ResumendeVentasPorFuncionesHistoricos_2Result
	{
		
		/// <summary>
		/// Backs Comision; the column is Decimal(18,2), so values read from the database carry at
		/// most two decimal places, though the setter itself does no rounding.
		/// </summary>
		private System.Nullable<decimal> _Comision;
		
		private System.Nullable<int> _FacturaFuncionID;
		
		private System.Nullable<int> _ID;
		
		private System.Nullable<decimal> _Precio;
		
		private string _Seccion;
		
		private System.Nullable<int> _TipoEntradaID;
		
		private string _Zona;
		
		private System.Nullable<int> _Zonaid;
		
		private string _canal;
		
		private System.Nullable<int> _canalID;
		
		/// <summary>
		/// Backs the eccionid property; the mapping refers to it by this exact name through
		/// Storage, so renaming the field means updating that attribute too.
		/// </summary>
		private System.Nullable<int> _eccionid;
		
		private string _puesto;
		
		private string _tipoEntradaNombre;
		
		public ResumendeVentasPorFuncionesHistoricos_2Result()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comision", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Comision
		{
			get
			{
				return this._Comision;
			}
			set
			{
				// Nullable comparison is lifted: null != 5.00m is true and null != null is false,
				// so assigning null over null leaves the field untouched.
				if ((this._Comision != value))
				{
					this._Comision = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaFuncionID", DbType="Int")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Precio", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> Precio
		{
			get
			{
				return this._Precio;
			}
			set
			{
				if ((this._Precio != value))
				{
					this._Precio = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Seccion", DbType="VarChar(MAX)")]
		public string Seccion
		{
			get
			{
				return this._Seccion;
			}
			set
			{
				// String != compares by value, so assigning an equal but separate string instance
				// keeps the current reference.
				if ((this._Seccion != value))
				{
					this._Seccion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoEntradaID", DbType="Int")]
		public System.Nullable<int> TipoEntradaID
		{
			get
			{
				return this._TipoEntradaID;
			}
			set
			{
				if ((this._TipoEntradaID != value))
				{
					this._TipoEntradaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Zona", DbType="VarChar(MAX)")]
		public string Zona
		{
			get
			{
				return this._Zona;
			}
			set
			{
				if ((this._Zona != value))
				{
					this._Zona = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Zonaid", DbType="Int")]
		public System.Nullable<int> Zonaid
		{
			get
			{
				return this._Zonaid;
			}
			set
			{
				if ((this._Zonaid != value))
				{
					this._Zonaid = value;
				}
			}
		}
		
		/// <summary>
		/// canal is a text column while canalID holds a separate integer column; the two are mapped
		/// independently and nothing here keeps them in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canal", DbType="VarChar(MAX)")]
		public string canal
		{
			get
			{
				return this._canal;
			}
			set
			{
				if ((this._canal != value))
				{
					this._canal = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canalID", DbType="Int")]
		public System.Nullable<int> canalID
		{
			get
			{
				return this._canalID;
			}
			set
			{
				if ((this._canalID != value))
				{
					this._canalID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eccionid", DbType="Int")]
		public System.Nullable<int> eccionid
		{
			get
			{
				return this._eccionid;
			}
			set
			{
				if ((this._eccionid != value))
				{
					this._eccionid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_puesto", DbType="VarChar(MAX)")]
		public string puesto
		{
			get
			{
				return this._puesto;
			}
			set
			{
				if ((this._puesto != value))
				{
					this._puesto = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tipoEntradaNombre", DbType="VarChar(MAX)")]
		public string tipoEntradaNombre
		{
			get
			{
				return this._tipoEntradaNombre;
			}
			set
			{
				if ((this._tipoEntradaNombre != value))
				{
					this._tipoEntradaNombre = value;
				}
			}
		}
	}
}
