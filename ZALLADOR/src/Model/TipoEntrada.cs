/*
 * Maps dbo.TipoEntrada rows for LINQ to SQL. Each object holds prices, sale dates, sale-channel
 * flags and five foreign keys. It exposes the related Status, Etapa, two Comision references and
 * FormatoBoleto, plus the PuestoMudanzas whose TipoEntradaNuevoID points at this row. Each foreign
 * key is held twice, as a raw ID field and as an EntityRef. Once the EntityRef is loaded or
 * assigned, the ID setter refuses changes and the association setter becomes the only way to move
 * the key. The Status, Etapa and Comision setters also keep the parent's TipoEntradas collection
 * in step.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TipoEntrada")]
	public class TipoEntrada : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared event args with an empty property name, reused by every PropertyChanging raise so
		/// that no change allocates.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _StatusID;
		
		private int _EtapaID;
		
		/// <summary>
		/// Nullable because ComisionID, AbonadoID, ComisionWebID and CuponeraID map to Int columns
		/// without NOT NULL, and null is stored as SQL NULL.
		/// </summary>
		private System.Nullable<int> _ComisionID;
		
		private System.Nullable<int> _AbonadoID;
		
		private bool _AjustarPrecioAutomatico;
		
		private int _CantidadCuponeras;
		
		private System.Nullable<int> _ComisionWebID;
		
		private System.Nullable<int> _CuponeraID;
		
		private bool _EsCortesia;
		
		private bool _EsEspecial;
		
		private bool _Estandard;
		
		private bool _ExcentoIVA;
		
		private System.Nullable<System.DateTime> _FechaFinVenta;
		
		private System.DateTime _FechaInicioVenta;
		
		private int _FormatoBoletoID;
		
		private bool _ImprimirPorFiscal;
		
		private System.Nullable<System.DateTime> _LastModified;
		
		private string _Nombre;
		
		private decimal _Precio;
		
		private decimal _PrecioDolares;
		
		private bool _VentaCuponera;
		
		private bool _VentaPorCanales;
		
		private bool _VentaPorTaquilla;
		
		/// <summary>
		/// Child rows reached through the TipoEntrada_PuestoMudanza association. The set is created
		/// once in the constructor and afterwards only refilled through Assign, never replaced.
		/// </summary>
		private EntitySet<PuestoMudanza> _PuestoMudanzas;
		
		/// <summary>
		/// Each EntityRef starts empty, so HasLoadedOrAssignedValue stays false until the related
		/// object is loaded or set. The matching ID setter checks that flag.
		/// </summary>
		private EntityRef<Status> _Status;
		
		private EntityRef<Etapa> _Etapa;
		
		private EntityRef<Comision> _Comision;
		
		/// <summary>
		/// The second Comision reference, keyed by ComisionWebID rather than ComisionID.
		/// </summary>
		private EntityRef<Comision> _Comision1;
		
		private EntityRef<FormatoBoleto> _FormatoBoleto;
		
		public TipoEntrada()
		{
			// The two callbacks run whenever a PuestoMudanza is added to or removed from the set,
			// including through Assign, so each child's own TipoEntrada follows the collection.
			this._PuestoMudanzas = new EntitySet<PuestoMudanza>(new Action<PuestoMudanza>(this.attach_PuestoMudanzas), new Action<PuestoMudanza>(this.detach_PuestoMudanzas));
			// default gives an unloaded, unassigned reference, which leaves every foreign-key ID
			// free to be set directly on a new object.
			this._Status = default(EntityRef<Status>);
			this._Etapa = default(EntityRef<Etapa>);
			this._Comision = default(EntityRef<Comision>);
			this._Comision1 = default(EntityRef<Comision>);
			this._FormatoBoleto = default(EntityRef<FormatoBoleto>);
		}
		
		/// <summary>
		/// Identity key filled in by the database on insert and copied back by AutoSync.
		/// PuestoMudanzas joins on this value.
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
					// Reached only when the ID actually changes, so rewriting the same ID never
					// throws. If Status is already loaded or assigned, it throws so the key and
					// the reference cannot disagree. Assign Status instead, which writes _StatusID
					// itself.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EtapaID", DbType="Int NOT NULL")]
		public int EtapaID
		{
			get
			{
				return this._EtapaID;
			}
			set
			{
				if ((this._EtapaID != value))
				{
					// Same guard as StatusID: once Etapa is loaded or assigned, the key can move
					// only through the Etapa property.
					if (this._Etapa.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EtapaID = value;
					this.SendPropertyChanged("EtapaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionID", DbType="Int")]
		public System.Nullable<int> ComisionID
		{
			get
			{
				return this._ComisionID;
			}
			set
			{
				if ((this._ComisionID != value))
				{
					// Same guard against Comision. Going from a value to null counts as a change,
					// so it also throws while Comision is loaded.
					if (this._Comision.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ComisionID = value;
					this.SendPropertyChanged("ComisionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AbonadoID", DbType="Int")]
		public System.Nullable<int> AbonadoID
		{
			get
			{
				return this._AbonadoID;
			}
			set
			{
				// AbonadoID has no association in this class, so no guard applies and any value,
				// null included, is accepted.
				if ((this._AbonadoID != value))
				{
					this.SendPropertyChanging();
					this._AbonadoID = value;
					this.SendPropertyChanged("AbonadoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AjustarPrecioAutomatico", DbType="Bit NOT NULL")]
		public bool AjustarPrecioAutomatico
		{
			get
			{
				return this._AjustarPrecioAutomatico;
			}
			set
			{
				if ((this._AjustarPrecioAutomatico != value))
				{
					this.SendPropertyChanging();
					this._AjustarPrecioAutomatico = value;
					this.SendPropertyChanged("AjustarPrecioAutomatico");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadCuponeras", DbType="Int NOT NULL")]
		public int CantidadCuponeras
		{
			get
			{
				return this._CantidadCuponeras;
			}
			set
			{
				if ((this._CantidadCuponeras != value))
				{
					this.SendPropertyChanging();
					this._CantidadCuponeras = value;
					this.SendPropertyChanged("CantidadCuponeras");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionWebID", DbType="Int")]
		public System.Nullable<int> ComisionWebID
		{
			get
			{
				return this._ComisionWebID;
			}
			set
			{
				if ((this._ComisionWebID != value))
				{
					// Guarded by _Comision1, not _Comision, because ComisionWebID is the key
					// behind the Comision1 reference.
					if (this._Comision1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ComisionWebID = value;
					this.SendPropertyChanged("ComisionWebID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CuponeraID", DbType="Int")]
		public System.Nullable<int> CuponeraID
		{
			get
			{
				return this._CuponeraID;
			}
			set
			{
				// Like AbonadoID, CuponeraID has no association here and is written without a
				// guard.
				if ((this._CuponeraID != value))
				{
					this.SendPropertyChanging();
					this._CuponeraID = value;
					this.SendPropertyChanged("CuponeraID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EsCortesia", DbType="Bit NOT NULL")]
		public bool EsCortesia
		{
			get
			{
				return this._EsCortesia;
			}
			set
			{
				if ((this._EsCortesia != value))
				{
					this.SendPropertyChanging();
					this._EsCortesia = value;
					this.SendPropertyChanged("EsCortesia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EsEspecial", DbType="Bit NOT NULL")]
		public bool EsEspecial
		{
			get
			{
				return this._EsEspecial;
			}
			set
			{
				if ((this._EsEspecial != value))
				{
					this.SendPropertyChanging();
					this._EsEspecial = value;
					this.SendPropertyChanged("EsEspecial");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Estandard", DbType="Bit NOT NULL")]
		public bool Estandard
		{
			get
			{
				return this._Estandard;
			}
			set
			{
				if ((this._Estandard != value))
				{
					this.SendPropertyChanging();
					this._Estandard = value;
					this.SendPropertyChanged("Estandard");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExcentoIVA", DbType="Bit NOT NULL")]
		public bool ExcentoIVA
		{
			get
			{
				return this._ExcentoIVA;
			}
			set
			{
				if ((this._ExcentoIVA != value))
				{
					this.SendPropertyChanging();
					this._ExcentoIVA = value;
					this.SendPropertyChanged("ExcentoIVA");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFinVenta", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaFinVenta
		{
			get
			{
				return this._FechaFinVenta;
			}
			set
			{
				// Nullable != is lifted: null against null counts as equal and raises nothing,
				// while null against a date counts as a change.
				if ((this._FechaFinVenta != value))
				{
					this.SendPropertyChanging();
					this._FechaFinVenta = value;
					this.SendPropertyChanged("FechaFinVenta");
				}
			}
		}
		
		/// <summary>
		/// Unlike FechaFinVenta, the start of sale is required, so a new object carries DateTime's
		/// default until it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaInicioVenta", DbType="DateTime NOT NULL")]
		public System.DateTime FechaInicioVenta
		{
			get
			{
				return this._FechaInicioVenta;
			}
			set
			{
				if ((this._FechaInicioVenta != value))
				{
					this.SendPropertyChanging();
					this._FechaInicioVenta = value;
					this.SendPropertyChanged("FechaInicioVenta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FormatoBoletoID", DbType="Int NOT NULL")]
		public int FormatoBoletoID
		{
			get
			{
				return this._FormatoBoletoID;
			}
			set
			{
				if ((this._FormatoBoletoID != value))
				{
					// Same guard, against the FormatoBoleto reference.
					if (this._FormatoBoleto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FormatoBoletoID = value;
					this.SendPropertyChanged("FormatoBoletoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImprimirPorFiscal", DbType="Bit NOT NULL")]
		public bool ImprimirPorFiscal
		{
			get
			{
				return this._ImprimirPorFiscal;
			}
			set
			{
				if ((this._ImprimirPorFiscal != value))
				{
					this.SendPropertyChanging();
					this._ImprimirPorFiscal = value;
					this.SendPropertyChanged("ImprimirPorFiscal");
				}
			}
		}
		
		/// <summary>
		/// Plain nullable column; nothing in this class sets it, so callers must write it
		/// themselves.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastModified", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastModified
		{
			get
			{
				return this._LastModified;
			}
			set
			{
				if ((this._LastModified != value))
				{
					this.SendPropertyChanging();
					this._LastModified = value;
					this.SendPropertyChanged("LastModified");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(MAX)")]
		public string Nombre
		{
			get
			{
				return this._Nombre;
			}
			set
			{
				if ((this._Nombre != value))
				{
					this.SendPropertyChanging();
					this._Nombre = value;
					this.SendPropertyChanged("Nombre");
				}
			}
		}
		
		/// <summary>
		/// Both price columns are Decimal(18,2) NOT NULL, so the database keeps two decimal places
		/// and accepts no null price.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Precio", DbType="Decimal(18,2) NOT NULL")]
		public decimal Precio
		{
			get
			{
				return this._Precio;
			}
			set
			{
				if ((this._Precio != value))
				{
					this.SendPropertyChanging();
					this._Precio = value;
					this.SendPropertyChanged("Precio");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrecioDolares", DbType="Decimal(18,2) NOT NULL")]
		public decimal PrecioDolares
		{
			get
			{
				return this._PrecioDolares;
			}
			set
			{
				if ((this._PrecioDolares != value))
				{
					this.SendPropertyChanging();
					this._PrecioDolares = value;
					this.SendPropertyChanged("PrecioDolares");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VentaCuponera", DbType="Bit NOT NULL")]
		public bool VentaCuponera
		{
			get
			{
				return this._VentaCuponera;
			}
			set
			{
				if ((this._VentaCuponera != value))
				{
					this.SendPropertyChanging();
					this._VentaCuponera = value;
					this.SendPropertyChanged("VentaCuponera");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VentaPorCanales", DbType="Bit NOT NULL")]
		public bool VentaPorCanales
		{
			get
			{
				return this._VentaPorCanales;
			}
			set
			{
				if ((this._VentaPorCanales != value))
				{
					this.SendPropertyChanging();
					this._VentaPorCanales = value;
					this.SendPropertyChanged("VentaPorCanales");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VentaPorTaquilla", DbType="Bit NOT NULL")]
		public bool VentaPorTaquilla
		{
			get
			{
				return this._VentaPorTaquilla;
			}
			set
			{
				if ((this._VentaPorTaquilla != value))
				{
					this.SendPropertyChanging();
					this._VentaPorTaquilla = value;
					this.SendPropertyChanged("VentaPorTaquilla");
				}
			}
		}
		
		/// <summary>
		/// The set holds the PuestoMudanza rows whose TipoEntradaNuevoID equals this object's ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoEntrada_PuestoMudanza", Storage="_PuestoMudanzas", ThisKey="ID", OtherKey="TipoEntradaNuevoID")]
		public EntitySet<PuestoMudanza> PuestoMudanzas
		{
			get
			{
				return this._PuestoMudanzas;
			}
			set
			{
				// Assign replaces the set's contents with the given items, so the detach and
				// attach callbacks run for the items that leave and enter.
				this._PuestoMudanzas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_TipoEntrada", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Also proceeds when the reference was never loaded or assigned. A first
				// assignment of null therefore still runs: it marks the reference as assigned and
				// sets StatusID to 0, after which the StatusID setter throws on changes.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove, so that if the old parent's collection calls back
						// into this setter, previous and new values are both null and the call
						// does nothing.
						this._Status.Entity = null;
						previousValue.TipoEntradas.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						// The new parent's collection gains this object, and its ID is then
						// written straight into _StatusID, bypassing the StatusID guard. Example:
						// assigning a Status with ID 5 adds this object to its TipoEntradas and
						// sets StatusID to 5, with one change notice for Status.
						value.TipoEntradas.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						// A null Status resets the key to default(int), which is 0.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Etapa_TipoEntrada", Storage="_Etapa", ThisKey="EtapaID", OtherKey="ID", IsForeignKey=true)]
		public Etapa Etapa
		{
			get
			{
				return this._Etapa.Entity;
			}
			set
			{
				Etapa previousValue = this._Etapa.Entity;
				if (((previousValue != value) 
							|| (this._Etapa.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Same steps as Status: unlink from the old Etapa's TipoEntradas, link into
					// the new one, then copy its ID into _EtapaID.
					if ((previousValue != null))
					{
						this._Etapa.Entity = null;
						previousValue.TipoEntradas.Remove(this);
					}
					this._Etapa.Entity = value;
					if ((value != null))
					{
						value.TipoEntradas.Add(this);
						this._EtapaID = value.ID;
					}
					else
					{
						this._EtapaID = default(int);
					}
					this.SendPropertyChanged("Etapa");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_TipoEntrada", Storage="_Comision", ThisKey="ComisionID", OtherKey="ID", IsForeignKey=true)]
		public Comision Comision
		{
			get
			{
				return this._Comision.Entity;
			}
			set
			{
				Comision previousValue = this._Comision.Entity;
				if (((previousValue != value) 
							|| (this._Comision.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Same unlink-then-relink order as Status, so a callback from the old
						// Comision's collection finds the reference already null.
						this._Comision.Entity = null;
						previousValue.TipoEntradas.Remove(this);
					}
					this._Comision.Entity = value;
					if ((value != null))
					{
						value.TipoEntradas.Add(this);
						this._ComisionID = value.ID;
					}
					else
					{
						// Clearing Comision sets ComisionID back to null, which the Int column
						// accepts.
						this._ComisionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Comision");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_TipoEntrada1", Storage="_Comision1", ThisKey="ComisionWebID", OtherKey="ID", IsForeignKey=true)]
		public Comision Comision1
		{
			get
			{
				return this._Comision1.Entity;
			}
			set
			{
				Comision previousValue = this._Comision1.Entity;
				if (((previousValue != value) 
							|| (this._Comision1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Unlike Comision, this setter touches no collection on either Comision; only
					// the reference and ComisionWebID change. Example: assigning a Comision with
					// ID 7 sets ComisionWebID to 7, and assigning null sets it to null.
					this._Comision1.Entity = value;
					if ((value != null))
					{
						this._ComisionWebID = value.ID;
					}
					else
					{
						this._ComisionWebID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Comision1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FormatoBoleto_TipoEntrada", Storage="_FormatoBoleto", ThisKey="FormatoBoletoID", OtherKey="ID", IsForeignKey=true)]
		public FormatoBoleto FormatoBoleto
		{
			get
			{
				return this._FormatoBoleto.Entity;
			}
			set
			{
				FormatoBoleto previousValue = this._FormatoBoleto.Entity;
				if (((previousValue != value) 
							|| (this._FormatoBoleto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Like Comision1, only the reference and FormatoBoletoID are updated. No
					// FormatoBoleto collection is touched, and null resets the key to 0.
					this._FormatoBoleto.Entity = value;
					if ((value != null))
					{
						this._FormatoBoletoID = value.ID;
					}
					else
					{
						this._FormatoBoletoID = default(int);
					}
					this.SendPropertyChanged("FormatoBoleto");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Every setter and both PuestoMudanzas callbacks call this before changing anything, so a
		/// tracker can capture the prior state.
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
		
		/// <summary>
		/// Runs when a PuestoMudanza enters PuestoMudanzas. It first raises PropertyChanging on
		/// this object, then points the child's TipoEntrada here so both sides agree.
		/// </summary>
		private void attach_PuestoMudanzas(PuestoMudanza entity)
		{
			this.SendPropertyChanging();
			entity.TipoEntrada = this;
		}
		
		/// <summary>
		/// Runs when a child leaves the set: after the same PropertyChanging notice, it sets the
		/// child's TipoEntrada to null.
		/// </summary>
		private void detach_PuestoMudanzas(PuestoMudanza entity)
		{
			this.SendPropertyChanging();
			entity.TipoEntrada = null;
		}
	}
}
