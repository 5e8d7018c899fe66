/*
 * Maps one row of the dbo.DetalleRegistroReimpresionReenvio table for LINQ to SQL. The row holds
 * two integer columns, and together they form the primary key. A setter acts only when the new
 * value differs. It raises PropertyChanging before writing its field and PropertyChanged after, so
 * a change tracker listening to these events sees the old value first.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DetalleRegistroReimpresionReenvio")]
	public class DetalleRegistroReimpresionReenvio : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every changing notification, so
		/// listeners learn that something will change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _RegistroReimpresionReenvioID;
		
		private int _TicketID;
		
		public DetalleRegistroReimpresionReenvio()
		{
		}
		
		/// <summary>
		/// Both this column and TicketID carry IsPrimaryKey, so a row is identified only by the
		/// pair, and repeats of either value alone are allowed.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegistroReimpresionReenvioID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int RegistroReimpresionReenvioID
		{
			get
			{
				return this._RegistroReimpresionReenvioID;
			}
			set
			{
				if ((this._RegistroReimpresionReenvioID != value))
				{
					this.SendPropertyChanging();
					this._RegistroReimpresionReenvioID = value;
					this.SendPropertyChanged("RegistroReimpresionReenvioID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int TicketID
		{
			get
			{
				return this._TicketID;
			}
			set
			{
				if ((this._TicketID != value))
				{
					this.SendPropertyChanging();
					this._TicketID = value;
					this.SendPropertyChanged("TicketID");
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
