/*
 * Maps a row of dbo.Ticket for LINQ to SQL: price, commission and tax amounts, barcode strings,
 * access counters and dates, plus the keys of its FacturaFuncion, Puesto, Status and TipoEntrada.
 * Each of those four keys is paired with a navigation reference. Assigning the reference copies
 * its ID into the key, and changing the key directly is refused once the reference is loaded or
 * assigned. Three child collections keep each child's Ticket reference in step through attach and
 * detach handlers. Every real change is wrapped in PropertyChanging and PropertyChanged, so a
 * DataContext can track and update the row.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Ticket")]
	public class Ticket : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance serves every PropertyChanging event; its empty name tells
		/// listeners only that something is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Nullable foreign key: null means no FacturaFuncion is linked, and the reference setter
		/// writes null here when given null.
		/// </summary>
		private System.Nullable<int> _FacturaFuncionID;
		
		private System.Nullable<int> _PuestoID;
		
		/// <summary>
		/// Non-nullable key; assigning a null Status through the navigation property resets it to 0
		/// rather than null.
		/// </summary>
		private int _StatusID;
		
		private int _ID;
		
		private bool _Acceso;
		
		private int _CantidadAccesos;
		
		/// <summary>
		/// CierreID and RetiroProductorID are plain nullable ints with no reference guarding them
		/// in this class, so they can be set at any time.
		/// </summary>
		private System.Nullable<int> _CierreID;
		
		private string _CodigoBarra;
		
		private string _CodigoBarraCompuesto;
		
		private decimal _Comision;
		
		private decimal _ComisionIVA;
		
		private int _Correlativo;
		
		private System.Nullable<System.DateTime> _FechaAcceso;
		
		private System.DateTime _FechaVenta;
		
		private int _MaximaCantidadAccesos;
		
		private decimal _MontoIVA;
		
		private decimal _MontoImpuestoMunicipal;
		
		private decimal _Precio;
		
		private System.Nullable<int> _RetiroProductorID;
		
		private int _TipoEntradaID;
		
		private EntitySet<TicketFuncionesHijo> _TicketFuncionesHijos;
		
		private EntitySet<DisponibliddadSuscripcionEventoConsumidorTicket> _DisponibliddadSuscripcionEventoConsumidorTickets;
		
		private EntitySet<TicketFuncionAcceso> _TicketFuncionAccesos;
		
		private EntityRef<FacturaFuncion> _FacturaFuncion;
		
		private EntityRef<Puesto> _Puesto;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<TipoEntrada> _TipoEntrada;
		
		public Ticket()
		{
			// Each collection gets this ticket's attach and detach handlers, so Add sets the
			// child's Ticket to this ticket and Remove clears it.
			this._TicketFuncionesHijos = new EntitySet<TicketFuncionesHijo>(new Action<TicketFuncionesHijo>(this.attach_TicketFuncionesHijos), new Action<TicketFuncionesHijo>(this.detach_TicketFuncionesHijos));
			this._DisponibliddadSuscripcionEventoConsumidorTickets = new EntitySet<DisponibliddadSuscripcionEventoConsumidorTicket>(new Action<DisponibliddadSuscripcionEventoConsumidorTicket>(this.attach_DisponibliddadSuscripcionEventoConsumidorTickets), new Action<DisponibliddadSuscripcionEventoConsumidorTicket>(this.detach_DisponibliddadSuscripcionEventoConsumidorTickets));
			this._TicketFuncionAccesos = new EntitySet<TicketFuncionAcceso>(new Action<TicketFuncionAcceso>(this.attach_TicketFuncionAccesos), new Action<TicketFuncionAcceso>(this.detach_TicketFuncionAccesos));
			// Default EntityRefs start empty and unloaded, which lets the key setters accept
			// values until a reference is assigned or loaded.
			this._FacturaFuncion = default(EntityRef<FacturaFuncion>);
			this._Puesto = default(EntityRef<Puesto>);
			this._Status = default(EntityRef<Status>);
			this._TipoEntrada = default(EntityRef<TipoEntrada>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaFuncionID", DbType="Int")]
		public System.Nullable<int> FacturaFuncionID
		{
			get
			{
				return this._FacturaFuncionID;
			}
			set
			{
				if ((this._FacturaFuncionID != value))
				{
					// Once FacturaFuncion is loaded or assigned, the key may change only through
					// that reference; this throw keeps the key and the object from disagreeing.
					// Assigning the current value returns before this check.
					if (this._FacturaFuncion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FacturaFuncionID = value;
					this.SendPropertyChanged("FacturaFuncionID");
				}
			}
		}
		
		/// <summary>
		/// Null when no Puesto is linked. Like FacturaFuncionID, it is guarded against changes once
		/// the reference exists.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuestoID", DbType="Int")]
		public System.Nullable<int> PuestoID
		{
			get
			{
				return this._PuestoID;
			}
			set
			{
				if ((this._PuestoID != value))
				{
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
		/// Same guard as the other keys: after Status is loaded or assigned, setting a different
		/// StatusID throws, so change Status instead.
		/// </summary>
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
		
		/// <summary>
		/// Identity generated by the database and copied back after insert; the three child
		/// associations use it as their join key.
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
		
		/// <summary>
		/// Bit NOT NULL flag; a new ticket starts as false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Acceso", DbType="Bit NOT NULL")]
		public bool Acceso
		{
			get
			{
				return this._Acceso;
			}
			set
			{
				if ((this._Acceso != value))
				{
					this.SendPropertyChanging();
					this._Acceso = value;
					this.SendPropertyChanged("Acceso");
				}
			}
		}
		
		/// <summary>
		/// Any int is accepted; nothing here compares it with MaximaCantidadAccesos, and only
		/// change notifications run.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadAccesos", DbType="Int NOT NULL")]
		public int CantidadAccesos
		{
			get
			{
				return this._CantidadAccesos;
			}
			set
			{
				if ((this._CantidadAccesos != value))
				{
					this.SendPropertyChanging();
					this._CantidadAccesos = value;
					this.SendPropertyChanged("CantidadAccesos");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CierreID", DbType="Int")]
		public System.Nullable<int> CierreID
		{
			get
			{
				return this._CierreID;
			}
			set
			{
				if ((this._CierreID != value))
				{
					this.SendPropertyChanging();
					this._CierreID = value;
					this.SendPropertyChanged("CierreID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodigoBarra", DbType="VarChar(MAX)")]
		public string CodigoBarra
		{
			get
			{
				return this._CodigoBarra;
			}
			set
			{
				if ((this._CodigoBarra != value))
				{
					this.SendPropertyChanging();
					this._CodigoBarra = value;
					this.SendPropertyChanged("CodigoBarra");
				}
			}
		}
		
		/// <summary>
		/// Stored separately from CodigoBarra; this class derives neither from the other, so each
		/// is set on its own.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodigoBarraCompuesto", DbType="VarChar(MAX)")]
		public string CodigoBarraCompuesto
		{
			get
			{
				return this._CodigoBarraCompuesto;
			}
			set
			{
				if ((this._CodigoBarraCompuesto != value))
				{
					this.SendPropertyChanging();
					this._CodigoBarraCompuesto = value;
					this.SendPropertyChanged("CodigoBarraCompuesto");
				}
			}
		}
		
		/// <summary>
		/// Decimal(18,2): the column keeps two decimal places, so a value with more fractional
		/// digits is not stored exactly as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comision", DbType="Decimal(18,2) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionIVA", DbType="Decimal(18,2) NOT NULL")]
		public decimal ComisionIVA
		{
			get
			{
				return this._ComisionIVA;
			}
			set
			{
				if ((this._ComisionIVA != value))
				{
					this.SendPropertyChanging();
					this._ComisionIVA = value;
					this.SendPropertyChanged("ComisionIVA");
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL with no generation attribute, so unlike ID it is not filled by the database
		/// on insert; a new ticket holds 0 until set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Correlativo", DbType="Int NOT NULL")]
		public int Correlativo
		{
			get
			{
				return this._Correlativo;
			}
			set
			{
				if ((this._Correlativo != value))
				{
					this.SendPropertyChanging();
					this._Correlativo = value;
					this.SendPropertyChanged("Correlativo");
				}
			}
		}
		
		/// <summary>
		/// Null while no access time is recorded; the nullable != comparison treats null to null as
		/// no change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaAcceso", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaAcceso
		{
			get
			{
				return this._FechaAcceso;
			}
			set
			{
				if ((this._FechaAcceso != value))
				{
					this.SendPropertyChanging();
					this._FechaAcceso = value;
					this.SendPropertyChanged("FechaAcceso");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL DateTime. The default DateTime value is below SQL Server's datetime range, so
		/// set it before inserting.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaVenta", DbType="DateTime NOT NULL")]
		public System.DateTime FechaVenta
		{
			get
			{
				return this._FechaVenta;
			}
			set
			{
				if ((this._FechaVenta != value))
				{
					this.SendPropertyChanging();
					this._FechaVenta = value;
					this.SendPropertyChanged("FechaVenta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaximaCantidadAccesos", DbType="Int NOT NULL")]
		public int MaximaCantidadAccesos
		{
			get
			{
				return this._MaximaCantidadAccesos;
			}
			set
			{
				if ((this._MaximaCantidadAccesos != value))
				{
					this.SendPropertyChanging();
					this._MaximaCantidadAccesos = value;
					this.SendPropertyChanged("MaximaCantidadAccesos");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoIVA", DbType="Decimal(18,2) NOT NULL")]
		public decimal MontoIVA
		{
			get
			{
				return this._MontoIVA;
			}
			set
			{
				if ((this._MontoIVA != value))
				{
					this.SendPropertyChanging();
					this._MontoIVA = value;
					this.SendPropertyChanged("MontoIVA");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RetiroProductorID", DbType="Int")]
		public System.Nullable<int> RetiroProductorID
		{
			get
			{
				return this._RetiroProductorID;
			}
			set
			{
				if ((this._RetiroProductorID != value))
				{
					this.SendPropertyChanging();
					this._RetiroProductorID = value;
					this.SendPropertyChanged("RetiroProductorID");
				}
			}
		}
		
		/// <summary>
		/// Guarded like the other keys: once TipoEntrada is loaded or assigned, change TipoEntrada
		/// itself instead.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoEntradaID", DbType="Int NOT NULL")]
		public int TipoEntradaID
		{
			get
			{
				return this._TipoEntradaID;
			}
			set
			{
				if ((this._TipoEntradaID != value))
				{
					if (this._TipoEntrada.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TipoEntradaID = value;
					this.SendPropertyChanged("TipoEntradaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Ticket_TicketFuncionesHijo", Storage="_TicketFuncionesHijos", ThisKey="ID", OtherKey="TicketId")]
		public EntitySet<TicketFuncionesHijo> TicketFuncionesHijos
		{
			get
			{
				return this._TicketFuncionesHijos;
			}
			set
			{
				// Assign swaps the contents of the existing EntitySet, so the attach and detach
				// handlers from the constructor stay in effect.
				this._TicketFuncionesHijos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Ticket_DisponibliddadSuscripcionEventoConsumidorTicket", Storage="_DisponibliddadSuscripcionEventoConsumidorTickets", ThisKey="ID", OtherKey="TicketID")]
		public EntitySet<DisponibliddadSuscripcionEventoConsumidorTicket> DisponibliddadSuscripcionEventoConsumidorTickets
		{
			get
			{
				return this._DisponibliddadSuscripcionEventoConsumidorTickets;
			}
			set
			{
				this._DisponibliddadSuscripcionEventoConsumidorTickets.Assign(value);
			}
		}
		
		/// <summary>
		/// A child belongs here when its TicketID equals this ticket's ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Ticket_TicketFuncionAcceso", Storage="_TicketFuncionAccesos", ThisKey="ID", OtherKey="TicketID")]
		public EntitySet<TicketFuncionAcceso> TicketFuncionAccesos
		{
			get
			{
				return this._TicketFuncionAccesos;
			}
			set
			{
				this._TicketFuncionAccesos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FacturaFuncion_Ticket", Storage="_FacturaFuncion", ThisKey="FacturaFuncionID", OtherKey="ID", IsForeignKey=true)]
		public FacturaFuncion FacturaFuncion
		{
			get
			{
				return this._FacturaFuncion.Entity;
			}
			set
			{
				// Reading Entity can trigger a deferred load. The second condition lets the first
				// assignment through even when it matches the current null, which marks the
				// reference as assigned.
				FacturaFuncion previousValue = this._FacturaFuncion.Entity;
				if (((previousValue != value) 
							|| (this._FacturaFuncion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before this ticket is removed from the old
						// FacturaFuncion's Tickets. If that removal sets this property to null,
						// the check above finds nothing to change and the setter does not recurse.
						this._FacturaFuncion.Entity = null;
						previousValue.Tickets.Remove(this);
					}
					this._FacturaFuncion.Entity = value;
					if ((value != null))
					{
						// Written to the field, not the FacturaFuncionID property, because that
						// setter throws once a reference is assigned. Example: assigning a
						// FacturaFuncion with ID 15 makes FacturaFuncionID 15, and assigning null
						// makes it null.
						value.Tickets.Add(this);
						this._FacturaFuncionID = value.ID;
					}
					else
					{
						this._FacturaFuncionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("FacturaFuncion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_Ticket", Storage="_Puesto", ThisKey="PuestoID", OtherKey="ID", IsForeignKey=true)]
		public Puesto Puesto
		{
			get
			{
				return this._Puesto.Entity;
			}
			set
			{
				Puesto previousValue = this._Puesto.Entity;
				// Same unlink-then-link sequence as FacturaFuncion: the old Puesto loses this
				// ticket from Tickets, the new one gains it, and PuestoID follows the new Puesto's
				// ID or becomes null.
				if (((previousValue != value) 
							|| (this._Puesto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Puesto.Entity = null;
						previousValue.Tickets.Remove(this);
					}
					this._Puesto.Entity = value;
					if ((value != null))
					{
						value.Tickets.Add(this);
						this._PuestoID = value.ID;
					}
					else
					{
						this._PuestoID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Puesto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Ticket", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					// Status follows the same order: clear, remove from the old Status's Tickets,
					// set, then add to the new Status's Tickets.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.Tickets.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Tickets.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						// StatusID is a non-nullable int, so clearing Status leaves it at 0
						// instead of null.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoEntrada_Ticket", Storage="_TipoEntrada", ThisKey="TipoEntradaID", OtherKey="ID", IsForeignKey=true)]
		public TipoEntrada TipoEntrada
		{
			get
			{
				return this._TipoEntrada.Entity;
			}
			set
			{
				TipoEntrada previousValue = this._TipoEntrada.Entity;
				if (((previousValue != value) 
							|| (this._TipoEntrada.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Unlike the other references, no Tickets collection on TipoEntrada is
					// updated; only this side's reference and TipoEntradaID change.
					this._TipoEntrada.Entity = value;
					if ((value != null))
					{
						this._TipoEntradaID = value.ID;
					}
					else
					{
						// Null resets TipoEntradaID to 0.
						this._TipoEntradaID = default(int);
					}
					this.SendPropertyChanged("TipoEntrada");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before every write, so a subscribed tracker can copy original values while they
		/// are still unchanged.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new args with the property name. For navigation properties the name is the
		/// reference, not its key, even though both changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Invoked by the TicketFuncionesHijos EntitySet on Add. PropertyChanging is raised first
		/// so this ticket is recorded as changing before the child's Ticket is set.
		/// </summary>
		private void attach_TicketFuncionesHijos(TicketFuncionesHijo entity)
		{
			this.SendPropertyChanging();
			entity.Ticket = this;
		}
		
		/// <summary>
		/// Invoked on Remove; it sets the child's Ticket to null, which is how removal from the
		/// collection reaches the child row.
		/// </summary>
		private void detach_TicketFuncionesHijos(TicketFuncionesHijo entity)
		{
			this.SendPropertyChanging();
			entity.Ticket = null;
		}
		
		/// <summary>
		/// Same attach pattern for the DisponibliddadSuscripcionEventoConsumidorTicket children.
		/// </summary>
		private void attach_DisponibliddadSuscripcionEventoConsumidorTickets(DisponibliddadSuscripcionEventoConsumidorTicket entity)
		{
			this.SendPropertyChanging();
			entity.Ticket = this;
		}
		
		private void detach_DisponibliddadSuscripcionEventoConsumidorTickets(DisponibliddadSuscripcionEventoConsumidorTicket entity)
		{
			this.SendPropertyChanging();
			entity.Ticket = null;
		}
		
		private void attach_TicketFuncionAccesos(TicketFuncionAcceso entity)
		{
			this.SendPropertyChanging();
			entity.Ticket = this;
		}
		
		/// <summary>
		/// Clears the TicketFuncionAcceso's Ticket when it leaves the collection.
		/// </summary>
		private void detach_TicketFuncionAccesos(TicketFuncionAcceso entity)
		{
			this.SendPropertyChanging();
			entity.Ticket = null;
		}
	}
}
