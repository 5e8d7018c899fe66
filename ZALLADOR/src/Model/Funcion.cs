/*
 * Maps one row of the dbo.Funcion table through LINQ to SQL attributes. Plain columns sit beside
 * thirteen child collections, which are EntitySets keyed back to this row's ID. Seven parent
 * references are EntityRefs, each paired with a key column. Child collections stay consistent
 * through attach and detach handlers that point each added or removed child's Funcion property at
 * this object or at null. Parent reference setters keep the key column in step with the referenced
 * object, and four of them also update the parent's Funcions collection. Once a reference is
 * loaded or assigned, its key column can no longer be set directly; changes must go through the
 * reference property.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Funcion")]
	public class Funcion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument object with an empty name serves every changing notification from
		/// this class, including those raised from the attach and detach handlers.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _StatusID;
		
		private int _ProductoraID;
		
		private int _ComisionMaxima;
		
		/// <summary>
		/// Text key of the TimeZone reference, limited to 10 characters by the column. Clearing the
		/// reference sets it to null rather than 0.
		/// </summary>
		private string _TimeZoneID;
		
		private int _CantidadMaximaEntradas;
		
		/// <summary>
		/// Nullable, so an absent value reads as null, while CantidadMaximaEntradas is NOT NULL and
		/// always holds a number.
		/// </summary>
		private System.Nullable<int> _CantidadMaximaEntradasTaquilla;
		
		private System.Nullable<int> _ComisionMinima;
		
		private int _DistribucionID;
		
		private int _EventoID;
		
		private System.DateTime _Fecha;
		
		private System.Nullable<System.DateTime> _FechaFinVentaCanales;
		
		private System.DateTime _FechaFinVentaDisponibilidad;
		
		private System.Nullable<bool> _FuncionAbonada;
		
		private bool _Gratuito;
		
		private System.DateTime _LastModified;
		
		private bool _VentaPorCanales;
		
		/// <summary>
		/// Nullable key of the Empresa reference, so a Funcion may exist without one. Clearing the
		/// reference sets this back to null.
		/// </summary>
		private System.Nullable<int> _EmpresaID;
		
		private decimal _PorcentajeImpuestoMunicipal;
		
		private string _NombreOpcional;
		
		private string _Extra;
		
		private System.Nullable<int> _MerchantID;
		
		private string _encKey;
		
		private int _Numero;
		
		private System.Nullable<int> _TipoDesglose;
		
		private bool _VentaPorTaquilla;
		
		/// <summary>
		/// Child collections. Each one is created once in the constructor with its handlers and is
		/// never replaced, only refilled.
		/// </summary>
		private EntitySet<DetalleRegistro> _DetalleRegistros;
		
		private EntitySet<FacturaFuncion> _FacturaFuncions;
		
		private EntitySet<FuncionSuscripcion> _FuncionSuscripcions;
		
		private EntitySet<DetalleMudanza> _DetalleMudanzas;
		
		private EntitySet<CodeFuncion> _CodeFuncions;
		
		private EntitySet<TicketFuncionesHijo> _TicketFuncionesHijos;
		
		private EntitySet<PuestosCandado> _PuestosCandados;
		
		private EntitySet<TicketFuncionAcceso> _TicketFuncionAccesos;
		
		private EntitySet<CodigoAccesoMultipleAcceso> _CodigoAccesoMultipleAccesos;
		
		private EntitySet<FuncionAbonadoFuncion> _FuncionAbonadoFuncions;
		
		private EntitySet<CodigoTicketFuncion> _CodigoTicketFuncions;
		
		private EntitySet<Bloqueado> _Bloqueados;
		
		private EntitySet<Disponibilidad> _Disponibilidads;
		
		/// <summary>
		/// Parent references. While in the default state they report no loaded or assigned value,
		/// which leaves their key columns free to be set directly.
		/// </summary>
		private EntityRef<Status> _Status;
		
		private EntityRef<Productora> _Productora;
		
		private EntityRef<Comision> _Comision;
		
		private EntityRef<TimeZone> _TimeZone;
		
		private EntityRef<Evento> _Evento;
		
		private EntityRef<Distribucion> _Distribucion;
		
		private EntityRef<Empresa> _Empresa;
		
		/// <summary>
		/// Every EntitySet receives an add handler and a remove handler from this class. Adding a
		/// child to a collection therefore also sets the child's Funcion, and removing one clears
		/// it.
		/// </summary>
		public Funcion()
		{
			this._DetalleRegistros = new EntitySet<DetalleRegistro>(new Action<DetalleRegistro>(this.attach_DetalleRegistros), new Action<DetalleRegistro>(this.detach_DetalleRegistros));
			this._FacturaFuncions = new EntitySet<FacturaFuncion>(new Action<FacturaFuncion>(this.attach_FacturaFuncions), new Action<FacturaFuncion>(this.detach_FacturaFuncions));
			this._FuncionSuscripcions = new EntitySet<FuncionSuscripcion>(new Action<FuncionSuscripcion>(this.attach_FuncionSuscripcions), new Action<FuncionSuscripcion>(this.detach_FuncionSuscripcions));
			this._DetalleMudanzas = new EntitySet<DetalleMudanza>(new Action<DetalleMudanza>(this.attach_DetalleMudanzas), new Action<DetalleMudanza>(this.detach_DetalleMudanzas));
			this._CodeFuncions = new EntitySet<CodeFuncion>(new Action<CodeFuncion>(this.attach_CodeFuncions), new Action<CodeFuncion>(this.detach_CodeFuncions));
			this._TicketFuncionesHijos = new EntitySet<TicketFuncionesHijo>(new Action<TicketFuncionesHijo>(this.attach_TicketFuncionesHijos), new Action<TicketFuncionesHijo>(this.detach_TicketFuncionesHijos));
			this._PuestosCandados = new EntitySet<PuestosCandado>(new Action<PuestosCandado>(this.attach_PuestosCandados), new Action<PuestosCandado>(this.detach_PuestosCandados));
			this._TicketFuncionAccesos = new EntitySet<TicketFuncionAcceso>(new Action<TicketFuncionAcceso>(this.attach_TicketFuncionAccesos), new Action<TicketFuncionAcceso>(this.detach_TicketFuncionAccesos));
			this._CodigoAccesoMultipleAccesos = new EntitySet<CodigoAccesoMultipleAcceso>(new Action<CodigoAccesoMultipleAcceso>(this.attach_CodigoAccesoMultipleAccesos), new Action<CodigoAccesoMultipleAcceso>(this.detach_CodigoAccesoMultipleAccesos));
			this._FuncionAbonadoFuncions = new EntitySet<FuncionAbonadoFuncion>(new Action<FuncionAbonadoFuncion>(this.attach_FuncionAbonadoFuncions), new Action<FuncionAbonadoFuncion>(this.detach_FuncionAbonadoFuncions));
			this._CodigoTicketFuncions = new EntitySet<CodigoTicketFuncion>(new Action<CodigoTicketFuncion>(this.attach_CodigoTicketFuncions), new Action<CodigoTicketFuncion>(this.detach_CodigoTicketFuncions));
			this._Bloqueados = new EntitySet<Bloqueado>(new Action<Bloqueado>(this.attach_Bloqueados), new Action<Bloqueado>(this.detach_Bloqueados));
			this._Disponibilidads = new EntitySet<Disponibilidad>(new Action<Disponibilidad>(this.attach_Disponibilidads), new Action<Disponibilidad>(this.detach_Disponibilidads));
			// Default EntityRefs are empty and neither loaded nor assigned. The key setters rely
			// on this state to allow raw key assignment on a fresh object.
			this._Status = default(EntityRef<Status>);
			this._Productora = default(EntityRef<Productora>);
			this._Comision = default(EntityRef<Comision>);
			this._TimeZone = default(EntityRef<TimeZone>);
			this._Evento = default(EntityRef<Evento>);
			this._Distribucion = default(EntityRef<Distribucion>);
			this._Empresa = default(EntityRef<Empresa>);
		}
		
		/// <summary>
		/// The database assigns this key on insert, and AutoSync.OnInsert writes it back here. The
		/// child collections join on it through their own key columns.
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
					// Once Status has been loaded or assigned, the key may only change through
					// that reference. For example, after Status is set to an object with ID 3,
					// setting StatusID to 4 throws, while setting it to 3 matches the stored value
					// and does nothing.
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
					if (this._Productora.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProductoraID = value;
					this.SendPropertyChanged("ProductoraID");
				}
			}
		}
		
		/// <summary>
		/// ComisionMaxima doubles as the key of the Comision reference, as the association further
		/// down declares. Changing it therefore changes which Comision row this Funcion points at.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionMaxima", DbType="Int NOT NULL")]
		public int ComisionMaxima
		{
			get
			{
				return this._ComisionMaxima;
			}
			set
			{
				if ((this._ComisionMaxima != value))
				{
					// Same rule as for StatusID: once Comision is loaded or assigned, this number
					// is frozen except through the Comision property, which rewrites it.
					if (this._Comision.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ComisionMaxima = value;
					this.SendPropertyChanged("ComisionMaxima");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZoneID", DbType="VarChar(10)")]
		public string TimeZoneID
		{
			get
			{
				return this._TimeZoneID;
			}
			set
			{
				if ((this._TimeZoneID != value))
				{
					// The guard follows the same rule as the integer keys. String comparison by
					// value means re-assigning the same ID text does not trip it.
					if (this._TimeZone.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TimeZoneID = value;
					this.SendPropertyChanged("TimeZoneID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaximaEntradas", DbType="Int NOT NULL")]
		public int CantidadMaximaEntradas
		{
			get
			{
				return this._CantidadMaximaEntradas;
			}
			set
			{
				if ((this._CantidadMaximaEntradas != value))
				{
					this.SendPropertyChanging();
					this._CantidadMaximaEntradas = value;
					this.SendPropertyChanged("CantidadMaximaEntradas");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadMaximaEntradasTaquilla", DbType="Int")]
		public System.Nullable<int> CantidadMaximaEntradasTaquilla
		{
			get
			{
				return this._CantidadMaximaEntradasTaquilla;
			}
			set
			{
				if ((this._CantidadMaximaEntradasTaquilla != value))
				{
					this.SendPropertyChanging();
					this._CantidadMaximaEntradasTaquilla = value;
					this.SendPropertyChanged("CantidadMaximaEntradasTaquilla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionMinima", DbType="Int")]
		public System.Nullable<int> ComisionMinima
		{
			get
			{
				return this._ComisionMinima;
			}
			set
			{
				if ((this._ComisionMinima != value))
				{
					this.SendPropertyChanging();
					this._ComisionMinima = value;
					this.SendPropertyChanged("ComisionMinima");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DistribucionID", DbType="Int NOT NULL")]
		public int DistribucionID
		{
			get
			{
				return this._DistribucionID;
			}
			set
			{
				if ((this._DistribucionID != value))
				{
					if (this._Distribucion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DistribucionID = value;
					this.SendPropertyChanged("DistribucionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoID", DbType="Int NOT NULL")]
		public int EventoID
		{
			get
			{
				return this._EventoID;
			}
			set
			{
				if ((this._EventoID != value))
				{
					if (this._Evento.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EventoID = value;
					this.SendPropertyChanged("EventoID");
				}
			}
		}
		
		/// <summary>
		/// A new Funcion starts with DateTime's default value here. That value lies below the range
		/// of the SQL DateTime column type, so this field must be set before the row is inserted.
		/// The same applies to FechaFinVentaDisponibilidad and LastModified.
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
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
				}
			}
		}
		
		/// <summary>
		/// Nullable, unlike FechaFinVentaDisponibilidad, so null is a valid stored state for this
		/// limit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFinVentaCanales", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaFinVentaCanales
		{
			get
			{
				return this._FechaFinVentaCanales;
			}
			set
			{
				if ((this._FechaFinVentaCanales != value))
				{
					this.SendPropertyChanging();
					this._FechaFinVentaCanales = value;
					this.SendPropertyChanged("FechaFinVentaCanales");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFinVentaDisponibilidad", DbType="DateTime NOT NULL")]
		public System.DateTime FechaFinVentaDisponibilidad
		{
			get
			{
				return this._FechaFinVentaDisponibilidad;
			}
			set
			{
				if ((this._FechaFinVentaDisponibilidad != value))
				{
					this.SendPropertyChanging();
					this._FechaFinVentaDisponibilidad = value;
					this.SendPropertyChanged("FechaFinVentaDisponibilidad");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionAbonada", DbType="Bit")]
		public System.Nullable<bool> FuncionAbonada
		{
			get
			{
				return this._FuncionAbonada;
			}
			set
			{
				if ((this._FuncionAbonada != value))
				{
					this.SendPropertyChanging();
					this._FuncionAbonada = value;
					this.SendPropertyChanged("FuncionAbonada");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Gratuito", DbType="Bit NOT NULL")]
		public bool Gratuito
		{
			get
			{
				return this._Gratuito;
			}
			set
			{
				if ((this._Gratuito != value))
				{
					this.SendPropertyChanging();
					this._Gratuito = value;
					this.SendPropertyChanged("Gratuito");
				}
			}
		}
		
		/// <summary>
		/// Not nullable here, so it always holds a value, and a new object starts at DateTime's
		/// default.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastModified", DbType="DateTime NOT NULL")]
		public System.DateTime LastModified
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmpresaID", DbType="Int")]
		public System.Nullable<int> EmpresaID
		{
			get
			{
				return this._EmpresaID;
			}
			set
			{
				if ((this._EmpresaID != value))
				{
					// The nullable key follows the same guard. Comparison of nullable ints treats
					// null against null as equal, so clearing an already null key raises nothing
					// even when Empresa is loaded.
					if (this._Empresa.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EmpresaID = value;
					this.SendPropertyChanged("EmpresaID");
				}
			}
		}
		
		/// <summary>
		/// The column keeps two decimal places. Decimal equality ignores trailing zeros, so
		/// assigning 5.00 over 5.0 raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PorcentajeImpuestoMunicipal", DbType="Decimal(18,2) NOT NULL")]
		public decimal PorcentajeImpuestoMunicipal
		{
			get
			{
				return this._PorcentajeImpuestoMunicipal;
			}
			set
			{
				if ((this._PorcentajeImpuestoMunicipal != value))
				{
					this.SendPropertyChanging();
					this._PorcentajeImpuestoMunicipal = value;
					this.SendPropertyChanged("PorcentajeImpuestoMunicipal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreOpcional", DbType="VarChar(MAX)")]
		public string NombreOpcional
		{
			get
			{
				return this._NombreOpcional;
			}
			set
			{
				if ((this._NombreOpcional != value))
				{
					this.SendPropertyChanging();
					this._NombreOpcional = value;
					this.SendPropertyChanged("NombreOpcional");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Extra", DbType="VarChar(MAX)")]
		public string Extra
		{
			get
			{
				return this._Extra;
			}
			set
			{
				if ((this._Extra != value))
				{
					this.SendPropertyChanging();
					this._Extra = value;
					this.SendPropertyChanged("Extra");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MerchantID", DbType="Int")]
		public System.Nullable<int> MerchantID
		{
			get
			{
				return this._MerchantID;
			}
			set
			{
				if ((this._MerchantID != value))
				{
					this.SendPropertyChanging();
					this._MerchantID = value;
					this.SendPropertyChanged("MerchantID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_encKey", DbType="VarChar(MAX)")]
		public string encKey
		{
			get
			{
				return this._encKey;
			}
			set
			{
				if ((this._encKey != value))
				{
					this.SendPropertyChanging();
					this._encKey = value;
					this.SendPropertyChanged("encKey");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Numero", DbType="Int NOT NULL")]
		public int Numero
		{
			get
			{
				return this._Numero;
			}
			set
			{
				if ((this._Numero != value))
				{
					this.SendPropertyChanging();
					this._Numero = value;
					this.SendPropertyChanged("Numero");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoDesglose", DbType="Int")]
		public System.Nullable<int> TipoDesglose
		{
			get
			{
				return this._TipoDesglose;
			}
			set
			{
				if ((this._TipoDesglose != value))
				{
					this.SendPropertyChanging();
					this._TipoDesglose = value;
					this.SendPropertyChanged("TipoDesglose");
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
		/// ThisKey names this row's ID and OtherKey names the child's FuncionID. Children whose
		/// FuncionID equals this ID belong to the set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_DetalleRegistro", Storage="_DetalleRegistros", ThisKey="ID", OtherKey="FuncionID")]
		public EntitySet<DetalleRegistro> DetalleRegistros
		{
			get
			{
				return this._DetalleRegistros;
			}
			set
			{
				// Assign refills the existing EntitySet instead of replacing the field. The add
				// and remove handlers wired in the constructor therefore stay in effect for the
				// new contents.
				this._DetalleRegistros.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_FacturaFuncion", Storage="_FacturaFuncions", ThisKey="ID", OtherKey="FuncionID")]
		public EntitySet<FacturaFuncion> FacturaFuncions
		{
			get
			{
				return this._FacturaFuncions;
			}
			set
			{
				this._FacturaFuncions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_FuncionSuscripcion", Storage="_FuncionSuscripcions", ThisKey="ID", OtherKey="FuncionID")]
		public EntitySet<FuncionSuscripcion> FuncionSuscripcions
		{
			get
			{
				return this._FuncionSuscripcions;
			}
			set
			{
				this._FuncionSuscripcions.Assign(value);
			}
		}
		
		/// <summary>
		/// This collection joins on the child's FuncionNuevaID column, not a FuncionID column like
		/// most of the other sets.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_DetalleMudanza", Storage="_DetalleMudanzas", ThisKey="ID", OtherKey="FuncionNuevaID")]
		public EntitySet<DetalleMudanza> DetalleMudanzas
		{
			get
			{
				return this._DetalleMudanzas;
			}
			set
			{
				this._DetalleMudanzas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_CodeFuncion", Storage="_CodeFuncions", ThisKey="ID", OtherKey="FuncionID")]
		public EntitySet<CodeFuncion> CodeFuncions
		{
			get
			{
				return this._CodeFuncions;
			}
			set
			{
				this._CodeFuncions.Assign(value);
			}
		}
		
		/// <summary>
		/// The child's key column here is spelled FuncionId. The association matches on that exact
		/// name.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_TicketFuncionesHijo", Storage="_TicketFuncionesHijos", ThisKey="ID", OtherKey="FuncionId")]
		public EntitySet<TicketFuncionesHijo> TicketFuncionesHijos
		{
			get
			{
				return this._TicketFuncionesHijos;
			}
			set
			{
				this._TicketFuncionesHijos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_PuestosCandado", Storage="_PuestosCandados", ThisKey="ID", OtherKey="FuncionID")]
		public EntitySet<PuestosCandado> PuestosCandados
		{
			get
			{
				return this._PuestosCandados;
			}
			set
			{
				this._PuestosCandados.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_TicketFuncionAcceso", Storage="_TicketFuncionAccesos", ThisKey="ID", OtherKey="FuncionID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_CodigoAccesoMultipleAcceso", Storage="_CodigoAccesoMultipleAccesos", ThisKey="ID", OtherKey="FuncionID")]
		public EntitySet<CodigoAccesoMultipleAcceso> CodigoAccesoMultipleAccesos
		{
			get
			{
				return this._CodigoAccesoMultipleAccesos;
			}
			set
			{
				this._CodigoAccesoMultipleAccesos.Assign(value);
			}
		}
		
		/// <summary>
		/// Joins on the child's FuncionAbonadoId column, so it holds the rows in which this Funcion
		/// appears under that key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_FuncionAbonadoFuncion", Storage="_FuncionAbonadoFuncions", ThisKey="ID", OtherKey="FuncionAbonadoId")]
		public EntitySet<FuncionAbonadoFuncion> FuncionAbonadoFuncions
		{
			get
			{
				return this._FuncionAbonadoFuncions;
			}
			set
			{
				this._FuncionAbonadoFuncions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_CodigoTicketFuncion", Storage="_CodigoTicketFuncions", ThisKey="ID", OtherKey="FuncionID")]
		public EntitySet<CodigoTicketFuncion> CodigoTicketFuncions
		{
			get
			{
				return this._CodigoTicketFuncions;
			}
			set
			{
				this._CodigoTicketFuncions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_Bloqueado", Storage="_Bloqueados", ThisKey="ID", OtherKey="FuncionID")]
		public EntitySet<Bloqueado> Bloqueados
		{
			get
			{
				return this._Bloqueados;
			}
			set
			{
				this._Bloqueados.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_Disponibilidad", Storage="_Disponibilidads", ThisKey="ID", OtherKey="FuncionID")]
		public EntitySet<Disponibilidad> Disponibilidads
		{
			get
			{
				return this._Disponibilidads;
			}
			set
			{
				this._Disponibilidads.Assign(value);
			}
		}
		
		/// <summary>
		/// The reference setter keeps three things in step: the EntityRef, the StatusID key and the
		/// parent's Funcions collection. The notifications bracket all three updates.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Funcion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				// Reading Entity may trigger a deferred load of the current Status before the
				// comparison.
				Status previousValue = this._Status.Entity;
				// The second test lets a null assignment still run on an object whose reference
				// was never loaded or assigned. The key is reset to 0 and the reference becomes
				// assigned, which also enables the StatusID guard.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so any re-entrant assignment of
						// this property during Remove sees a null reference equal to null and
						// returns without repeating the removal.
						this._Status.Entity = null;
						previousValue.Funcions.Remove(this);
					}
					// The new reference is stored before Add. If adding re-enters this setter with
					// the same value, the equality test stops it.
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Funcions.Add(this);
						// The key is copied from the parent, so an unsaved parent whose ID is
						// still 0 leaves StatusID at 0 until its own key is known.
						this._StatusID = value.ID;
					}
					else
					{
						// Clearing the reference writes 0 into the NOT NULL key rather than null,
						// because StatusID is a plain int.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_Funcion", Storage="_Productora", ThisKey="ProductoraID", OtherKey="ID", IsForeignKey=true)]
		public Productora Productora
		{
			get
			{
				return this._Productora.Entity;
			}
			set
			{
				Productora previousValue = this._Productora.Entity;
				if (((previousValue != value) 
							|| (this._Productora.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Productora.Entity = null;
						previousValue.Funcions.Remove(this);
					}
					this._Productora.Entity = value;
					if ((value != null))
					{
						value.Funcions.Add(this);
						this._ProductoraID = value.ID;
					}
					else
					{
						this._ProductoraID = default(int);
					}
					this.SendPropertyChanged("Productora");
				}
			}
		}
		
		/// <summary>
		/// Joins ComisionMaxima to Comision's ID and follows the same order of steps as Status. A
		/// Comision with ID 7 writes 7 into ComisionMaxima.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_Funcion", Storage="_Comision", ThisKey="ComisionMaxima", OtherKey="ID", IsForeignKey=true)]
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
						this._Comision.Entity = null;
						previousValue.Funcions.Remove(this);
					}
					this._Comision.Entity = value;
					if ((value != null))
					{
						value.Funcions.Add(this);
						this._ComisionMaxima = value.ID;
					}
					else
					{
						this._ComisionMaxima = default(int);
					}
					this.SendPropertyChanged("Comision");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_Funcion", Storage="_TimeZone", ThisKey="TimeZoneID", OtherKey="ID", IsForeignKey=true)]
		public TimeZone TimeZone
		{
			get
			{
				return this._TimeZone.Entity;
			}
			set
			{
				TimeZone previousValue = this._TimeZone.Entity;
				if (((previousValue != value) 
							|| (this._TimeZone.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TimeZone.Entity = null;
						previousValue.Funcions.Remove(this);
					}
					this._TimeZone.Entity = value;
					if ((value != null))
					{
						value.Funcions.Add(this);
						this._TimeZoneID = value.ID;
					}
					else
					{
						// Clearing writes null, the default for the string key, instead of 0.
						this._TimeZoneID = default(string);
					}
					this.SendPropertyChanged("TimeZone");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Evento_Funcion", Storage="_Evento", ThisKey="EventoID", OtherKey="ID", IsForeignKey=true)]
		public Evento Evento
		{
			get
			{
				return this._Evento.Entity;
			}
			set
			{
				// Reads the current Evento, possibly loading it, so the equality test compares
				// against the real parent.
				Evento previousValue = this._Evento.Entity;
				if (((previousValue != value) 
							|| (this._Evento.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Only the EntityRef and EventoID change in this setter. No collection on the
					// Evento object is updated here, unlike the Status, Productora, Comision and
					// TimeZone setters.
					this._Evento.Entity = value;
					if ((value != null))
					{
						this._EventoID = value.ID;
					}
					else
					{
						this._EventoID = default(int);
					}
					this.SendPropertyChanged("Evento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Distribucion_Funcion", Storage="_Distribucion", ThisKey="DistribucionID", OtherKey="ID", IsForeignKey=true)]
		public Distribucion Distribucion
		{
			get
			{
				return this._Distribucion.Entity;
			}
			set
			{
				Distribucion previousValue = this._Distribucion.Entity;
				if (((previousValue != value) 
							|| (this._Distribucion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Like Evento, this setter touches only the reference and DistribucionID,
					// leaving any collection on Distribucion as it was.
					this._Distribucion.Entity = value;
					if ((value != null))
					{
						this._DistribucionID = value.ID;
					}
					else
					{
						this._DistribucionID = default(int);
					}
					this.SendPropertyChanged("Distribucion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Empresa_Funcion", Storage="_Empresa", ThisKey="EmpresaID", OtherKey="ID", IsForeignKey=true)]
		public Empresa Empresa
		{
			get
			{
				return this._Empresa.Entity;
			}
			set
			{
				Empresa previousValue = this._Empresa.Entity;
				if (((previousValue != value) 
							|| (this._Empresa.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Empresa.Entity = value;
					if ((value != null))
					{
						this._EmpresaID = value.ID;
					}
					else
					{
						// Because EmpresaID is nullable, clearing the reference stores null, so a
						// saved row records no Empresa instead of a key of 0.
						this._EmpresaID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Empresa");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called at the start of every setter and of every attach and detach handler, always
		/// before any field changes. A tracking DataContext can thus capture the original values
		/// first.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raised only after the new value is stored, so a listener reading the property sees the
		/// updated value.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a child is added to DetalleRegistros. Setting the child's Funcion to this
		/// object gives it this ID as its key, linking it for the next submit.
		/// </summary>
		private void attach_DetalleRegistros(DetalleRegistro entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		/// <summary>
		/// Runs when a child leaves the set. Setting its Funcion to null detaches it from this row,
		/// and the child's own setter decides what its key becomes.
		/// </summary>
		private void detach_DetalleRegistros(DetalleRegistro entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		private void attach_FacturaFuncions(FacturaFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_FacturaFuncions(FacturaFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		private void attach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		/// <summary>
		/// The child's Funcion property here is the one that joins on FuncionNuevaID, matching the
		/// association declared on DetalleMudanzas.
		/// </summary>
		private void attach_DetalleMudanzas(DetalleMudanza entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_DetalleMudanzas(DetalleMudanza entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		private void attach_CodeFuncions(CodeFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_CodeFuncions(CodeFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		private void attach_TicketFuncionesHijos(TicketFuncionesHijo entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_TicketFuncionesHijos(TicketFuncionesHijo entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		private void attach_PuestosCandados(PuestosCandado entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_PuestosCandados(PuestosCandado entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		private void attach_TicketFuncionAccesos(TicketFuncionAcceso entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_TicketFuncionAccesos(TicketFuncionAcceso entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		private void attach_CodigoAccesoMultipleAccesos(CodigoAccesoMultipleAcceso entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_CodigoAccesoMultipleAccesos(CodigoAccesoMultipleAcceso entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		/// <summary>
		/// Adding a child to FuncionAbonadoFuncions points its Funcion at this object, which
		/// corresponds to its FuncionAbonadoId key.
		/// </summary>
		private void attach_FuncionAbonadoFuncions(FuncionAbonadoFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_FuncionAbonadoFuncions(FuncionAbonadoFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		private void attach_CodigoTicketFuncions(CodigoTicketFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_CodigoTicketFuncions(CodigoTicketFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		private void attach_Bloqueados(Bloqueado entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		private void detach_Bloqueados(Bloqueado entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
		
		/// <summary>
		/// Last of the handler pairs. Each pair differs from the others only in the child type and
		/// the collection it serves.
		/// </summary>
		private void attach_Disponibilidads(Disponibilidad entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = this;
		}
		
		/// <summary>
		/// Removing a Disponibilidad from the set nulls its Funcion. Nothing here deletes the child
		/// row itself.
		/// </summary>
		private void detach_Disponibilidads(Disponibilidad entity)
		{
			this.SendPropertyChanging();
			entity.Funcion = null;
		}
	}
}
