/*
 * Maps a row of dbo.Factura to an entity whose scalar setters raise PropertyChanging before and
 * PropertyChanged after each real change. Six child collections are EntitySets that match each
 * child's FacturaID against this ID. Their attach and detach callbacks point a child's Factura
 * reference at this invoice, or clear it, as items enter or leave. The Canal reference is paired
 * with CanalID, which cannot be set directly once Canal holds a value. The database assigns ID on
 * insert.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Factura")]
	public class Factura : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Single shared changing-args instance, reused because the property name is always empty.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		/// <summary>
		/// Nullable flag; null is distinct from false, since the Bit column allows null.
		/// </summary>
		private System.Nullable<bool> _AplicaUSD;
		
		private System.Nullable<int> _CanalID;
		
		private System.Nullable<System.DateTime> _CanjeFecha;
		
		private string _EmailCliente;
		
		/// <summary>
		/// Bit NOT NULL, so unlike AplicaUSD this is a plain bool and a new instance starts as
		/// false.
		/// </summary>
		private bool _Impresa;
		
		/// <summary>
		/// The nullable decimals here map to Decimal(18,2) columns that allow null, while the
		/// non-nullable decimals map to NOT NULL columns and start at 0 on a new instance.
		/// </summary>
		private System.Nullable<decimal> _MontoConversionUSD;
		
		private decimal _MontoIGTFComision;
		
		private decimal _MontoIGTFTickets;
		
		private decimal _MontoIGTFTotalFactura;
		
		private decimal _MontoIVATotal;
		
		private decimal _MontoImpuestoMunicipal;
		
		private decimal _MontoTotal;
		
		private System.Nullable<decimal> _MontoTotalComision;
		
		private System.Nullable<decimal> _MontoTotalComisionIVA;
		
		private decimal _MontoTotalUSD;
		
		private string _NombreCliente;
		
		/// <summary>
		/// UsuarioID is a plain column with no reference property beside it, so setting it never
		/// throws and links nothing.
		/// </summary>
		private System.Nullable<int> _UsuarioID;
		
		/// <summary>
		/// Each child set is created in the constructor with its attach and detach callbacks, and
		/// is never null afterwards.
		/// </summary>
		private EntitySet<FacturaFuncion> _FacturaFuncions;
		
		private EntitySet<Mudanza> _Mudanzas;
		
		private EntitySet<Donacion> _Donacions;
		
		private EntitySet<FacturaSuscripcion> _FacturaSuscripcions;
		
		private EntitySet<TransaccionFacturaDigital> _TransaccionFacturaDigitals;
		
		private EntitySet<FacturaPago> _FacturaPagos;
		
		/// <summary>
		/// Starts empty, so CanalID stays freely settable until Canal is loaded or assigned.
		/// </summary>
		private EntityRef<Canal> _Canal;
		
		public Factura()
		{
			// EntitySet invokes the first callback when an item is added and the second when one
			// is removed. Both are methods of this instance, so the sets are built here, because a
			// field initializer cannot refer to this.
			this._FacturaFuncions = new EntitySet<FacturaFuncion>(new Action<FacturaFuncion>(this.attach_FacturaFuncions), new Action<FacturaFuncion>(this.detach_FacturaFuncions));
			this._Mudanzas = new EntitySet<Mudanza>(new Action<Mudanza>(this.attach_Mudanzas), new Action<Mudanza>(this.detach_Mudanzas));
			this._Donacions = new EntitySet<Donacion>(new Action<Donacion>(this.attach_Donacions), new Action<Donacion>(this.detach_Donacions));
			this._FacturaSuscripcions = new EntitySet<FacturaSuscripcion>(new Action<FacturaSuscripcion>(this.attach_FacturaSuscripcions), new Action<FacturaSuscripcion>(this.detach_FacturaSuscripcions));
			this._TransaccionFacturaDigitals = new EntitySet<TransaccionFacturaDigital>(new Action<TransaccionFacturaDigital>(this.attach_TransaccionFacturaDigitals), new Action<TransaccionFacturaDigital>(this.detach_TransaccionFacturaDigitals));
			this._FacturaPagos = new EntitySet<FacturaPago>(new Action<FacturaPago>(this.attach_FacturaPagos), new Action<FacturaPago>(this.detach_FacturaPagos));
			this._Canal = default(EntityRef<Canal>);
		}
		
		/// <summary>
		/// Identity key generated by the database; AutoSync.OnInsert copies it back after insert,
		/// and the six child associations match their FacturaID against it.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AplicaUSD", DbType="Bit")]
		public System.Nullable<bool> AplicaUSD
		{
			get
			{
				return this._AplicaUSD;
			}
			set
			{
				if ((this._AplicaUSD != value))
				{
					this.SendPropertyChanging();
					this._AplicaUSD = value;
					this.SendPropertyChanged("AplicaUSD");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanalID", DbType="Int")]
		public System.Nullable<int> CanalID
		{
			get
			{
				return this._CanalID;
			}
			set
			{
				if ((this._CanalID != value))
				{
					// Throws once Canal has been loaded or assigned, so the key cannot drift from
					// the reference; change Canal instead.
					if (this._Canal.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CanalID = value;
					this.SendPropertyChanged("CanalID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CanjeFecha", DbType="DateTime")]
		public System.Nullable<System.DateTime> CanjeFecha
		{
			get
			{
				return this._CanjeFecha;
			}
			set
			{
				if ((this._CanjeFecha != value))
				{
					this.SendPropertyChanging();
					this._CanjeFecha = value;
					this.SendPropertyChanged("CanjeFecha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailCliente", DbType="VarChar(MAX)")]
		public string EmailCliente
		{
			get
			{
				return this._EmailCliente;
			}
			set
			{
				if ((this._EmailCliente != value))
				{
					this.SendPropertyChanging();
					this._EmailCliente = value;
					this.SendPropertyChanged("EmailCliente");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Impresa", DbType="Bit NOT NULL")]
		public bool Impresa
		{
			get
			{
				return this._Impresa;
			}
			set
			{
				// Equal values return early, so reassigning the same value raises no events; every
				// scalar setter in this class follows this check.
				if ((this._Impresa != value))
				{
					this.SendPropertyChanging();
					this._Impresa = value;
					this.SendPropertyChanged("Impresa");
				}
			}
		}
		
		/// <summary>
		/// The column keeps two decimal places, so finer amounts set here are not kept as given
		/// once saved.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoConversionUSD", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> MontoConversionUSD
		{
			get
			{
				return this._MontoConversionUSD;
			}
			set
			{
				if ((this._MontoConversionUSD != value))
				{
					this.SendPropertyChanging();
					this._MontoConversionUSD = value;
					this.SendPropertyChanged("MontoConversionUSD");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoIGTFComision", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoIGTFComision
		{
			get
			{
				return this._MontoIGTFComision;
			}
			set
			{
				if ((this._MontoIGTFComision != value))
				{
					this.SendPropertyChanging();
					this._MontoIGTFComision = value;
					this.SendPropertyChanged("MontoIGTFComision");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoIGTFTickets", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoIGTFTickets
		{
			get
			{
				return this._MontoIGTFTickets;
			}
			set
			{
				if ((this._MontoIGTFTickets != value))
				{
					this.SendPropertyChanging();
					this._MontoIGTFTickets = value;
					this.SendPropertyChanged("MontoIGTFTickets");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoIGTFTotalFactura", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoIGTFTotalFactura
		{
			get
			{
				return this._MontoIGTFTotalFactura;
			}
			set
			{
				if ((this._MontoIGTFTotalFactura != value))
				{
					this.SendPropertyChanging();
					this._MontoIGTFTotalFactura = value;
					this.SendPropertyChanged("MontoIGTFTotalFactura");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoIVATotal", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoIVATotal
		{
			get
			{
				return this._MontoIVATotal;
			}
			set
			{
				if ((this._MontoIVATotal != value))
				{
					this.SendPropertyChanging();
					this._MontoIVATotal = value;
					this.SendPropertyChanged("MontoIVATotal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoImpuestoMunicipal", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoImpuestoMunicipal
		{
			get
			{
				return this._MontoImpuestoMunicipal;
			}
			set
			{
				if ((this._MontoImpuestoMunicipal != value))
				{
					this.SendPropertyChanging();
					this._MontoImpuestoMunicipal = value;
					this.SendPropertyChanged("MontoImpuestoMunicipal");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoTotalComision", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> MontoTotalComision
		{
			get
			{
				return this._MontoTotalComision;
			}
			set
			{
				if ((this._MontoTotalComision != value))
				{
					this.SendPropertyChanging();
					this._MontoTotalComision = value;
					this.SendPropertyChanged("MontoTotalComision");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoTotalComisionIVA", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> MontoTotalComisionIVA
		{
			get
			{
				return this._MontoTotalComisionIVA;
			}
			set
			{
				if ((this._MontoTotalComisionIVA != value))
				{
					this.SendPropertyChanging();
					this._MontoTotalComisionIVA = value;
					this.SendPropertyChanged("MontoTotalComisionIVA");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoTotalUSD", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoTotalUSD
		{
			get
			{
				return this._MontoTotalUSD;
			}
			set
			{
				if ((this._MontoTotalUSD != value))
				{
					this.SendPropertyChanging();
					this._MontoTotalUSD = value;
					this.SendPropertyChanged("MontoTotalUSD");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreCliente", DbType="VarChar(MAX)")]
		public string NombreCliente
		{
			get
			{
				return this._NombreCliente;
			}
			set
			{
				if ((this._NombreCliente != value))
				{
					this.SendPropertyChanging();
					this._NombreCliente = value;
					this.SendPropertyChanged("NombreCliente");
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
		
		/// <summary>
		/// Loads the FacturaFuncion rows whose FacturaID equals this ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_FacturaFuncion", Storage="_FacturaFuncions", ThisKey="ID", OtherKey="FacturaID")]
		public EntitySet<FacturaFuncion> FacturaFuncions
		{
			get
			{
				return this._FacturaFuncions;
			}
			set
			{
				// Assign replaces the set's contents with the given items but keeps the set
				// object, so the callbacks wired in the constructor stay in place; the other
				// collection setters below work the same way.
				this._FacturaFuncions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_Mudanza", Storage="_Mudanzas", ThisKey="ID", OtherKey="FacturaID")]
		public EntitySet<Mudanza> Mudanzas
		{
			get
			{
				return this._Mudanzas;
			}
			set
			{
				this._Mudanzas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_Donacion", Storage="_Donacions", ThisKey="ID", OtherKey="FacturaID")]
		public EntitySet<Donacion> Donacions
		{
			get
			{
				return this._Donacions;
			}
			set
			{
				this._Donacions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_FacturaSuscripcion", Storage="_FacturaSuscripcions", ThisKey="ID", OtherKey="FacturaID")]
		public EntitySet<FacturaSuscripcion> FacturaSuscripcions
		{
			get
			{
				return this._FacturaSuscripcions;
			}
			set
			{
				this._FacturaSuscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_TransaccionFacturaDigital", Storage="_TransaccionFacturaDigitals", ThisKey="ID", OtherKey="FacturaID")]
		public EntitySet<TransaccionFacturaDigital> TransaccionFacturaDigitals
		{
			get
			{
				return this._TransaccionFacturaDigitals;
			}
			set
			{
				this._TransaccionFacturaDigitals.Assign(value);
			}
		}
		
		/// <summary>
		/// FacturaPago children are matched on FacturaID against this ID, the same key every
		/// collection here uses.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_FacturaPago", Storage="_FacturaPagos", ThisKey="ID", OtherKey="FacturaID")]
		public EntitySet<FacturaPago> FacturaPagos
		{
			get
			{
				return this._FacturaPagos;
			}
			set
			{
				this._FacturaPagos.Assign(value);
			}
		}
		
		/// <summary>
		/// This association has no collection on Canal to update; the setter only keeps CanalID in
		/// step with the reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Canal_Factura", Storage="_Canal", ThisKey="CanalID", OtherKey="ID", IsForeignKey=true)]
		public Canal Canal
		{
			get
			{
				return this._Canal.Entity;
			}
			set
			{
				Canal previousValue = this._Canal.Entity;
				// Runs when the entity differs or Canal was never loaded or assigned; the latter
				// lets a first assignment of null still mark the reference as assigned, after
				// which CanalID cannot be set directly.
				if (((previousValue != value) 
							|| (this._Canal.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Canal.Entity = value;
					if ((value != null))
					{
						// Example: assigning a Canal whose ID is 3 writes 3 straight into the key
						// field, so listeners get a "Canal" change but no "CanalID" change;
						// assigning null clears the key to null.
						this._CanalID = value.ID;
					}
					else
					{
						this._CanalID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Canal");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Fires before every write, including from the attach and detach callbacks, so listeners
		/// see this invoice as about to change whenever a child joins or leaves a collection.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Creates new arguments per call with the changed property's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a FacturaFuncion is added to FacturaFuncions: it announces a change on this
		/// invoice, then points the child's Factura reference here so both sides agree.
		/// </summary>
		private void attach_FacturaFuncions(FacturaFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Factura = this;
		}
		
		/// <summary>
		/// Runs on removal from FacturaFuncions and clears the child's Factura reference; the
		/// remaining pairs below follow the same pattern for their own collections.
		/// </summary>
		private void detach_FacturaFuncions(FacturaFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Factura = null;
		}
		
		private void attach_Mudanzas(Mudanza entity)
		{
			this.SendPropertyChanging();
			entity.Factura = this;
		}
		
		private void detach_Mudanzas(Mudanza entity)
		{
			this.SendPropertyChanging();
			entity.Factura = null;
		}
		
		private void attach_Donacions(Donacion entity)
		{
			this.SendPropertyChanging();
			entity.Factura = this;
		}
		
		private void detach_Donacions(Donacion entity)
		{
			this.SendPropertyChanging();
			entity.Factura = null;
		}
		
		private void attach_FacturaSuscripcions(FacturaSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Factura = this;
		}
		
		private void detach_FacturaSuscripcions(FacturaSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Factura = null;
		}
		
		private void attach_TransaccionFacturaDigitals(TransaccionFacturaDigital entity)
		{
			this.SendPropertyChanging();
			entity.Factura = this;
		}
		
		private void detach_TransaccionFacturaDigitals(TransaccionFacturaDigital entity)
		{
			this.SendPropertyChanging();
			entity.Factura = null;
		}
		
		private void attach_FacturaPagos(FacturaPago entity)
		{
			this.SendPropertyChanging();
			entity.Factura = this;
		}
		
		private void detach_FacturaPagos(FacturaPago entity)
		{
			this.SendPropertyChanging();
			entity.Factura = null;
		}
	}
}
