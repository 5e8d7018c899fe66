/*
 * Maps a row of dbo.TipoEntradaPorPuesto, keyed jointly by PuestoID and TipoentradaID, to an
 * object whose changes LINQ to SQL can track. Every setter raises PropertyChanging before and
 * PropertyChanged after a real change, so the old state is seen first. Assigning Puesto writes
 * PuestoID and updates the parent's TipoEntradaPorPuestos collection. Once Puesto is set, direct
 * writes to PuestoID are refused.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TipoEntradaPorPuesto")]
	public class TipoEntradaPorPuesto : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _PuestoID;
		
		private int _TipoentradaID;
		
		private EntityRef<Puesto> _Puesto;
		
		public TipoEntradaPorPuesto()
		{
			this._Puesto = default(EntityRef<Puesto>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuestoID", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// Once Puesto has been loaded or assigned, this key must follow the reference.
					// Change Puesto instead, or this throws.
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
		
		/// <summary>
		/// This is the second half of the composite key. It has no association property, so writing
		/// it never throws.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoentradaID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int TipoentradaID
		{
			get
			{
				return this._TipoentradaID;
			}
			set
			{
				if ((this._TipoentradaID != value))
				{
					this.SendPropertyChanging();
					this._TipoentradaID = value;
					this.SendPropertyChanged("TipoentradaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_TipoEntradaPorPuesto", Storage="_Puesto", ThisKey="PuestoID", OtherKey="ID", IsForeignKey=true)]
		public Puesto Puesto
		{
			get
			{
				return this._Puesto.Entity;
			}
			set
			{
				Puesto previousValue = this._Puesto.Entity;
				// Runs when the target differs or when nothing was ever assigned, so even a first
				// assignment of null is recorded.
				if (((previousValue != value) 
							|| (this._Puesto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove because Remove calls back into
						// this setter with null. The reference is then already null and marked
						// assigned, so that nested call does nothing.
						this._Puesto.Entity = null;
						previousValue.TipoEntradaPorPuestos.Remove(this);
					}
					this._Puesto.Entity = value;
					if ((value != null))
					{
						value.TipoEntradaPorPuestos.Add(this);
						// Example: a Puesto with ID 7 sets PuestoID to 7, and assigning null
						// resets it to 0.
						this._PuestoID = value.ID;
					}
					else
					{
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
