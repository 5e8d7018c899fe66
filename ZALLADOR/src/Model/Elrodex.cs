/*
 * Maps rows of dbo.Elrodex, a pair of event IDs that together form the primary key, with no entity
 * references. Neither column is generated by the database, so both must be set by the caller
 * before insert. Both setters raise the change events only when the value differs.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Elrodex")]
	public class Elrodex : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared empty-name argument reused by every PropertyChanging notice.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _EventoID;
		
		private int _EventoPrincipalID;
		
		public Elrodex()
		{
		}
		
		/// <summary>
		/// Half of a two-column key: a row is identified by the pair, so (5, 2) and (5, 3) are
		/// distinct rows.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int EventoID
		{
			get
			{
				return this._EventoID;
			}
			set
			{
				if ((this._EventoID != value))
				{
					this.SendPropertyChanging();
					this._EventoID = value;
					this.SendPropertyChanged("EventoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoPrincipalID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int EventoPrincipalID
		{
			get
			{
				return this._EventoPrincipalID;
			}
			set
			{
				if ((this._EventoPrincipalID != value))
				{
					this.SendPropertyChanging();
					this._EventoPrincipalID = value;
					this.SendPropertyChanged("EventoPrincipalID");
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
