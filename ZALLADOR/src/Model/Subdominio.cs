/*
 * Maps a row of dbo.Subdominio for LINQ to SQL as a standalone entity with no association
 * properties. Each setter ignores assignments of the current value. Otherwise it raises
 * PropertyChanging before the write and PropertyChanged after, which is how a DataContext learns
 * what to include in an update.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Subdominio")]
	public class Subdominio : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private bool _Activo;
		
		/// <summary>
		/// Nullable int kept as a plain value; no navigation reference guards it, so it can be
		/// changed at any time.
		/// </summary>
		private System.Nullable<int> _CanalID;
		
		private int _ID;
		
		private string _Subdominio1;
		
		private string _URL;
		
		public Subdominio()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Activo", DbType="Bit NOT NULL")]
		public bool Activo
		{
			get
			{
				return this._Activo;
			}
			set
			{
				if ((this._Activo != value))
				{
					this.SendPropertyChanging();
					this._Activo = value;
					this.SendPropertyChanged("Activo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanalID", DbType="Int")]
		public System.Nullable<int> CanalID
		{
			get
			{
				return this._CanalID;
			}
			set
			{
				if ((this._CanalID != value))
				{
					this.SendPropertyChanging();
					this._CanalID = value;
					this.SendPropertyChanged("CanalID");
				}
			}
		}
		
		/// <summary>
		/// Identity column filled by the database and copied back after insert, so a new instance
		/// reads 0 until the insert is submitted.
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
		
		/// <summary>
		/// Named Subdominio1 because C# forbids a member with the same name as its enclosing type;
		/// the Name argument still maps it to the Subdominio column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Subdominio", Storage="_Subdominio1", DbType="VarChar(MAX)")]
		public string Subdominio1
		{
			get
			{
				return this._Subdominio1;
			}
			set
			{
				if ((this._Subdominio1 != value))
				{
					this.SendPropertyChanging();
					this._Subdominio1 = value;
					this.SendPropertyChanged("Subdominio1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_URL", DbType="VarChar(MAX)")]
		public string URL
		{
			get
			{
				return this._URL;
			}
			set
			{
				if ((this._URL != value))
				{
					this.SendPropertyChanging();
					this._URL = value;
					this.SendPropertyChanged("URL");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Sends the shared empty-name args, so listeners learn that a change is coming but not
		/// which property.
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
