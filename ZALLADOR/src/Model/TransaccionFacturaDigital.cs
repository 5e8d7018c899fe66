/*
 * LINQ to SQL entity for a row of dbo.TransaccionFacturaDigital, holding amounts, a response
 * trace, timestamps and an optional link to a Factura. As in the other entities, setters raise
 * PropertyChanging, store the field and raise PropertyChanged so that a DataContext can track
 * edits. The FacturaID column and the Factura reference describe the same link, and the Factura
 * setter keeps them in step while also updating the parent's TransaccionFacturaDigitals
 * collection. After a Factura has been loaded or assigned, the link can only be changed through
 * the Factura property.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TransaccionFacturaDigital")]
	public class TransaccionFacturaDigital : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private bool _Exitoso;
		
		private string _StrongId;
		
		/// <summary>
		/// Nullable foreign key to Factura.ID. When it is null, the row has no parent invoice.
		/// </summary>
		private System.Nullable<int> _FacturaID;
		
		private System.Nullable<int> _FacturaUnidigitalID;
		
		private decimal _MontoFacturaBase;
		
		private decimal _MontoFacturaIGTF;
		
		private string _TrazaResponse;
		
		private System.DateTime _FechaCreacion;
		
		private System.Nullable<System.DateTime> _FechaUpdate;
		
		private string _TipoTransaccion;
		
		/// <summary>
		/// Holds the related Factura. A DataContext can fill it on demand, and
		/// HasLoadedOrAssignedValue reports whether that has happened or a value was set.
		/// </summary>
		private EntityRef<Factura> _Factura;

		public TransaccionFacturaDigital() {
			// Starts the reference empty, so HasLoadedOrAssignedValue is false until a load or an
			// assignment.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Exitoso", DbType="Bit NOT NULL")]
		public bool Exitoso
		{
			get
			{
				return this._Exitoso;
			}
			set
			{
				if ((this._Exitoso != value))
				{
					this.SendPropertyChanging();
					this._Exitoso = value;
					this.SendPropertyChanged("Exitoso");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StrongId", DbType="VarChar(MAX)")]
		public string StrongId
		{
			get
			{
				return this._StrongId;
			}
			set
			{
				if ((this._StrongId != value))
				{
					this.SendPropertyChanging();
					this._StrongId = value;
					this.SendPropertyChanged("StrongId");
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
				if ((this._FacturaID != value))
				{
					// Once the Factura entity is present, changing the raw key would disagree with
					// it, so the setter throws ForeignKeyReferenceAlreadyHasValueException. Change
					// the link by assigning Factura instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaUnidigitalID", DbType="Int")]
		public System.Nullable<int> FacturaUnidigitalID
		{
			get
			{
				return this._FacturaUnidigitalID;
			}
			set
			{
				if ((this._FacturaUnidigitalID != value))
				{
					this.SendPropertyChanging();
					this._FacturaUnidigitalID = value;
					this.SendPropertyChanged("FacturaUnidigitalID");
				}
			}
		}
		
		/// <summary>
		/// Stored as SQL Money, which holds four decimal places.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoFacturaBase", DbType="Money NOT NULL")]
		public decimal MontoFacturaBase
		{
			get
			{
				return this._MontoFacturaBase;
			}
			set
			{
				if ((this._MontoFacturaBase != value))
				{
					this.SendPropertyChanging();
					this._MontoFacturaBase = value;
					this.SendPropertyChanged("MontoFacturaBase");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoFacturaIGTF", DbType="Money NOT NULL")]
		public decimal MontoFacturaIGTF
		{
			get
			{
				return this._MontoFacturaIGTF;
			}
			set
			{
				if ((this._MontoFacturaIGTF != value))
				{
					this.SendPropertyChanging();
					this._MontoFacturaIGTF = value;
					this.SendPropertyChanged("MontoFacturaIGTF");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrazaResponse", DbType="VarChar(MAX)")]
		public string TrazaResponse
		{
			get
			{
				return this._TrazaResponse;
			}
			set
			{
				if ((this._TrazaResponse != value))
				{
					this.SendPropertyChanging();
					this._TrazaResponse = value;
					this.SendPropertyChanged("TrazaResponse");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaCreacion", DbType="DateTime NOT NULL")]
		public System.DateTime FechaCreacion
		{
			get
			{
				return this._FechaCreacion;
			}
			set
			{
				if ((this._FechaCreacion != value))
				{
					this.SendPropertyChanging();
					this._FechaCreacion = value;
					this.SendPropertyChanged("FechaCreacion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaUpdate", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaUpdate
		{
			get
			{
				return this._FechaUpdate;
			}
			set
			{
				// Unlike the other setters, this one has no equality check, so every assignment
				// raises both events, even with the same value.
				this.SendPropertyChanging();
				this._FechaUpdate = value;
				this.SendPropertyChanged("FechaUpdate");
			}
		}
		
		/// <summary>
		/// The column holds at most five characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoTransaccion", DbType="VarChar(5)")]
		public string TipoTransaccion
		{
			get
			{
				return this._TipoTransaccion;
			}
			set
			{
				if ((this._TipoTransaccion != value))
				{
					this.SendPropertyChanging();
					this._TipoTransaccion = value;
					this.SendPropertyChanged("TipoTransaccion");
				}
			}
		}
		
		/// <summary>
		/// Many-to-one link whose key pair is this FacturaID to Factura.ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_TransaccionFacturaDigital", Storage="_Factura", ThisKey="FacturaID", OtherKey="ID", IsForeignKey=true)]
		public Factura Factura
		{
			get
			{
				return this._Factura.Entity;
			}
			set
			{
				Factura previousValue = this._Factura.Entity;
				// The setter proceeds when a different object is given, or when nothing has been
				// loaded or assigned yet, so the first assignment is recorded even if it equals
				// the current value.
				if ((((object)previousValue != (object)value) 
							|| (this._Factura.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clears the reference before removing this row from the old parent's
						// collection, so the old link is gone before the collection changes.
						this._Factura.Entity = null;
						previousValue.TransaccionFacturaDigitals.Remove(this);
					}
					this._Factura.Entity = value;
					if ((value != null))
					{
						value.TransaccionFacturaDigitals.Add(this);
						// Writes the backing field directly, because the FacturaID setter would
						// throw now that an entity is assigned. For example, assigning a Factura
						// whose ID is 7 sets FacturaID to 7.
						this._FacturaID = value.ID;
					}
					else
					{
						// With no parent, the key becomes null, so the row is saved without a
						// Factura link.
						this._FacturaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Factura");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Shares the single empty-name args object. Tracking needs only to know that a change is
		/// about to happen, not which property.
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
