/*
 * A LINQ to SQL entity mapped to table dbo.CodigoAccesoMultipleAcceso, where each row ties one
 * CodigoAccesoMultiple and one Funcion to a DateTime in Fecha. Every setter raises
 * PropertyChanging before it writes and PropertyChanged after it, so a DataContext or a UI binding
 * can track edits. The two association properties keep both sides in step: they leave the old
 * parent's CodigoAccesoMultipleAccesos collection, join the new one and copy its ID into the
 * matching foreign-key field. The raw key setters refuse changes once the related entity is loaded
 * or assigned, so that key and reference cannot disagree.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CodigoAccesoMultipleAcceso")]
	public class CodigoAccesoMultipleAcceso : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// handlers of that event cannot tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _CodigoAccesoMultipleID;
		
		private int _FuncionID;
		
		private System.DateTime _Fecha;
		
		private EntityRef<CodigoAccesoMultiple> _CodigoAccesoMultiple;
		
		private EntityRef<Funcion> _Funcion;

		public CodigoAccesoMultipleAcceso()
		{
			this._CodigoAccesoMultiple = default(EntityRef<CodigoAccesoMultiple>);
			this._Funcion = default(EntityRef<Funcion>);
		}
		
		/// <summary>
		/// The database generates this identity value, and AutoSync.OnInsert reads it back into _ID
		/// after an insert.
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
				// Assigning the value already held returns early and raises no events.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodigoAccesoMultipleID", DbType="Int NOT NULL")]
		public int CodigoAccesoMultipleID
		{
			get
			{
				return this._CodigoAccesoMultipleID;
			}
			set
			{
				if ((this._CodigoAccesoMultipleID != value))
				{
					// Once CodigoAccesoMultiple has been loaded or set, this key can only change
					// through that property, so the stored key cannot point somewhere other than
					// the entity.
					if (this._CodigoAccesoMultiple.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CodigoAccesoMultipleID = value;
					this.SendPropertyChanged("CodigoAccesoMultipleID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int NOT NULL")]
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
					// The same guard as the CodigoAccesoMultipleID setter, here tied to the
					// Funcion reference.
					if (this._Funcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FuncionID = value;
					this.SendPropertyChanged("FuncionID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CodigoAccesoMultiple_CodigoAccesoMultipleAcceso", Storage="_CodigoAccesoMultiple", ThisKey="CodigoAccesoMultipleID", OtherKey="ID", IsForeignKey=true)]
		public CodigoAccesoMultiple CodigoAccesoMultiple
		{
			get
			{
				return this._CodigoAccesoMultiple.Entity;
			}
			set
			{
				CodigoAccesoMultiple previousValue = this._CodigoAccesoMultiple.Entity;
				// The second test lets the setter run even when previous and new values are both
				// null, as long as nothing was loaded or assigned yet. It then marks the reference
				// as assigned and sets the key to 0.
				if (((previousValue != value) 
							|| (this._CodigoAccesoMultiple.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before the old parent removes this object from its
						// collection, so this object no longer points at that parent while it is
						// removed.
						this._CodigoAccesoMultiple.Entity = null;
						previousValue.CodigoAccesoMultipleAccesos.Remove(this);
					}
					this._CodigoAccesoMultiple.Entity = value;
					if ((value != null))
					{
						value.CodigoAccesoMultipleAccesos.Add(this);
						// The key follows the new parent's ID. Assigning null makes the key
						// default(int), which is 0.
						this._CodigoAccesoMultipleID = value.ID;
					}
					else
					{
						this._CodigoAccesoMultipleID = default(int);
					}
					this.SendPropertyChanged("CodigoAccesoMultiple");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_CodigoAccesoMultipleAcceso", Storage="_Funcion", ThisKey="FuncionID", OtherKey="ID", IsForeignKey=true)]
		public Funcion Funcion
		{
			get
			{
				return this._Funcion.Entity;
			}
			set
			{
				Funcion previousValue = this._Funcion.Entity;
				if (((previousValue != value) 
							|| (this._Funcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Funcion.Entity = null;
						// Funcion also exposes a CodigoAccesoMultipleAccesos collection, and this
						// object leaves and joins it just as it does with CodigoAccesoMultiple.
						previousValue.CodigoAccesoMultipleAccesos.Remove(this);
					}
					this._Funcion.Entity = value;
					if ((value != null))
					{
						value.CodigoAccesoMultipleAccesos.Add(this);
						this._FuncionID = value.ID;
					}
					else
					{
						this._FuncionID = default(int);
					}
					this.SendPropertyChanged("Funcion");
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

		/// <summary>
		/// Unlike SendPropertyChanging, each call builds new event args that carry the property's
		/// name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
