/*
 * Maps dbo.Item, a row that belongs to one Status and one ProductoDesglose through two required
 * integer foreign keys. Each key has a matching EntityRef. The reference setters move the Item
 * between the parents' Items collections and copy the parent's ID into the key, while the key
 * setters refuse changes once the matching reference is loaded or assigned. On any loaded Item,
 * change the relationship through Status or ProductoDesglose, not through the IDs.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Item")]
	public class Item : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _StatusID;
		
		private int _ProductoDesgloseID;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<ProductoDesglose> _ProductoDesglose;
		
		public Item()
		{
			// Both references start empty, so neither counts as loaded until LINQ to SQL reads the
			// parent or a setter assigns one.
			this._Status = default(EntityRef<Status>);
			this._ProductoDesglose = default(EntityRef<ProductoDesglose>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoDesgloseID", DbType="Int NOT NULL")]
		public int ProductoDesgloseID
		{
			get
			{
				return this._ProductoDesgloseID;
			}
			set
			{
				if ((this._ProductoDesgloseID != value))
				{
					// Guards ProductoDesgloseID the same way StatusID is guarded: with the object
					// present, a bare ID change would contradict it, so the exception is thrown
					// before any event fires.
					if (this._ProductoDesglose.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProductoDesgloseID = value;
					this.SendPropertyChanged("ProductoDesgloseID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Item", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Trace: the Item points at status A and is assigned B. Because previousValue A
				// differs from B, the setter raises PropertyChanging, clears the reference,
				// removes the Item from A.Items, stores B, adds the Item to B.Items and sets
				// _StatusID to B's ID.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.Items.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Items.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						// With no parent, the non-nullable key falls back to 0, since an int
						// cannot hold null.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProductoDesglose_Item", Storage="_ProductoDesglose", ThisKey="ProductoDesgloseID", OtherKey="ID", IsForeignKey=true)]
		public ProductoDesglose ProductoDesglose
		{
			get
			{
				return this._ProductoDesglose.Entity;
			}
			set
			{
				ProductoDesglose previousValue = this._ProductoDesglose.Entity;
				if (((previousValue != value) 
							|| (this._ProductoDesglose.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ProductoDesglose.Entity = null;
						previousValue.Items.Remove(this);
					}
					this._ProductoDesglose.Entity = value;
					if ((value != null))
					{
						// Adding to the new parent's Items after the reference is stored means
						// that a callback assigning ProductoDesglose back to this parent sees the
						// same value and stops.
						value.Items.Add(this);
						this._ProductoDesgloseID = value.ID;
					}
					else
					{
						this._ProductoDesgloseID = default(int);
					}
					this.SendPropertyChanged("ProductoDesglose");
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
