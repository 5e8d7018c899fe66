/*
 * Maps a row of dbo.Mudanza. The row holds two Factura money amounts, a date and a description. It
 * links to a Usuario, a Factura, a Pago and an optional Transaccion, and owns a collection of
 * DetalleMudanza rows joined back by MudanzaID. Scalar setters skip unchanged values and otherwise
 * raise PropertyChanging before the write and PropertyChanged after, with partial hooks on both
 * sides. Each foreign key can be set through its ID property or its reference property. Once the
 * reference has been loaded or assigned, only the reference setter may change the key, and that
 * setter also moves this row between the parents' Mudanzas collections.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Mudanza")]
	public partial class Mudanza : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One empty-name argument object is reused for every PropertyChanging event, so listeners
		/// learn only that this row is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _UsuarioID;
		
		private int _FacturaID;
		
		private decimal _FacturaMontoOriginal;
		
		private decimal _FacturaMontoNuevo;
		
		private System.DateTime _Fecha;
		
		/// <summary>
		/// Nullable because the column allows NULL. It is the only optional link on this row, and
		/// clearing Transaccion sets it back to null rather than to 0.
		/// </summary>
		private System.Nullable<int> _TransaccionID;
		
		private int _PagoID;
		
		private string _Descripcion;
		
		/// <summary>
		/// The constructor wires attach and detach callbacks to this collection. Adding or removing
		/// a DetalleMudanza therefore also sets or clears that child's Mudanza reference.
		/// </summary>
		private EntitySet<DetalleMudanza> _DetalleMudanzas;
		
		private EntityRef<Transaccion> _Transaccion;
		
		private EntityRef<Pago> _Pago;
		
		private EntityRef<Usuario> _Usuario;
		
		private EntityRef<Factura> _Factura;
		
		#region Constructors
		public Mudanza()
		{
			// The collection and its callbacks exist before OnCreated runs, so a partial OnCreated
			// body can already add children and have them linked to this row.
			this._DetalleMudanzas = new EntitySet<DetalleMudanza>(new Action<DetalleMudanza>(this.attach_DetalleMudanzas), new Action<DetalleMudanza>(this.detach_DetalleMudanzas));
			this._Transaccion = default(EntityRef<Transaccion>);
			this._Pago = default(EntityRef<Pago>);
			this._Usuario = default(EntityRef<Usuario>);
			this._Factura = default(EntityRef<Factura>);
			OnCreated();
		}
		#endregion
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnUsuarioIDChanging(int value);
		partial void OnUsuarioIDChanged();
		partial void OnFacturaIDChanging(int value);
		partial void OnFacturaIDChanged();
		partial void OnFacturaMontoOriginalChanging(decimal value);
		partial void OnFacturaMontoOriginalChanged();
		partial void OnFacturaMontoNuevoChanging(decimal value);
		partial void OnFacturaMontoNuevoChanged();
		partial void OnFechaChanging(System.DateTime value);
		partial void OnFechaChanged();
		partial void OnTransaccionIDChanging(System.Nullable<int> value);
		partial void OnTransaccionIDChanged();
		partial void OnPagoIDChanging(int value);
		partial void OnPagoIDChanged();
		partial void OnDescripcionChanging(string value);
		partial void OnDescripcionChanged();
		#endregion
		
		/// <summary>
		/// Identity key: the database assigns it on insert and AutoSync reads it back into this
		/// property. Rows not yet inserted hold 0.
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
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int NOT NULL")]
		public int UsuarioID
		{
			get
			{
				return this._UsuarioID;
			}
			set
			{
				if ((this._UsuarioID != value))
				{
					// Throws when a Usuario object is already loaded or assigned, because the ID
					// and the reference must agree. Change the user through the Usuario property
					// instead.
					if (this._Usuario.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnUsuarioIDChanging(value);
					this.SendPropertyChanging();
					this._UsuarioID = value;
					this.SendPropertyChanged("UsuarioID");
					this.OnUsuarioIDChanged();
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
					// Same guard for Factura: after the Factura object is loaded or assigned, only
					// the Factura setter can change this key.
					if (this._Factura.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFacturaIDChanging(value);
					this.SendPropertyChanging();
					this._FacturaID = value;
					this.SendPropertyChanged("FacturaID");
					this.OnFacturaIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The Money column maps to decimal, and the setter uses decimal equality. So 10.0 and
		/// 10.00 count as the same value and raise no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaMontoOriginal", DbType="Money NOT NULL")]
		public decimal FacturaMontoOriginal
		{
			get
			{
				return this._FacturaMontoOriginal;
			}
			set
			{
				if ((this._FacturaMontoOriginal != value))
				{
					this.OnFacturaMontoOriginalChanging(value);
					this.SendPropertyChanging();
					this._FacturaMontoOriginal = value;
					this.SendPropertyChanged("FacturaMontoOriginal");
					this.OnFacturaMontoOriginalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaMontoNuevo", DbType="Money NOT NULL")]
		public decimal FacturaMontoNuevo
		{
			get
			{
				return this._FacturaMontoNuevo;
			}
			set
			{
				if ((this._FacturaMontoNuevo != value))
				{
					this.OnFacturaMontoNuevoChanging(value);
					this.SendPropertyChanging();
					this._FacturaMontoNuevo = value;
					this.SendPropertyChanged("FacturaMontoNuevo");
					this.OnFacturaMontoNuevoChanged();
				}
			}
		}
		
		/// <summary>
		/// DateTime inequality compares ticks only. Assigning the same instant with a different
		/// Kind is treated as no change.
		/// </summary>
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
					this.OnFechaChanging(value);
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
					this.OnFechaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransaccionID", DbType="Int")]
		public System.Nullable<int> TransaccionID
		{
			get
			{
				return this._TransaccionID;
			}
			set
			{
				// Lifted nullable comparison: null to null is no change, while null to 5 or 5 to
				// null is a change and goes on to the loaded-reference check.
				if ((this._TransaccionID != value))
				{
					if (this._Transaccion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTransaccionIDChanging(value);
					this.SendPropertyChanging();
					this._TransaccionID = value;
					this.SendPropertyChanged("TransaccionID");
					this.OnTransaccionIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PagoID", DbType="Int NOT NULL")]
		public int PagoID
		{
			get
			{
				return this._PagoID;
			}
			set
			{
				if ((this._PagoID != value))
				{
					// Pago follows the same rule, and the PagoID column is not nullable, so a row
					// always carries some integer here, 0 if never set.
					if (this._Pago.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnPagoIDChanging(value);
					this.SendPropertyChanging();
					this._PagoID = value;
					this.SendPropertyChanged("PagoID");
					this.OnPagoIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				if ((this._Descripcion != value))
				{
					this.OnDescripcionChanging(value);
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
					this.OnDescripcionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Mudanza_DetalleMudanza", Storage="_DetalleMudanzas", ThisKey="ID", OtherKey="MudanzaID")]
		public EntitySet<DetalleMudanza> DetalleMudanzas
		{
			get
			{
				return this._DetalleMudanzas;
			}
			set
			{
				// Assign replaces the set's contents with the given items instead of swapping the
				// field. The attach and detach callbacks run for the rows that are added and
				// removed.
				this._DetalleMudanzas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Transaccion_Mudanza", Storage="_Transaccion", ThisKey="TransaccionID", OtherKey="ID", IsForeignKey=true)]
		public Transaccion Transaccion
		{
			get
			{
				return this._Transaccion.Entity;
			}
			set
			{
				// Example: switching from Transaccion T1 to T2 clears the reference, removes this
				// row from T1.Mudanzas, stores T2, adds this row to T2.Mudanzas and copies T2.ID
				// into the key. Clearing the reference first means that a callback setting
				// Transaccion to null finds nothing left to change.
				Transaccion previousValue = this._Transaccion.Entity;
				if (((previousValue != value) 
							|| (this._Transaccion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Transaccion.Entity = null;
						previousValue.Mudanzas.Remove(this);
					}
					this._Transaccion.Entity = value;
					if ((value != null))
					{
						value.Mudanzas.Add(this);
						this._TransaccionID = value.ID;
					}
					else
					{
						this._TransaccionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Transaccion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pago_Mudanza", Storage="_Pago", ThisKey="PagoID", OtherKey="ID", IsForeignKey=true)]
		public Pago Pago
		{
			get
			{
				return this._Pago.Entity;
			}
			set
			{
				Pago previousValue = this._Pago.Entity;
				if (((previousValue != value) 
							|| (this._Pago.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Pago.Entity = null;
						previousValue.Mudanzas.Remove(this);
					}
					this._Pago.Entity = value;
					if ((value != null))
					{
						value.Mudanzas.Add(this);
						this._PagoID = value.ID;
					}
					else
					{
						// PagoID is not nullable, so clearing Pago leaves the key at 0 instead of
						// null.
						this._PagoID = default(int);
					}
					this.SendPropertyChanged("Pago");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_Mudanza", Storage="_Usuario", ThisKey="UsuarioID", OtherKey="ID", IsForeignKey=true)]
		public Usuario Usuario
		{
			get
			{
				return this._Usuario.Entity;
			}
			set
			{
				Usuario previousValue = this._Usuario.Entity;
				if (((previousValue != value) 
							|| (this._Usuario.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Usuario.Entity = null;
						previousValue.Mudanzas.Remove(this);
					}
					this._Usuario.Entity = value;
					if ((value != null))
					{
						value.Mudanzas.Add(this);
						this._UsuarioID = value.ID;
					}
					else
					{
						this._UsuarioID = default(int);
					}
					this.SendPropertyChanged("Usuario");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_Mudanza", Storage="_Factura", ThisKey="FacturaID", OtherKey="ID", IsForeignKey=true)]
		public Factura Factura
		{
			get
			{
				return this._Factura.Entity;
			}
			set
			{
				Factura previousValue = this._Factura.Entity;
				// The guard compares object references. Assigning the same loaded Factura again
				// does nothing, but any other instance, even one with the same ID, is treated as a
				// change.
				if (((previousValue != value) 
							|| (this._Factura.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Factura.Entity = null;
						previousValue.Mudanzas.Remove(this);
					}
					this._Factura.Entity = value;
					if ((value != null))
					{
						value.Mudanzas.Add(this);
						this._FacturaID = value.ID;
					}
					else
					{
						this._FacturaID = default(int);
					}
					this.SendPropertyChanged("Factura");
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
		/// Runs when a DetalleMudanza is added to DetalleMudanzas. PropertyChanging on this parent
		/// is raised first, then the child's Mudanza reference is pointed at this row.
		/// </summary>
		private void attach_DetalleMudanzas(DetalleMudanza entity)
		{
			this.SendPropertyChanging();
			entity.Mudanza = this;
		}
		
		/// <summary>
		/// Runs when a DetalleMudanza leaves the collection. After notifying listeners on this
		/// parent, it clears the child's Mudanza reference.
		/// </summary>
		private void detach_DetalleMudanzas(DetalleMudanza entity)
		{
			this.SendPropertyChanging();
			entity.Mudanza = null;
		}
	}
}
#pragma warning restore 1591
