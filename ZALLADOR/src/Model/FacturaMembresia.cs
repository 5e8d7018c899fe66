/*
 * Maps a row of dbo.FacturaMembresia to an entity with change notifications on every real write.
 * Its TicketMembresias collection matches each ticket's FacturaMembresiaID against this ID and
 * links added tickets back through attach and detach callbacks. Status is a required reference
 * paired with StatusID. The reference setter keeps the key and Status's FacturaMembresias
 * collection in step, while setting StatusID directly fails once Status holds a value.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FacturaMembresia")]
	public class FacturaMembresia : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		/// <summary>
		/// NOT NULL key, so clearing the Status reference leaves 0 here, not null.
		/// </summary>
		private int _StatusID;
		
		private decimal _Monto;
		
		/// <summary>
		/// A plain column with no reference property in this class, so setting it never throws and
		/// ties to no Factura entity here.
		/// </summary>
		private int _facturaID;
		
		/// <summary>
		/// Non-nullable DateTime; a new instance reads DateTime.MinValue until set.
		/// </summary>
		private System.DateTime _Fecha;
		
		/// <summary>
		/// Plain NOT NULL column with no reference property; a new instance starts at 0.
		/// </summary>
		private int _MembresiaAdicionalID;
		
		private EntitySet<TicketMembresia> _TicketMembresias;
		
		private EntityRef<Status> _Status;
		
		public FacturaMembresia()
		{
			// The set is built here because its callbacks are instance methods; adding a
			// TicketMembresia runs attach_TicketMembresias, and removing one runs detach.
			this._TicketMembresias = new EntitySet<TicketMembresia>(new Action<TicketMembresia>(this.attach_TicketMembresias), new Action<TicketMembresia>(this.detach_TicketMembresias));
			this._Status = default(EntityRef<Status>);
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
					// Throws once Status is loaded or assigned; change the Status reference
					// instead, so the key and the reference cannot disagree.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Decimal(18,2) NOT NULL")]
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
					this.SendPropertyChanging();
					this._Monto = value;
					this.SendPropertyChanged("Monto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_facturaID", DbType="Int NOT NULL")]
		public int facturaID
		{
			get
			{
				return this._facturaID;
			}
			set
			{
				if ((this._facturaID != value))
				{
					this.SendPropertyChanging();
					this._facturaID = value;
					this.SendPropertyChanged("facturaID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MembresiaAdicionalID", DbType="Int NOT NULL")]
		public int MembresiaAdicionalID
		{
			get
			{
				return this._MembresiaAdicionalID;
			}
			set
			{
				if ((this._MembresiaAdicionalID != value))
				{
					this.SendPropertyChanging();
					this._MembresiaAdicionalID = value;
					this.SendPropertyChanged("MembresiaAdicionalID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FacturaMembresia_TicketMembresia", Storage="_TicketMembresias", ThisKey="ID", OtherKey="FacturaMembresiaID")]
		public EntitySet<TicketMembresia> TicketMembresias
		{
			get
			{
				return this._TicketMembresias;
			}
			set
			{
				this._TicketMembresias.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_FacturaMembresia", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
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
						// Cleared before removing from the old Status's FacturaMembresias, so a
						// handler that sets this property back to null finds nothing to change and
						// the call does not recurse.
						this._Status.Entity = null;
						previousValue.FacturaMembresias.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.FacturaMembresias.Add(this);
						// Example: assigning a Status with ID 2 adds this row to its
						// FacturaMembresias and writes 2 into the key field directly, so only a
						// "Status" change is announced; assigning null writes 0.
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
		
		/// <summary>
		/// Announces a change on this row, then sets the ticket's FacturaMembresia reference to it.
		/// </summary>
		private void attach_TicketMembresias(TicketMembresia entity)
		{
			this.SendPropertyChanging();
			entity.FacturaMembresia = this;
		}
		
		private void detach_TicketMembresias(TicketMembresia entity)
		{
			this.SendPropertyChanging();
			entity.FacturaMembresia = null;
		}
	}
}
