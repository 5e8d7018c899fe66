/*
 * Maps rows of the dbo.RetiroProductor table as a change-tracked LINQ to SQL entity. Each scalar
 * setter raises PropertyChanging before writing and PropertyChanged after, but only when the value
 * actually changes, which lets a DataContext record original values and detect updates.
 * ProductoraID and the Productora association describe the same link: the key can be set directly
 * only while no Productora has been loaded or assigned, and assigning Productora keeps the key and
 * the parent's RetiroProductors collection in step.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RetiroProductor")]
	public class RetiroProductor : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument object with an empty property name is reused for every
		/// PropertyChanging event, avoiding an allocation per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ProductoraID;
		
		private int _Cantidad;
		
		private System.DateTime _Fecha;
		
		private int _ID;
		
		private decimal _MontoTotal;
		
		private string _Observaciones;
		
		private System.Nullable<int> _UsuarioID;
		
		private EntityRef<Productora> _Productora;
		
		public RetiroProductor()
		{
			// Starts the reference empty, so HasLoadedOrAssignedValue is false until the
			// association is loaded or assigned.
			this._Productora = default(EntityRef<Productora>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoraID", DbType="Int NOT NULL")]
		public int ProductoraID
		{
			get
			{
				return this._ProductoraID;
			}
			set
			{
				if ((this._ProductoraID != value))
				{
					// Once a Productora is loaded or assigned, changing the key directly would
					// contradict it, so the setter throws and the change must go through the
					// Productora property.
					if (this._Productora.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					// Changing is raised before the field is written so a listener can still see
					// the old value.
					this.SendPropertyChanging();
					this._ProductoraID = value;
					this.SendPropertyChanged("ProductoraID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cantidad", DbType="Int NOT NULL")]
		public int Cantidad
		{
			get
			{
				return this._Cantidad;
			}
			set
			{
				if ((this._Cantidad != value))
				{
					this.SendPropertyChanging();
					this._Cantidad = value;
					this.SendPropertyChanged("Cantidad");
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
		/// ID is an identity column filled by the database; AutoSync.OnInsert reads the new value
		/// back into this property after an insert.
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Observaciones", DbType="VarChar(MAX)")]
		public string Observaciones
		{
			get
			{
				return this._Observaciones;
			}
			set
			{
				if ((this._Observaciones != value))
				{
					this.SendPropertyChanging();
					this._Observaciones = value;
					this.SendPropertyChanged("Observaciones");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int")]
		public System.Nullable<int> UsuarioID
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_RetiroProductor", Storage="_Productora", ThisKey="ProductoraID", OtherKey="ID", IsForeignKey=true)]
		public Productora Productora
		{
			get
			{
				return this._Productora.Entity;
			}
			set
			{
				Productora previousValue = this._Productora.Entity;
				// The HasLoadedOrAssignedValue check lets the first assignment run even when it
				// equals the current value, for example assigning null to an unloaded reference,
				// so the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._Productora.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clears this side before removing the entity from the previous
						// Productora's RetiroProductors collection, so both ends stop referring to
						// each other.
						this._Productora.Entity = null;
						previousValue.RetiroProductors.Remove(this);
					}
					this._Productora.Entity = value;
					if ((value != null))
					{
						value.RetiroProductors.Add(this);
						// Writes the backing field rather than ProductoraID, which would throw now
						// that the reference holds a value; for example assigning a Productora
						// whose ID is 7 sets the key to 7.
						this._ProductoraID = value.ID;
					}
					else
					{
						// Clearing the association resets the key to 0.
						this._ProductoraID = default(int);
					}
					this.SendPropertyChanged("Productora");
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
