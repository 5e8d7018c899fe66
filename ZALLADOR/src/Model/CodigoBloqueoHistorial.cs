/*
 * Maps rows of dbo.CodigoBloqueoHistorial, each holding an identity key, a date and three integer
 * identifiers, all NOT NULL. None of the identifiers has a navigation reference, so here they are
 * plain numbers: setting one loads nothing and checks nothing beyond whether the value changed. A
 * setter that sees a new value raises PropertyChanging with the shared empty args, writes the
 * field, then raises PropertyChanged with the property name, so a listener can record the old
 * state before it is overwritten.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CodigoBloqueoHistorial")]
	public class CodigoBloqueoHistorial : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by all instances; the same empty-named args are reused for every PropertyChanging
		/// event.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _CodigoBloqueoID;
		
		/// <summary>
		/// Holds default(DateTime) until set, which is earlier than the SQL Server datetime type
		/// can store, so Fecha needs a real value before the row is inserted.
		/// </summary>
		private System.DateTime _Fecha;
		
		private int _StatusID;
		
		private int _UsuarioID;
		
		public CodigoBloqueoHistorial()
		{
		}
		
		/// <summary>
		/// Identity column: the database assigns the value on insert and AutoSync copies it back;
		/// until then it reads 0.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodigoBloqueoID", DbType="Int NOT NULL")]
		public int CodigoBloqueoID
		{
			get
			{
				return this._CodigoBloqueoID;
			}
			set
			{
				// Equal values fall through, so reassigning the same number raises no events and
				// marks nothing as changed.
				if ((this._CodigoBloqueoID != value))
				{
					this.SendPropertyChanging();
					this._CodigoBloqueoID = value;
					this.SendPropertyChanged("CodigoBloqueoID");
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
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int NOT NULL")]
		public int StatusID
		{
			get
			{
				return this._StatusID;
			}
			set
			{
				if ((this._StatusID != value))
				{
					this.SendPropertyChanging();
					this._StatusID = value;
					this.SendPropertyChanged("StatusID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int NOT NULL")]
		public int UsuarioID
		{
			get
			{
				return this._UsuarioID;
			}
			set
			{
				if ((this._UsuarioID != value))
				{
					this.SendPropertyChanging();
					this._UsuarioID = value;
					this.SendPropertyChanged("UsuarioID");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// The null test skips raising the event when no handler is subscribed.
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
