/*
 * Maps dbo.LockedPorFuncion, a row that references one Puesto through PuestoID. The Puesto
 * property is the way to move a row between Puestos: it updates both Puestos' LockedPorFuncions
 * collections and copies the new ID. PuestoID itself may be set only while the reference is
 * neither loaded nor assigned.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LockedPorFuncion")]
	public class LockedPorFuncion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _PuestoID;
		
		private EntityRef<Puesto> _Puesto;
		
		public LockedPorFuncion()
		{
			this._Puesto = default(EntityRef<Puesto>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuestoID", DbType="Int NOT NULL")]
		public int PuestoID
		{
			get
			{
				return this._PuestoID;
			}
			set
			{
				if ((this._PuestoID != value))
				{
					// Throws ForeignKeyReferenceAlreadyHasValueException rather than letting
					// PuestoID and the loaded Puesto name different rows.
					if (this._Puesto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PuestoID = value;
					this.SendPropertyChanged("PuestoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_LockedPorFuncion", Storage="_Puesto", ThisKey="PuestoID", OtherKey="ID", IsForeignKey=true)]
		public Puesto Puesto
		{
			get
			{
				return this._Puesto.Entity;
			}
			set
			{
				Puesto previousValue = this._Puesto.Entity;
				// Assigning the same Puesto again does nothing once the reference is loaded; only
				// a different Puesto, or a first assignment, runs the body.
				if (((previousValue != value) 
							|| (this._Puesto.HasLoadedOrAssignedValue == false)))
				{
					// PropertyChanging fires before any field or collection changes, so the
					// tracker copies the original PuestoID.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Puesto.Entity = null;
						previousValue.LockedPorFuncions.Remove(this);
					}
					this._Puesto.Entity = value;
					if ((value != null))
					{
						// Example: assigning a Puesto whose ID is 12 adds this row to its
						// LockedPorFuncions and then sets PuestoID to 12.
						value.LockedPorFuncions.Add(this);
						this._PuestoID = value.ID;
					}
					else
					{
						// Assigning null detaches the row and leaves PuestoID at 0, the int
						// default.
						this._PuestoID = default(int);
					}
					this.SendPropertyChanged("Puesto");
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
