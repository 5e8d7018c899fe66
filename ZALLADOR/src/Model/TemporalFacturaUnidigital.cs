/*
 * LINQ to SQL entity for one row of the dbo.temporalfacturaunidigital table: an identity key, a
 * required success flag and three unbounded text columns. Each property setter compares the new
 * value with its backing field and, only when they differ, raises PropertyChanging, stores the
 * value and then raises PropertyChanged, so a DataContext tracking the object can record the row
 * as modified.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.temporalfacturaunidigital")]
	public class temporalfacturaunidigital : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// notification, so raising it allocates nothing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private bool _Exitoso;
		
		private string _Descripcion;
		
		private string _Respuesta;
		
		private string _Respuestados;
		
		public temporalfacturaunidigital() {
		}
		
		/// <summary>
		/// The database assigns this identity value, and AutoSync.OnInsert copies it back into the
		/// object after the insert is submitted.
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
				// Skipping equal values keeps an unchanged row from raising events and from being
				// marked modified.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Exitoso", DbType="Bit NOT NULL")]
		public bool Exitoso
		{
			get
			{
				return this._Exitoso;
			}
			set
			{
				if ((this._Exitoso != value))
				{
					this.SendPropertyChanging();
					this._Exitoso = value;
					this.SendPropertyChanged("Exitoso");
				}
			}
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
				if ((this._Descripcion != value))
				{
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Respuesta", DbType="VarChar(MAX)")]
		public string Respuesta
		{
			get
			{
				return this._Respuesta;
			}
			set
			{
				if ((this._Respuesta != value))
				{
					this.SendPropertyChanging();
					this._Respuesta = value;
					this.SendPropertyChanged("Respuesta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Respuestados", DbType="VarChar(MAX)")]
		public string Respuestados
		{
			get
			{
				return this._Respuestados;
			}
			set
			{
				if ((this._Respuestados != value))
				{
					this.SendPropertyChanging();
					this._Respuestados = value;
					this.SendPropertyChanged("Respuestados");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before the field changes so that a listener still sees the old value.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raised after the field is stored, passing the property name so that listeners can tell
		/// which column changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
