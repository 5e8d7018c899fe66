/*
 * Maps each row of dbo.Donacion, a monetary amount tied to a required Factura and optionally to a
 * FuncionOrganizacionDonacion and a SkinOrganizacionDonacion, for LINQ to SQL. Scalar setters
 * raise change notifications only when the value differs. Each of the three parent references
 * keeps its key field and the parent's Donacions collection in step when assigned. A key setter
 * throws once its reference is loaded or assigned, so links should be changed through the
 * reference properties.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Donacion")]
	public class Donacion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared arguments with an empty property name, used for every PropertyChanging
		/// notification.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _FacturaID;
		
		/// <summary>
		/// Null means the donation is not tied to any FuncionOrganizacionDonacion.
		/// </summary>
		private System.Nullable<int> _FuncionOrganizacionDonacionID;
		
		/// <summary>
		/// Maps to a SQL Money column and is held as decimal.
		/// </summary>
		private decimal _Monto;
		
		/// <summary>
		/// Despite the name, this field is the nullable key of the linked SkinOrganizacionDonacion.
		/// The related object itself is exposed as SkinOrganizacionDonacion1.
		/// </summary>
		private System.Nullable<int> _SkinOrganizacionDonacion;
		
		private EntityRef<Factura> _Factura;
		
		private EntityRef<FuncionOrganizacionDonacion> _FuncionOrganizacionDonacion;
		
		private EntityRef<SkinOrganizacionDonacion> _SkinOrganizacionDonacion1;

		/// <summary>
		/// Has no child collections, so the constructor only resets the three parent references to
		/// their unloaded default.
		/// </summary>
		public Donacion()
		{
			this._Factura = default(EntityRef<Factura>);
			this._FuncionOrganizacionDonacion = default(EntityRef<FuncionOrganizacionDonacion>);
			this._SkinOrganizacionDonacion1 = default(EntityRef<SkinOrganizacionDonacion>);
		}
		
		/// <summary>
		/// Generated by the database and copied back after insert by AutoSync.OnInsert, so it reads
		/// 0 before the first submit.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaID", DbType="Int NOT NULL")]
		public int FacturaID
		{
			get
			{
				return this._FacturaID;
			}
			set
			{
				if ((this._FacturaID != value))
				{
					// Once Factura is loaded or assigned, writing the raw key would contradict it,
					// so the setter throws. Assign Factura instead.
					if (this._Factura.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FacturaID = value;
					this.SendPropertyChanged("FacturaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionOrganizacionDonacionID", DbType="Int")]
		public System.Nullable<int> FuncionOrganizacionDonacionID
		{
			get
			{
				return this._FuncionOrganizacionDonacionID;
			}
			set
			{
				// Nullable comparison: null against 5 counts as a change, while null against null
				// does not and raises nothing.
				if ((this._FuncionOrganizacionDonacionID != value))
				{
					if (this._FuncionOrganizacionDonacion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FuncionOrganizacionDonacionID = value;
					this.SendPropertyChanged("FuncionOrganizacionDonacionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Money NOT NULL")]
		public decimal Monto
		{
			get
			{
				return this._Monto;
			}
			set
			{
				// Decimal equality ignores scale, so setting 10.00m over 10.0m counts as no change
				// and raises no events.
				if ((this._Monto != value))
				{
					this.SendPropertyChanging();
					this._Monto = value;
					this.SendPropertyChanged("Monto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkinOrganizacionDonacion", DbType="Int")]
		public System.Nullable<int> SkinOrganizacionDonacion
		{
			get
			{
				return this._SkinOrganizacionDonacion;
			}
			set
			{
				if ((this._SkinOrganizacionDonacion != value))
				{
					// This guard works the same way as the one for FacturaID, but it applies to
					// SkinOrganizacionDonacion1.
					if (this._SkinOrganizacionDonacion1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SkinOrganizacionDonacion = value;
					this.SendPropertyChanged("SkinOrganizacionDonacion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_Donacion", Storage="_Factura", ThisKey="FacturaID", OtherKey="ID", IsForeignKey=true)]
		public Factura Factura
		{
			get
			{
				return this._Factura.Entity;
			}
			set
			{
				Factura previousValue = this._Factura.Entity;
				// The setter also runs for an equal value while the reference is still unloaded,
				// which marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Factura.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this donation is removed from the old
						// invoice's Donacions collection.
						this._Factura.Entity = null;
						previousValue.Donacions.Remove(this);
					}
					this._Factura.Entity = value;
					if ((value != null))
					{
						value.Donacions.Add(this);
						// The key is written to the field directly because the FacturaID setter
						// would now throw.
						this._FacturaID = value.ID;
					}
					else
					{
						// FacturaID is not nullable, so clearing Factura leaves the key at 0.
						this._FacturaID = default(int);
					}
					this.SendPropertyChanged("Factura");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FuncionOrganizacionDonacion_Donacion", Storage="_FuncionOrganizacionDonacion", ThisKey="FuncionOrganizacionDonacionID", OtherKey="ID", IsForeignKey=true)]
		public FuncionOrganizacionDonacion FuncionOrganizacionDonacion
		{
			get
			{
				return this._FuncionOrganizacionDonacion.Entity;
			}
			set
			{
				FuncionOrganizacionDonacion previousValue = this._FuncionOrganizacionDonacion.Entity;
				if (((previousValue != value) 
							|| (this._FuncionOrganizacionDonacion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._FuncionOrganizacionDonacion.Entity = null;
						previousValue.Donacions.Remove(this);
					}
					this._FuncionOrganizacionDonacion.Entity = value;
					if ((value != null))
					{
						value.Donacions.Add(this);
						// The linked row's ID is copied into the nullable key field, bypassing the
						// guarded setter.
						this._FuncionOrganizacionDonacionID = value.ID;
					}
					else
					{
						this._FuncionOrganizacionDonacionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("FuncionOrganizacionDonacion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SkinOrganizacionDonacion_Donacion", Storage="_SkinOrganizacionDonacion1", ThisKey="SkinOrganizacionDonacion", OtherKey="ID", IsForeignKey=true)]
		public SkinOrganizacionDonacion SkinOrganizacionDonacion1
		{
			get
			{
				return this._SkinOrganizacionDonacion1.Entity;
			}
			set
			{
				SkinOrganizacionDonacion previousValue = this._SkinOrganizacionDonacion1.Entity;
				if (((previousValue != value) 
							|| (this._SkinOrganizacionDonacion1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._SkinOrganizacionDonacion1.Entity = null;
						previousValue.Donacions.Remove(this);
					}
					this._SkinOrganizacionDonacion1.Entity = value;
					if ((value != null))
					{
						value.Donacions.Add(this);
						// The new parent's ID is stored in the field that backs the
						// SkinOrganizacionDonacion key property.
						this._SkinOrganizacionDonacion = value.ID;
					}
					else
					{
						// Clearing the reference resets the key to null.
						this._SkinOrganizacionDonacion = default(Nullable<int>);
					}
					this.SendPropertyChanged("SkinOrganizacionDonacion1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before each change, always with the shared empty-name arguments.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new arguments on each call so that they can carry the changed property's name.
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
