#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;


	/// <summary>
	/// No column is marked IsPrimaryKey, so a DataContext can query these rows but cannot insert,
	/// update or delete them through this class.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EventoCiudad")]
	public class EventoCiudad
	{
		
		private int _EventoID;
		
		private string _CiudadNombre;
		
		private string _PaisNombre;

		private int _CiudadRecintoID;

		private int _PaisID;

		private int _RecintoID;

		public EventoCiudad()
		{
		}

		/// <summary>
		/// LINQ to SQL writes the Storage field directly when loading rows and skips the setter, so
		/// renaming a field means editing this string too.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoID", DbType="Int NOT NULL")]
		public int EventoID
		{
			get
			{
				return this._EventoID;
			}
			set
			{
				// Assigns only when the value differs and raises no change notification.
				if ((this._EventoID != value))
				{
					this._EventoID = value;
				}
			}
		}

		/// <summary>
		/// A CiudadNombre value must be non-null to match the VarChar NOT NULL column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CiudadNombre", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string CiudadNombre
		{
			get
			{
				return this._CiudadNombre;
			}
			set
			{
				if ((this._CiudadNombre != value))
				{
					this._CiudadNombre = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisNombre", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string PaisNombre
		{
			get
			{
				return this._PaisNombre;
			}
			set
			{
				if ((this._PaisNombre != value))
				{
					this._PaisNombre = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CiudadRecintoID", DbType="Int NOT NULL")]
		public int CiudadRecintoID
		{
			get
			{
				return this._CiudadRecintoID;
			}
			set
			{
				if ((this._CiudadRecintoID != value))
				{
					this._CiudadRecintoID = value;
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

		/// <summary>
		/// This is an int value type, so a freshly constructed instance holds 0 here until it is
		/// set.
		/// </summary>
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
	}
}
#pragma warning restore 1591
