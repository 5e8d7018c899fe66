/*
 * Maps dbo.Grupos_ReportesIntranet, a link table whose rows pair a GruposID with a
 * ReportesIntranetID. Neither column is generated by the database, so both must be set before an
 * insert. The change events let LINQ to SQL track edits.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Grupos_ReportesIntranet")]
	public class Grupos_ReportesIntranet : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _GruposID;
		
		private int _ReportesIntranetID;
		
		public Grupos_ReportesIntranet()
		{
		}
		
		/// <summary>
		/// GruposID and ReportesIntranetID are both marked IsPrimaryKey and form a composite key. A
		/// row is identified by both values together, so one group can link to many reports and one
		/// report to many groups, but each pair can appear only once.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GruposID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int GruposID
		{
			get
			{
				return this._GruposID;
			}
			set
			{
				if ((this._GruposID != value))
				{
					this.SendPropertyChanging();
					this._GruposID = value;
					this.SendPropertyChanged("GruposID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReportesIntranetID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ReportesIntranetID
		{
			get
			{
				return this._ReportesIntranetID;
			}
			set
			{
				if ((this._ReportesIntranetID != value))
				{
					this.SendPropertyChanging();
					this._ReportesIntranetID = value;
					this.SendPropertyChanged("ReportesIntranetID");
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
