/*
 * Maps rows of the dbo.UsuarioReporteIntranet table, each row pairing one ReporteID with one
 * UsuarioID. Every real change to either key raises PropertyChanging before the write and
 * PropertyChanged after it, which lets a LINQ to SQL DataContext track edits. There are no
 * references to other entities, only the two integer columns.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UsuarioReporteIntranet")]
	public class UsuarioReporteIntranet : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every change notification of every instance, so it carries no hint of which
		/// property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ReporteID;
		
		private int _UsuarioID;
		
		public UsuarioReporteIntranet()
		{
		}
		
		/// <summary>
		/// ReporteID and UsuarioID together form the primary key, so the pair identifies the row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReporteID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ReporteID
		{
			get
			{
				return this._ReporteID;
			}
			set
			{
				if ((this._ReporteID != value))
				{
					this.SendPropertyChanging();
					this._ReporteID = value;
					this.SendPropertyChanged("ReporteID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
		
		/// <summary>
		/// Raised before the field is written, so a tracker can capture the old value first;
		/// nothing happens when nobody has subscribed.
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
