/*
 * Maps a row of dbo.EnvioTickets that joins one Consumidor to one Direccion, and keeps both key
 * columns consistent with both object references. The two key columns together form the primary
 * key; there is no separate identity column. A key property can be set directly only while its
 * reference has never been loaded or assigned. After that, the key changes only through the
 * reference setter, which writes the key field itself. The reference setters also move this row
 * between the EnvioTickets collections of the old and new parent.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EnvioTickets")]
	public partial class EnvioTicket : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A shared empty-name argument is reused for every PropertyChanging event, so listeners
		/// are told a change is coming but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ConsumidorID;
		
		private int _DireccionID;
		
		private EntityRef<Direccion> _Direccion;
		
		private EntityRef<Consumidor> _Consumidor;
		
		#region Constructors
		public EnvioTicket()
		{
			this._Direccion = default(EntityRef<Direccion>);
			this._Consumidor = default(EntityRef<Consumidor>);
			OnCreated();
		}
		#endregion
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnConsumidorIDChanging(int value);
		partial void OnConsumidorIDChanged();
		partial void OnDireccionIDChanging(int value);
		partial void OnDireccionIDChanged();
		#endregion
		
		/// <summary>
		/// Marked as part of the primary key together with DireccionID, so a row is identified by
		/// the pair. The same Consumidor can appear with several different Direccion rows.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConsumidorID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ConsumidorID
		{
			get
			{
				return this._ConsumidorID;
			}
			set
			{
				if ((this._ConsumidorID != value))
				{
					// Changing the raw key while a Consumidor object is loaded or assigned would
					// leave the key and the reference disagreeing, so the setter throws instead.
					// In that case, assign through the Consumidor property.
					if (this._Consumidor.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnConsumidorIDChanging(value);
					this.SendPropertyChanging();
					this._ConsumidorID = value;
					this.SendPropertyChanged("ConsumidorID");
					this.OnConsumidorIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DireccionID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int DireccionID
		{
			get
			{
				return this._DireccionID;
			}
			set
			{
				if ((this._DireccionID != value))
				{
					// Same rule as ConsumidorID: once a Direccion object is loaded or assigned,
					// the numeric key can only follow that reference.
					if (this._Direccion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDireccionIDChanging(value);
					this.SendPropertyChanging();
					this._DireccionID = value;
					this.SendPropertyChanged("DireccionID");
					this.OnDireccionIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Direccion_EnvioTicket", Storage="_Direccion", ThisKey="DireccionID", OtherKey="ID", IsForeignKey=true)]
		public Direccion Direccion
		{
			get
			{
				return this._Direccion.Entity;
			}
			set
			{
				// The guard also passes when the reference has never been loaded or assigned, so
				// even assigning null the first time marks it as assigned. Example: moving from
				// Direccion A to B clears the reference before removing this row from A's
				// collection. A callback that then sets Direccion to null finds nothing to change
				// and returns. B's collection then gets this row.
				Direccion previousValue = this._Direccion.Entity;
				if (((previousValue != value) 
							|| (this._Direccion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Direccion.Entity = null;
						previousValue.EnvioTickets.Remove(this);
					}
					this._Direccion.Entity = value;
					if ((value != null))
					{
						value.EnvioTickets.Add(this);
						// The key field is written directly, which skips the DireccionID setter's
						// exception and its change events. A Direccion not yet inserted still has
						// ID 0, and 0 is what gets copied.
						this._DireccionID = value.ID;
					}
					else
					{
						this._DireccionID = default(int);
					}
					this.SendPropertyChanged("Direccion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Consumidor_EnvioTicket", Storage="_Consumidor", ThisKey="ConsumidorID", OtherKey="ID", IsForeignKey=true)]
		public Consumidor Consumidor
		{
			get
			{
				return this._Consumidor.Entity;
			}
			set
			{
				Consumidor previousValue = this._Consumidor.Entity;
				if (((previousValue != value) 
							|| (this._Consumidor.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Consumidor.Entity = null;
						previousValue.EnvioTickets.Remove(this);
					}
					this._Consumidor.Entity = value;
					if ((value != null))
					{
						value.EnvioTickets.Add(this);
						// Same direct key write as for Direccion; clearing the reference below
						// resets the key to 0, not to a null value.
						this._ConsumidorID = value.ID;
					}
					else
					{
						this._ConsumidorID = default(int);
					}
					this.SendPropertyChanged("Consumidor");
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
#pragma warning restore 1591
