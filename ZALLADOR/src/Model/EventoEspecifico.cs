namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EventoEspecificos")]
	public class EventoEspecifico : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _EventoPadreID;
		
		public EventoEspecifico()
		{
		}
		
		/// <summary>
		/// The database assigns this identity value; after insert AutoSync.OnInsert copies it into
		/// _ID, so an unsaved object reports 0.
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
		/// Nothing here checks that the value names an existing row; that rests with the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoPadreID", DbType="Int NOT NULL")]
		public int EventoPadreID
		{
			get
			{
				return this._EventoPadreID;
			}
			set
			{
				if ((this._EventoPadreID != value))
				{
					this.SendPropertyChanging();
					this._EventoPadreID = value;
					this.SendPropertyChanged("EventoPadreID");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// The shared args carry an empty name, so listeners learn only that something on
				// this object is changing.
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
