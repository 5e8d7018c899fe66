/*
 * Maps rows of dbo.Campo to objects holding a name, a description, option text, a RegExp string
 * and an integer TipoCampoID, keyed by an ID the database generates. No relations are mapped:
 * TipoCampoID is a plain column with no object reference, so changing it never throws. Every
 * setter skips equal values. Otherwise it wraps the field write between PropertyChanging and
 * PropertyChanged, which is how a DataContext notices that the entity has changed.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Campo")]
	public class Campo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared argument for PropertyChanging, so no argument is allocated per change. Its empty
		/// name tells listeners nothing about which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Descripcion;
		
		private int _ID;
		
		private string _Nombre;
		
		private string _Opciones;
		
		private string _RegExp;
		
		private int _TipoCampoID;
		
		public Campo()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(MAX)")]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				// String != compares contents, so assigning an equal string taken from another
				// source raises no events.
				if ((this._Descripcion != value))
				{
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
		/// <summary>
		/// The database fills in this key on insert and AutoSync.OnInsert copies it back. A value
		/// set by hand on a new object is overwritten after the insert.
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(MAX)")]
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
					this.SendPropertyChanging();
					this._Nombre = value;
					this.SendPropertyChanged("Nombre");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Opciones", DbType="VarChar(MAX)")]
		public string Opciones
		{
			get
			{
				return this._Opciones;
			}
			set
			{
				if ((this._Opciones != value))
				{
					this.SendPropertyChanging();
					this._Opciones = value;
					this.SendPropertyChanged("Opciones");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegExp", DbType="VarChar(MAX)")]
		public string RegExp
		{
			get
			{
				return this._RegExp;
			}
			set
			{
				if ((this._RegExp != value))
				{
					this.SendPropertyChanging();
					this._RegExp = value;
					this.SendPropertyChanged("RegExp");
				}
			}
		}
		
		/// <summary>
		/// The column is Int NOT NULL and maps to int, so a new Campo that never sets TipoCampoID
		/// is saved with 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoCampoID", DbType="Int NOT NULL")]
		public int TipoCampoID
		{
			get
			{
				return this._TipoCampoID;
			}
			set
			{
				if ((this._TipoCampoID != value))
				{
					this.SendPropertyChanging();
					this._TipoCampoID = value;
					this.SendPropertyChanged("TipoCampoID");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Fires with the shared empty-name argument before any field changes. A DataContext
		/// listening to PropertyChanging uses this moment to keep the original values.
		/// </summary>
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
	}
}
