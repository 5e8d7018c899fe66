/*
 * Maps one row of dbo.MontoPaisDashboard for LINQ to SQL. A row holds an amount, item and ticket
 * counts, a country code and a date, and is keyed by an ID that also links it one-to-one to a
 * TourDashboard. Every column setter follows the same order: skip if the value is unchanged, call
 * the partial OnXChanging hook, raise PropertyChanging, store, raise PropertyChanged with the
 * property name, then call OnXChanged. The TourDashboard setter and the MontoPaisDashboard setter
 * on TourDashboard call each other, so both ends of the link point at each other and the ID stays
 * in step.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;

namespace ZALLADOR.Model
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MontoPaisDashboard")]
	public partial class MontoPaisDashboard : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name. PropertyChanging therefore never says
		/// which property is about to change, and no allocation happens per write.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _TourID;
		
		private decimal _Monto;
		
		private int _CantidadItems;
		
		private int _CantidadTickets;
		
		private string _PaisISO;
		
		private System.DateTime _Fecha;
		
		/// <summary>
		/// Holds the one-to-one link to TourDashboard. The default value starts with nothing loaded
		/// or assigned, and both the ID setter and the TourDashboard setter test for that.
		/// </summary>
		private EntityRef<TourDashboard> _TourDashboard;

	#region Extensibility Method Definitions
	partial void OnIDChanging(int value);
	partial void OnIDChanged();
	partial void OnTourIDChanging(int value);
	partial void OnTourIDChanged();
	partial void OnMontoChanging(decimal value);
	partial void OnMontoChanged();
	partial void OnCantidadItemsChanging(int value);
	partial void OnCantidadItemsChanged();
	partial void OnCantidadTicketsChanging(int value);
	partial void OnCantidadTicketsChanged();
	partial void OnPaisISOChanging(string value);
	partial void OnPaisISOChanged();
	partial void OnFechaChanging(System.DateTime value);
	partial void OnFechaChanged();
	#endregion

		public MontoPaisDashboard()
		{
			this._TourDashboard = default(EntityRef<TourDashboard>);
		}
		
		/// <summary>
		/// Primary key generated by the database. AutoSync.OnInsert copies the generated value back
		/// into _ID after the row is inserted.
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
					// Once a TourDashboard is loaded or assigned, _ID mirrors that tour's ID. A
					// direct change would leave the two out of step, so the exception forbids it.
					if (this._TourDashboard.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		/// <summary>
		/// A plain column that is not the key of the TourDashboard association, which joins on ID
		/// instead. Setting it does not move the link.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TourID", DbType="Int NOT NULL")]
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
		
		/// <summary>
		/// A Money column held in a decimal. Because of the != test, assigning an equal amount
		/// raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Money NOT NULL")]
		public decimal Monto
		{
			get
			{
				return this._Monto;
			}
			set
			{
				if ((this._Monto != value))
				{
					this.OnMontoChanging(value);
					this.SendPropertyChanging();
					this._Monto = value;
					this.SendPropertyChanged("Monto");
					this.OnMontoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadItems", DbType="Int NOT NULL")]
		public int CantidadItems
		{
			get
			{
				return this._CantidadItems;
			}
			set
			{
				if ((this._CantidadItems != value))
				{
					this.OnCantidadItemsChanging(value);
					this.SendPropertyChanging();
					this._CantidadItems = value;
					this.SendPropertyChanged("CantidadItems");
					this.OnCantidadItemsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadTickets", DbType="Int NOT NULL")]
		public int CantidadTickets
		{
			get
			{
				return this._CantidadTickets;
			}
			set
			{
				if ((this._CantidadTickets != value))
				{
					this.OnCantidadTicketsChanging(value);
					this.SendPropertyChanging();
					this._CantidadTickets = value;
					this.SendPropertyChanged("CantidadTickets");
					this.OnCantidadTicketsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisISO", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string PaisISO
		{
			get
			{
				return this._PaisISO;
			}
			set
			{
				if ((this._PaisISO != value))
				{
					this.OnPaisISOChanging(value);
					this.SendPropertyChanging();
					this._PaisISO = value;
					this.SendPropertyChanged("PaisISO");
					this.OnPaisISOChanged();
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
					this.OnFechaChanging(value);
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
					this.OnFechaChanged();
				}
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey are both ID and IsForeignKey is true, so this row's own primary key
		/// is the foreign key to TourDashboard.ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TourDashboard_MontoPaisDashboard", Storage="_TourDashboard", ThisKey="ID", OtherKey="ID", IsForeignKey=true)]
		public TourDashboard TourDashboard
		{
			get
			{
				return this._TourDashboard.Entity;
			}
			set
			{
				TourDashboard previousValue = this._TourDashboard.Entity;
				// The HasLoadedOrAssignedValue test lets the first assignment through even when it
				// equals the current entity, so the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._TourDashboard.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// This side is cleared before the old tour is told to drop its
						// back-reference. When that tour's setter calls back here with null,
						// previousValue is already null, so the call back does nothing instead of
						// looping.
						this._TourDashboard.Entity = null;
						previousValue.MontoPaisDashboard = null;
					}
					this._TourDashboard.Entity = value;
					if ((value != null))
					{
						value.MontoPaisDashboard = this;
						// _ID is written directly rather than through ID, which would throw now
						// that the reference is assigned and would raise its own events. For a
						// tour with ID 7, this row's ID becomes 7.
						this._ID = value.ID;
					}
					else
					{
						// Detaching from every tour resets the key to 0.
						this._ID = default(int);
					}
					this.SendPropertyChanged("TourDashboard");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before every stored change, including association edits, so listeners can copy
		/// the old state before it is overwritten.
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
