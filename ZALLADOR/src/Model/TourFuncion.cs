/*
 * Maps one row of dbo.TourFuncion for LINQ to SQL. A row is a pair of integer ids that together
 * form the primary key, and the class has no association properties. Setters skip equal values and
 * otherwise run the changing hook, PropertyChanging, the store, PropertyChanged and the changed
 * hook.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;

namespace ZALLADOR.Model
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TourFuncion")]
	public partial class TourFuncion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TourID;
		
		private int _FuncionID;

	#region Extensibility Method Definitions
	partial void OnCreated();
	partial void OnTourIDChanging(int value);
	partial void OnTourIDChanged();
	partial void OnFuncionIDChanging(int value);
	partial void OnFuncionIDChanged();
	#endregion

		/// <summary>
		/// The constructor calls the OnCreated partial hook. That call compiles to nothing unless
		/// another part of the class implements the hook.
		/// </summary>
		public TourFuncion()
		{
			OnCreated();
		}
		
		/// <summary>
		/// Part of a composite key with FuncionID. Neither id is generated by the database, so both
		/// come from the caller; if left unset, each is 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TourID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int TourID
		{
			get
			{
				return this._TourID;
			}
			set
			{
				if ((this._TourID != value))
				{
					this.OnTourIDChanging(value);
					this.SendPropertyChanging();
					this._TourID = value;
					this.SendPropertyChanged("TourID");
					this.OnTourIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int FuncionID
		{
			get
			{
				return this._FuncionID;
			}
			set
			{
				if ((this._FuncionID != value))
				{
					this.OnFuncionIDChanging(value);
					this.SendPropertyChanging();
					this._FuncionID = value;
					this.SendPropertyChanged("FuncionID");
					this.OnFuncionIDChanged();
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
