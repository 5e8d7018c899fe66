/*
 * Maps rows of dbo.Condado to objects with an identity key and two nullable text columns, a zip
 * code and a county name. There are no associations, so each setter only compares, raises
 * PropertyChanging, writes, and raises PropertyChanged with the property's own name.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Condado")]
	public class Condado : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Zipcode;
		
		/// <summary>
		/// Backs Condado1, which maps to the column named Condado; C# does not allow a member to
		/// share its enclosing class's name.
		/// </summary>
		private string _Condado1;
		
		public Condado()
		{
		}
		
		/// <summary>
		/// Identity column: assigned by the database on insert and copied back by AutoSync; 0
		/// before that.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Zipcode", DbType="VarChar(MAX)")]
		public string Zipcode
		{
			get
			{
				return this._Zipcode;
			}
			set
			{
				// String != compares contents, so assigning an equal string raises nothing; null
				// and empty string count as different values, and the column accepts either.
				if ((this._Zipcode != value))
				{
					this.SendPropertyChanging();
					this._Zipcode = value;
					this.SendPropertyChanged("Zipcode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Condado", Storage="_Condado1", DbType="VarChar(MAX)")]
		public string Condado1
		{
			get
			{
				return this._Condado1;
			}
			set
			{
				if ((this._Condado1 != value))
				{
					this.SendPropertyChanging();
					this._Condado1 = value;
					// The event carries the property name Condado1, not the column name Condado.
					this.SendPropertyChanged("Condado1");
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
