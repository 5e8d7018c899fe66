/*
 * Maps a row of dbo.Rol with a name, a description and two bit flags, SGBLight and Reportes. It
 * owns the UsuarioRol rows that point to it through RolID. Scalar setters do nothing when the
 * value is unchanged and otherwise raise PropertyChanging before the write and PropertyChanged
 * after, with partial hooks around both. Adding or removing a UsuarioRol in UsuarioRols runs
 * callbacks that point that row's Rol reference at this role or clear it.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Rol")]
	public partial class Rol : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One empty-name argument object is reused for every PropertyChanging event, so listeners
		/// know a change is coming but not to which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private string _Descripcion;
		
		private bool _SGBLight;
		
		private bool _Reportes;
		
		private EntitySet<UsuarioRol> _UsuarioRols;
		
		#region Constructors
		public Rol()
		{
			// The callbacks are wired before OnCreated, so any partial initialisation that adds
			// UsuarioRol rows already gets them linked to this role.
			this._UsuarioRols = new EntitySet<UsuarioRol>(new Action<UsuarioRol>(this.attach_UsuarioRols), new Action<UsuarioRol>(this.detach_UsuarioRols));
			OnCreated();
		}
		#endregion
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnNombreChanging(string value);
		partial void OnNombreChanged();
		partial void OnDescripcionChanging(string value);
		partial void OnDescripcionChanged();
		partial void OnSGBLightChanging(bool value);
		partial void OnSGBLightChanged();
		partial void OnReportesChanging(bool value);
		partial void OnReportesChanged();
		#endregion
		
		/// <summary>
		/// Identity key: the database assigns it on insert and it is read back here; unsaved roles
		/// hold 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The column is VarChar(50), and the setter does no length check against that limit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
					this.OnNombreChanging(value);
					this.SendPropertyChanging();
					this._Nombre = value;
					this.SendPropertyChanged("Nombre");
					this.OnNombreChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				if ((this._Descripcion != value))
				{
					this.OnDescripcionChanging(value);
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
					this.OnDescripcionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SGBLight", DbType="Bit NOT NULL")]
		public bool SGBLight
		{
			get
			{
				return this._SGBLight;
			}
			set
			{
				if ((this._SGBLight != value))
				{
					this.OnSGBLightChanging(value);
					this.SendPropertyChanging();
					this._SGBLight = value;
					this.SendPropertyChanged("SGBLight");
					this.OnSGBLightChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Reportes", DbType="Bit NOT NULL")]
		public bool Reportes
		{
			get
			{
				return this._Reportes;
			}
			set
			{
				if ((this._Reportes != value))
				{
					this.OnReportesChanging(value);
					this.SendPropertyChanging();
					this._Reportes = value;
					this.SendPropertyChanged("Reportes");
					this.OnReportesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Rol_UsuarioRol", Storage="_UsuarioRols", ThisKey="ID", OtherKey="RolID")]
		public EntitySet<UsuarioRol> UsuarioRols
		{
			get
			{
				return this._UsuarioRols;
			}
			set
			{
				// Assign replaces the set's contents with the given items instead of swapping the
				// field, so the attach and detach callbacks run for each row added or removed.
				this._UsuarioRols.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a UsuarioRol is added to UsuarioRols. PropertyChanging on this role is raised
		/// first, then the row's Rol reference is pointed here.
		/// </summary>
		private void attach_UsuarioRols(UsuarioRol entity)
		{
			this.SendPropertyChanging();
			entity.Rol = this;
		}
		
		/// <summary>
		/// Runs when a UsuarioRol is removed from UsuarioRols. After notifying listeners, setting
		/// its Rol to null detaches the row from this role.
		/// </summary>
		private void detach_UsuarioRols(UsuarioRol entity)
		{
			this.SendPropertyChanging();
			entity.Rol = null;
		}
	}
}
#pragma warning restore 1591
