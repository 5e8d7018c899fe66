/*
 * Maps dbo.Cierre rows, each recording a Fecha, a ticket count and a total amount against one
 * Apertura and one Status, plus a UsuarioID. AperturaID and StatusID each pair with an EntityRef,
 * and their setters throw once that object is loaded or assigned. The Apertura and Status setters
 * copy the object's ID into the key and move this Cierre between the Cierres collections on both
 * sides. UsuarioID has no mapped reference, so it can always be changed.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Cierre")]
	public class Cierre : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _AperturaID;
		
		private int _StatusID;
		
		private int _UsuarioID;
		
		private int _ID;
		
		private int _CantidadTickets;
		
		private System.DateTime _Fecha;
		
		private decimal _MontoTotal;
		
		private EntityRef<Apertura> _Apertura;
		
		private EntityRef<Status> _Status;
		
		public Cierre()
		{
			// Both references start empty, which leaves AperturaID and StatusID writable until an
			// object is loaded or assigned.
			this._Apertura = default(EntityRef<Apertura>);
			this._Status = default(EntityRef<Status>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AperturaID", DbType="Int NOT NULL")]
		public int AperturaID
		{
			get
			{
				return this._AperturaID;
			}
			set
			{
				if ((this._AperturaID != value))
				{
					// An Apertura that is already attached owns the key. Writing a different
					// AperturaID would contradict it, so the setter throws.
					if (this._Apertura.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AperturaID = value;
					this.SendPropertyChanged("AperturaID");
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
					if (this._Status.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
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
				// There is no reference check here: UsuarioID is a bare column, so any int is
				// accepted and nothing else changes with it.
				if ((this._UsuarioID != value))
				{
					this.SendPropertyChanging();
					this._UsuarioID = value;
					this.SendPropertyChanged("UsuarioID");
				}
			}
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
					this.SendPropertyChanging();
					this._CantidadTickets = value;
					this.SendPropertyChanged("CantidadTickets");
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
		
		/// <summary>
		/// The column keeps two digits after the decimal point, so a value like 10.125 cannot come
		/// back from the database unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoTotal", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoTotal
		{
			get
			{
				return this._MontoTotal;
			}
			set
			{
				if ((this._MontoTotal != value))
				{
					this.SendPropertyChanging();
					this._MontoTotal = value;
					this.SendPropertyChanged("MontoTotal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Apertura_Cierre", Storage="_Apertura", ThisKey="AperturaID", OtherKey="ID", IsForeignKey=true)]
		public Apertura Apertura
		{
			get
			{
				return this._Apertura.Entity;
			}
			set
			{
				Apertura previousValue = this._Apertura.Entity;
				// The block runs for a different Apertura or on the first assignment to a
				// reference that was never loaded.
				if (((previousValue != value) 
							|| (this._Apertura.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if removal calls back into
						// this setter with null, the guard sees no change and stops.
						this._Apertura.Entity = null;
						previousValue.Cierres.Remove(this);
					}
					this._Apertura.Entity = value;
					if ((value != null))
					{
						// Example: assigning an Apertura with ID 12 adds this Cierre to its
						// Cierres and sets _AperturaID to 12. Assigning null sets it to 0 instead.
						value.Cierres.Add(this);
						this._AperturaID = value.ID;
					}
					else
					{
						this._AperturaID = default(int);
					}
					this.SendPropertyChanged("Apertura");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Cierre", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Same order as for Apertura: clear the reference, leave the old Status's
						// Cierres, then join the new one.
						this._Status.Entity = null;
						previousValue.Cierres.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Cierres.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Every setter calls this before its write, so listeners still see the old values when the
		/// event fires.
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
