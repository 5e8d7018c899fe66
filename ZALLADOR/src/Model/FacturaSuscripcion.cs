/*
 * Maps a row of dbo.FacturaSuscripcion for LINQ to SQL: a price and a commission in Money columns,
 * a date, and keys to a suscripcion, a Status and an optional Factura, each key paired with an
 * EntityRef. It holds no child collection, so it only joins the FacturaSuscripcions sets of its
 * parents. Setters compare first and raise PropertyChanging and PropertyChanged only on a real
 * change. Assigning a reference updates both the parent's collection and the matching key field.
 */
#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FacturaSuscripcion")]
	public class FacturaSuscripcion : INotifyPropertyChanging, INotifyPropertyChanged
	{		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _SuscripcionID;
		
		private decimal _Precio;
		
		private decimal _Comision;
		
		private int _StatusID;
		
		private System.DateTime _Fecha;
		
		/// <summary>
		/// Nullable because the FacturaID column allows NULL, so a row need not be tied to any
		/// Factura.
		/// </summary>
		private System.Nullable<int> _FacturaID;

		private EntityRef<Status> _Status;
		
		private EntityRef<suscripcion> _suscripcion;
		
		private EntityRef<Factura> _Factura;

		/// <summary>
		/// Only the three references are initialized here. There is no EntitySet, so there are no
		/// attach or detach callbacks.
		/// </summary>
		public FacturaSuscripcion()
		{
			this._Status = default(EntityRef<Status>);
			this._suscripcion = default(EntityRef<suscripcion>);
			this._Factura = default(EntityRef<Factura>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuscripcionID", DbType="Int NOT NULL")]
		public int SuscripcionID
		{
			get
			{
				return this._SuscripcionID;
			}
			set
			{
				if ((this._SuscripcionID != value))
				{
					// A direct key change is blocked once the suscripcion reference is loaded or
					// assigned, so SuscripcionID and the referenced ID cannot drift apart. Change
					// the link through the suscripcion property instead.
					if (this._suscripcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SuscripcionID = value;
					this.SendPropertyChanged("SuscripcionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Precio", DbType="Money NOT NULL")]
		public decimal Precio
		{
			get
			{
				return this._Precio;
			}
			set
			{
				// Decimal equality ignores scale, so setting 10.00m when the field holds 10.0m
				// counts as no change and raises no events. No sign or range check is made here.
				if ((this._Precio != value))
				{
					this.SendPropertyChanging();
					this._Precio = value;
					this.SendPropertyChanged("Precio");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comision", DbType="Money NOT NULL")]
		public decimal Comision
		{
			get
			{
				return this._Comision;
			}
			set
			{
				if ((this._Comision != value))
				{
					this.SendPropertyChanging();
					this._Comision = value;
					this.SendPropertyChanged("Comision");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		public System.DateTime Fecha
		{
			get
			{
				return this._Fecha;
			}
			set
			{
				// DateTime equality compares ticks only, so the same instant with a different Kind
				// counts as unchanged. An unset Fecha keeps default(DateTime).
				if ((this._Fecha != value))
				{
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaID", DbType="Int")]
		public System.Nullable<int> FacturaID
		{
			get
			{
				return this._FacturaID;
			}
			set
			{
				// This is a lifted comparison on int?: null to null is no change, while null to 5
				// or 5 to null is a change. Either change throws once Factura has been loaded or
				// assigned.
				if ((this._FacturaID != value))
				{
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_FacturaSuscripcion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// A first assignment goes through even if both values are null, which marks the
				// reference as assigned. After that, only a different entity gets past this test.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove, so any callback from the old Status's collection
						// back into this setter sees no previous value.
						this._Status.Entity = null;
						previousValue.FacturaSuscripcions.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.FacturaSuscripcions.Add(this);
						// For example, assigning a Status whose ID is 4 sets StatusID to 4
						// directly. This skips the StatusID setter and its check.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="suscripcion_FacturaSuscripcion", Storage="_suscripcion", ThisKey="SuscripcionID", OtherKey="ID", IsForeignKey=true)]
		public suscripcion suscripcion
		{
			get
			{
				return this._suscripcion.Entity;
			}
			set
			{
				suscripcion previousValue = this._suscripcion.Entity;
				// Same ordering as Status, with suscripcion.FacturaSuscripcions as the parent
				// collection.
				if (((previousValue != value) 
							|| (this._suscripcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._suscripcion.Entity = null;
						previousValue.FacturaSuscripcions.Remove(this);
					}
					this._suscripcion.Entity = value;
					if ((value != null))
					{
						value.FacturaSuscripcions.Add(this);
						this._SuscripcionID = value.ID;
					}
					else
					{
						this._SuscripcionID = default(int);
					}
					this.SendPropertyChanged("suscripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_FacturaSuscripcion", Storage="_Factura", ThisKey="FacturaID", OtherKey="ID", IsForeignKey=true)]
		public Factura Factura
		{
			get
			{
				return this._Factura.Entity;
			}
			set
			{
				Factura previousValue = this._Factura.Entity;
				if (((previousValue != value) 
							|| (this._Factura.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Factura.Entity = null;
						previousValue.FacturaSuscripcions.Remove(this);
					}
					this._Factura.Entity = value;
					if ((value != null))
					{
						value.FacturaSuscripcions.Add(this);
						this._FacturaID = value.ID;
					}
					else
					{
						// The int keys drop to 0 when their reference is removed, but a removed
						// Factura leaves FacturaID null, matching the nullable column.
						this._FacturaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Factura");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when no handler is attached. Otherwise it sends the shared args with an
		/// empty property name.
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
#pragma warning restore 1591
