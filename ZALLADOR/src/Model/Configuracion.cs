/*
 * Maps rows of dbo.Configuracion: an identity key, a date and an integer count, the last two NOT
 * NULL. Setters ignore unchanged values and otherwise raise PropertyChanging, write, then raise
 * PropertyChanged, so a listener can capture the original value before the first edit.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Configuracion")]
	public class Configuracion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		/// <summary>
		/// Holds default(DateTime) until set, which the SQL Server datetime type cannot store, so
		/// it needs a value before insert.
		/// </summary>
		private System.DateTime _Fecha;
		
		/// <summary>
		/// Starts at 0; no range check is made, so any int, negatives included, is accepted.
		/// </summary>
		private int _Peticiones;
		
		public Configuracion()
		{
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		public System.DateTime Fecha
		{
			get
			{
				return this._Fecha;
			}
			set
			{
				if ((this._Fecha != value))
				{
					// PropertyChanging must come before the write; a listener that snapshots the
					// object on this event would otherwise record the new value as the original.
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Peticiones", DbType="Int NOT NULL")]
		public int Peticiones
		{
			get
			{
				return this._Peticiones;
			}
			set
			{
				if ((this._Peticiones != value))
				{
					this.SendPropertyChanging();
					this._Peticiones = value;
					this.SendPropertyChanged("Peticiones");
				}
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
	}
}
