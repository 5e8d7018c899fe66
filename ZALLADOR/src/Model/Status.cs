/*
 * Each instance stands for one Status row: ID and Descripcion are plain columns, and next to them
 * sit one EntitySet per child table and one EntityRef to a skin row. The constructor gives every
 * set a private attach and detach pair. Adding or removing a child runs that pair, which raises
 * PropertyChanging on this row and then rewrites the child's Status. The scalar setters and the
 * skin setter all keep one order: PropertyChanging, then the field write, then PropertyChanged
 * with the member's name. The two public constants both hold 1.
 */
namespace ZALLADOR.Model {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Maps the dbo.Status lookup table. Every association here is one status to many rows,
	/// matching this ID against each child's status column, except the single skin link.
	/// Implementing both change interfaces lets LINQ to SQL track edits from notifications instead
	/// of keeping a copy of every loaded row.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Status")]
	public class Status : INotifyPropertyChanging, INotifyPropertyChanged
	{
		// Estatus activo de un registro y de un evento (StatusID 1).
		public const int Activo = 1;
		/// <summary>
		/// Holds the same value as Activo, so a test against either constant picks the Status whose
		/// ID is 1. For example, an Evento whose StatusID is 1 is listed in that row's Eventos set.
		/// </summary>
		public const int Evento_Activo = 1;
		
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// this class raises. Listeners learn that something is about to change, never which
		/// member.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field for ID. The column attribute names it as Storage, so LINQ to SQL writes it
		/// directly when it materializes a row or syncs the identity after an insert. Neither path
		/// runs the setter or raises change events.
		/// </summary>
		private int _ID;
		
		/// <summary>
		/// Backing field for Descripcion, also named as Storage, so a loaded row gets its text
		/// without running the setter. On a new instance it stays null until something is assigned.
		/// </summary>
		private string _Descripcion;
		
		/// <summary>
		/// Created once in the constructor, and no code in this class replaces it. The public
		/// setter copies into it through Assign, so the callbacks bound here last for the
		/// instance's whole life. Every EntitySet field below follows the same rule.
		/// </summary>
		private EntitySet<Categoria> _Categorias;
		
		/// <summary>
		/// Holds the change-history rows whose StatusID equals this row's ID. Their attach and
		/// detach callbacks follow the same pattern as the one documented on attach_Categorias.
		/// </summary>
		private EntitySet<HistorialDeCambio> _HistorialDeCambios;
		
		private EntitySet<FacturaFuncion> _FacturaFuncions;
		
		private EntitySet<InformarProximaFuncion> _InformarProximaFuncions;
		
		private EntitySet<CompraCanal> _CompraCanals;
		
		/// <summary>
		/// Joined through the child member spelled statusID, not StatusID. The property's mapping
		/// below carries that spelling.
		/// </summary>
		private EntitySet<FuncionOrganizacionDonacion> _FuncionOrganizacionDonacions;
		
		private EntitySet<CodeFuncion> _CodeFuncions;
		
		private EntitySet<TipoPago> _TipoPagos;
		
		private EntitySet<GrupoSuscripcion> _GrupoSuscripcions;
		
		private EntitySet<FacturaSuscripcion> _FacturaSuscripcions;
		
		private EntitySet<EventoSuscripcion> _EventoSuscripcions;
		
		private EntitySet<FuncionSuscripcion> _FuncionSuscripcions;
		
		/// <summary>
		/// The child type is the lowercase suscripcion. The field, property and callbacks keep that
		/// spelling, and the association's Storage string names this field by its exact text, so
		/// renaming the field means editing that string as well.
		/// </summary>
		private EntitySet<suscripcion> _suscripcions;
		
		private EntitySet<personalizacion> _personalizacions;
		
		private EntitySet<ReimpresionSolicitud> _ReimpresionSolicituds;
		
		private EntitySet<Cliente> _Clientes;
		
		private EntitySet<TicketMembresia> _TicketMembresias;
		
		private EntitySet<Membresia> _Membresias;
		
		private EntitySet<FacturaMembresia> _FacturaMembresias;
		
		private EntitySet<MembresiaAgrupacion> _MembresiaAgrupacions;
		
		private EntitySet<Transaccion> _Transaccions;
		
		private EntitySet<Proveedor> _Proveedors;
		
		private EntitySet<TipoProducto> _TipoProductos;
		
		private EntitySet<TipoGenero> _TipoGeneros;
		
		private EntitySet<Producto> _Productos;
		
		private EntitySet<ProductoDesglose> _ProductoDesgloses;
		
		private EntitySet<Tamano> _Tamanos;
		
		private EntitySet<ProductoFuncion> _ProductoFuncions;
		
		private EntitySet<Item> _Items;
		
		private EntitySet<FacturaProducto> _FacturaProductos;
		
		private EntitySet<Devolucion> _Devolucions;
		
		private EntitySet<Distribucion> _Distribucions;
		
		private EntitySet<Empresa> _Empresas;
		
		private EntitySet<Productora> _Productoras;
		
		private EntitySet<Puesto> _Puestos;
		
		private EntitySet<Recinto> _Recintos;
		
		private EntitySet<Sala> _Salas;
		
		private EntitySet<Seccion> _Seccions;
		
		private EntitySet<TipoEntrega> _TipoEntregas;
		
		private EntitySet<Zona> _Zonas;
		
		private EntitySet<ConfiguracionComercioPai> _ConfiguracionComercioPais;
		
		private EntitySet<Consumidor> _Consumidors;
		
		private EntitySet<Canal> _Canals;
		
		private EntitySet<ConfiguracionComercio> _ConfiguracionComercios;
		
		private EntitySet<Cierre> _Cierres;
		
		private EntitySet<Carrusel> _Carrusels;
		
		/// <summary>
		/// The only single-valued link; it holds at most one skin and is filled lazily.
		/// </summary>
		private EntityRef<SkinOrganizacionDonacion> _SkinOrganizacionDonacion;
		
		private EntitySet<Usuario> _Usuarios;
		
		private EntitySet<ReporteIntranet> _ReporteIntranets;
		
		/// <summary>
		/// Linked through the child member spelled Statusid. The mapping on the ReporteIntranets
		/// property has to keep that exact casing.
		/// </summary>
		private EntitySet<CodigoValidacionVideo> _CodigoValidacionVideos;
		
		private EntitySet<Visualizacion> _Visualizacions;
		
		/// <summary>
		/// Holds the entry types whose StatusID equals this row's ID. On the Status with ID 3, that
		/// value matches eTipoEntradaStatus.Borrado.
		/// </summary>
		private EntitySet<TipoEntrada> _TipoEntradas;
		
		private EntitySet<Funcion> _Funcions;
		
		/// <summary>
		/// Holds tickets by StatusID. TicketStatusEnum.Vendido is 4, so a ticket stored with that
		/// value falls in the Tickets set of the Status whose ID is 4.
		/// </summary>
		private EntitySet<Ticket> _Tickets;
		
		private EntitySet<Evento> _Eventos;
		/// <summary>
		/// Each collection is built with attach and detach callbacks. Adding to or removing from a
		/// collection runs them, which set or clear the child's Status, so both ends of the link
		/// match in memory before anything is saved.
		/// </summary>
		public Status()
		{
			// The callbacks are bound to this instance; a set created any other way would not
			// update the children's back-reference.
			this._Categorias = new EntitySet<Categoria>(new Action<Categoria>(this.attach_Categorias), new Action<Categoria>(this.detach_Categorias));
			// Every set is built the same way: the first delegate is the attach callback and the
			// second is the detach callback. Swapping them would set a child's Status to null when
			// it is added, and to this row when it is removed.
			this._HistorialDeCambios = new EntitySet<HistorialDeCambio>(new Action<HistorialDeCambio>(this.attach_HistorialDeCambios), new Action<HistorialDeCambio>(this.detach_HistorialDeCambios));
			this._FacturaFuncions = new EntitySet<FacturaFuncion>(new Action<FacturaFuncion>(this.attach_FacturaFuncions), new Action<FacturaFuncion>(this.detach_FacturaFuncions));
			this._InformarProximaFuncions = new EntitySet<InformarProximaFuncion>(new Action<InformarProximaFuncion>(this.attach_InformarProximaFuncions), new Action<InformarProximaFuncion>(this.detach_InformarProximaFuncions));
			this._CompraCanals = new EntitySet<CompraCanal>(new Action<CompraCanal>(this.attach_CompraCanals), new Action<CompraCanal>(this.detach_CompraCanals));
			// The callbacks for this set write the child's Status property. The statusID spelling
			// in the mapping only matters when LINQ to SQL loads or saves the link, not here.
			this._FuncionOrganizacionDonacions = new EntitySet<FuncionOrganizacionDonacion>(new Action<FuncionOrganizacionDonacion>(this.attach_FuncionOrganizacionDonacions), new Action<FuncionOrganizacionDonacion>(this.detach_FuncionOrganizacionDonacions));
			this._CodeFuncions = new EntitySet<CodeFuncion>(new Action<CodeFuncion>(this.attach_CodeFuncions), new Action<CodeFuncion>(this.detach_CodeFuncions));
			this._TipoPagos = new EntitySet<TipoPago>(new Action<TipoPago>(this.attach_TipoPagos), new Action<TipoPago>(this.detach_TipoPagos));
			this._GrupoSuscripcions = new EntitySet<GrupoSuscripcion>(new Action<GrupoSuscripcion>(this.attach_GrupoSuscripcions), new Action<GrupoSuscripcion>(this.detach_GrupoSuscripcions));
			this._FacturaSuscripcions = new EntitySet<FacturaSuscripcion>(new Action<FacturaSuscripcion>(this.attach_FacturaSuscripcions), new Action<FacturaSuscripcion>(this.detach_FacturaSuscripcions));
			this._EventoSuscripcions = new EntitySet<EventoSuscripcion>(new Action<EventoSuscripcion>(this.attach_EventoSuscripcions), new Action<EventoSuscripcion>(this.detach_EventoSuscripcions));
			this._FuncionSuscripcions = new EntitySet<FuncionSuscripcion>(new Action<FuncionSuscripcion>(this.attach_FuncionSuscripcions), new Action<FuncionSuscripcion>(this.detach_FuncionSuscripcions));
			this._suscripcions = new EntitySet<suscripcion>(new Action<suscripcion>(this.attach_suscripcions), new Action<suscripcion>(this.detach_suscripcions));
			this._personalizacions = new EntitySet<personalizacion>(new Action<personalizacion>(this.attach_personalizacions), new Action<personalizacion>(this.detach_personalizacions));
			this._ReimpresionSolicituds = new EntitySet<ReimpresionSolicitud>(new Action<ReimpresionSolicitud>(this.attach_ReimpresionSolicituds), new Action<ReimpresionSolicitud>(this.detach_ReimpresionSolicituds));
			this._Clientes = new EntitySet<Cliente>(new Action<Cliente>(this.attach_Clientes), new Action<Cliente>(this.detach_Clientes));
			this._TicketMembresias = new EntitySet<TicketMembresia>(new Action<TicketMembresia>(this.attach_TicketMembresias), new Action<TicketMembresia>(this.detach_TicketMembresias));
			this._Membresias = new EntitySet<Membresia>(new Action<Membresia>(this.attach_Membresias), new Action<Membresia>(this.detach_Membresias));
			this._FacturaMembresias = new EntitySet<FacturaMembresia>(new Action<FacturaMembresia>(this.attach_FacturaMembresias), new Action<FacturaMembresia>(this.detach_FacturaMembresias));
			this._MembresiaAgrupacions = new EntitySet<MembresiaAgrupacion>(new Action<MembresiaAgrupacion>(this.attach_MembresiaAgrupacions), new Action<MembresiaAgrupacion>(this.detach_MembresiaAgrupacions));
			this._Transaccions = new EntitySet<Transaccion>(new Action<Transaccion>(this.attach_Transaccions), new Action<Transaccion>(this.detach_Transaccions));
			this._Proveedors = new EntitySet<Proveedor>(new Action<Proveedor>(this.attach_Proveedors), new Action<Proveedor>(this.detach_Proveedors));
			this._TipoProductos = new EntitySet<TipoProducto>(new Action<TipoProducto>(this.attach_TipoProductos), new Action<TipoProducto>(this.detach_TipoProductos));
			this._TipoGeneros = new EntitySet<TipoGenero>(new Action<TipoGenero>(this.attach_TipoGeneros), new Action<TipoGenero>(this.detach_TipoGeneros));
			this._Productos = new EntitySet<Producto>(new Action<Producto>(this.attach_Productos), new Action<Producto>(this.detach_Productos));
			this._ProductoDesgloses = new EntitySet<ProductoDesglose>(new Action<ProductoDesglose>(this.attach_ProductoDesgloses), new Action<ProductoDesglose>(this.detach_ProductoDesgloses));
			this._Tamanos = new EntitySet<Tamano>(new Action<Tamano>(this.attach_Tamanos), new Action<Tamano>(this.detach_Tamanos));
			this._ProductoFuncions = new EntitySet<ProductoFuncion>(new Action<ProductoFuncion>(this.attach_ProductoFuncions), new Action<ProductoFuncion>(this.detach_ProductoFuncions));
			this._Items = new EntitySet<Item>(new Action<Item>(this.attach_Items), new Action<Item>(this.detach_Items));
			this._FacturaProductos = new EntitySet<FacturaProducto>(new Action<FacturaProducto>(this.attach_FacturaProductos), new Action<FacturaProducto>(this.detach_FacturaProductos));
			this._Devolucions = new EntitySet<Devolucion>(new Action<Devolucion>(this.attach_Devolucions), new Action<Devolucion>(this.detach_Devolucions));
			this._Distribucions = new EntitySet<Distribucion>(new Action<Distribucion>(this.attach_Distribucions), new Action<Distribucion>(this.detach_Distribucions));
			this._Empresas = new EntitySet<Empresa>(new Action<Empresa>(this.attach_Empresas), new Action<Empresa>(this.detach_Empresas));
			this._Productoras = new EntitySet<Productora>(new Action<Productora>(this.attach_Productoras), new Action<Productora>(this.detach_Productoras));
			this._Puestos = new EntitySet<Puesto>(new Action<Puesto>(this.attach_Puestos), new Action<Puesto>(this.detach_Puestos));
			this._Recintos = new EntitySet<Recinto>(new Action<Recinto>(this.attach_Recintos), new Action<Recinto>(this.detach_Recintos));
			this._Salas = new EntitySet<Sala>(new Action<Sala>(this.attach_Salas), new Action<Sala>(this.detach_Salas));
			this._Seccions = new EntitySet<Seccion>(new Action<Seccion>(this.attach_Seccions), new Action<Seccion>(this.detach_Seccions));
			this._TipoEntregas = new EntitySet<TipoEntrega>(new Action<TipoEntrega>(this.attach_TipoEntregas), new Action<TipoEntrega>(this.detach_TipoEntregas));
			this._Zonas = new EntitySet<Zona>(new Action<Zona>(this.attach_Zonas), new Action<Zona>(this.detach_Zonas));
			this._ConfiguracionComercioPais = new EntitySet<ConfiguracionComercioPai>(new Action<ConfiguracionComercioPai>(this.attach_ConfiguracionComercioPais), new Action<ConfiguracionComercioPai>(this.detach_ConfiguracionComercioPais));
			this._Consumidors = new EntitySet<Consumidor>(new Action<Consumidor>(this.attach_Consumidors), new Action<Consumidor>(this.detach_Consumidors));
			this._Canals = new EntitySet<Canal>(new Action<Canal>(this.attach_Canals), new Action<Canal>(this.detach_Canals));
			this._ConfiguracionComercios = new EntitySet<ConfiguracionComercio>(new Action<ConfiguracionComercio>(this.attach_ConfiguracionComercios), new Action<ConfiguracionComercio>(this.detach_ConfiguracionComercios));
			this._Cierres = new EntitySet<Cierre>(new Action<Cierre>(this.attach_Cierres), new Action<Cierre>(this.detach_Cierres));
			this._Carrusels = new EntitySet<Carrusel>(new Action<Carrusel>(this.attach_Carrusels), new Action<Carrusel>(this.detach_Carrusels));
			// The skin reference starts empty and unloaded. When a DataContext with deferred
			// loading materializes the row, reading it can query the database.
			this._SkinOrganizacionDonacion = default(EntityRef<SkinOrganizacionDonacion>);
			// The sets resume after the skin reference. The order of these lines has no effect,
			// because each one touches only its own field.
			this._Usuarios = new EntitySet<Usuario>(new Action<Usuario>(this.attach_Usuarios), new Action<Usuario>(this.detach_Usuarios));
			this._ReporteIntranets = new EntitySet<ReporteIntranet>(new Action<ReporteIntranet>(this.attach_ReporteIntranets), new Action<ReporteIntranet>(this.detach_ReporteIntranets));
			this._CodigoValidacionVideos = new EntitySet<CodigoValidacionVideo>(new Action<CodigoValidacionVideo>(this.attach_CodigoValidacionVideos), new Action<CodigoValidacionVideo>(this.detach_CodigoValidacionVideos));
			this._Visualizacions = new EntitySet<Visualizacion>(new Action<Visualizacion>(this.attach_Visualizacions), new Action<Visualizacion>(this.detach_Visualizacions));
			this._TipoEntradas = new EntitySet<TipoEntrada>(new Action<TipoEntrada>(this.attach_TipoEntradas), new Action<TipoEntrada>(this.detach_TipoEntradas));
			this._Funcions = new EntitySet<Funcion>(new Action<Funcion>(this.attach_Funcions), new Action<Funcion>(this.detach_Funcions));
			this._Tickets = new EntitySet<Ticket>(new Action<Ticket>(this.attach_Tickets), new Action<Ticket>(this.detach_Tickets));
			// Eventos is the last set created. After this line every set exists and is empty,
			// until items are added or a DataContext fills it on first use.
			this._Eventos = new EntitySet<Evento>(new Action<Evento>(this.attach_Eventos), new Action<Evento>(this.detach_Eventos));
		}
		
		/// <summary>
		/// Identity column generated by SQL Server. AutoSync.OnInsert copies the generated value
		/// back into _ID after the insert, so a newly constructed Status holds 0 here until its
		/// insert is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			// Every collection association uses this value as ThisKey. A DataContext loads for
			// this row only the children whose status column equals it.
			get
			{
				return this._ID;
			}
			// Worked case: with _ID at 5, assigning 5 does nothing. Assigning 6 raises
			// PropertyChanging with an empty name, stores 6, then raises PropertyChanged named ID.
			set
			{
				// Equal values raise no events, so assigning the same ID does not mark the row as
				// changed.
				if ((this._ID != value))
				{
					// Raised while _ID still holds the old value, so a tracker that records the
					// row at this point keeps the original key.
					this.SendPropertyChanging();
					this._ID = value;
					// The name passed here must match the property name exactly, or bound views
					// listening for ID will not refresh.
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// The column is NOT NULL and holds at most 60 characters. The setter checks neither, so a
		/// null or longer text is caught at submit time, not at assignment.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(60) NOT NULL", CanBeNull=false)]
		public string Descripcion
		{
			// Returns the stored text as is, with no trimming or default. A new instance returns
			// null until a description is assigned.
			get
			{
				return this._Descripcion;
			}
			// With the stored text Activo, assigning Activo again raises nothing. Assigning activo
			// does raise events, because the string comparison is case-sensitive.
			set
			{
				// String inequality compares contents, so assigning an equal string raises no
				// events.
				if ((this._Descripcion != value))
				{
					// Raised before the write, as in the ID setter, so the prior text is still in
					// place when the tracker is told.
					this.SendPropertyChanging();
					this._Descripcion = value;
					// Carries the property name Descripcion, not the storage field name or the
					// column type.
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
		/// <summary>
		/// Each collection maps Status.ID to the child column named in OtherKey. That name has to
		/// match the child type's member exactly.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Categoria", Storage="_Categorias", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Categoria> Categorias
		{
			// Returns the same EntitySet on every call. On a row loaded through a DataContext with
			// deferred loading, the first enumeration queries the child table. On a new instance
			// the set holds only what has been added to it.
			get
			{
				return this._Categorias;
			}
			set
			{
				// Assign refills the set created in the constructor instead of replacing the
				// field, so the attach and detach callbacks stay wired for the new contents.
				this._Categorias.Assign(value);
			}
		}
		
		/// <summary>
		/// Status_HistorialDeCambio names this association. LINQ to SQL pairs this end with the
		/// child's end by that name, so both sides must carry the same text.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_HistorialDeCambio", Storage="_HistorialDeCambios", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<HistorialDeCambio> HistorialDeCambios
		{
			// Worked case: on the Status whose ID is 19, this set lists the HistorialDeCambio rows
			// whose StatusID is 19. That is the value EstatusDato.Valido holds.
			get
			{
				return this._HistorialDeCambios;
			}
			set
			{
				this._HistorialDeCambios.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_FacturaFuncion", Storage="_FacturaFuncions", ThisKey="ID", OtherKey="StatusID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_InformarProximaFuncion", Storage="_InformarProximaFuncions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<InformarProximaFuncion> InformarProximaFuncions
		{
			get
			{
				return this._InformarProximaFuncions;
			}
			set
			{
				this._InformarProximaFuncions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_CompraCanal", Storage="_CompraCanals", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<CompraCanal> CompraCanals
		{
			get
			{
				return this._CompraCanals;
			}
			set
			{
				this._CompraCanals.Assign(value);
			}
		}
		
		/// <summary>
		/// OtherKey here is "statusID", unlike the "StatusID" used by the other links; it must
		/// match the member as FuncionOrganizacionDonacion spells it, so a rename on either side
		/// has to update this string too.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_FuncionOrganizacionDonacion", Storage="_FuncionOrganizacionDonacions", ThisKey="ID", OtherKey="statusID")]
		public EntitySet<FuncionOrganizacionDonacion> FuncionOrganizacionDonacions
		{
			// Returns the rows joined through statusID. Code that filters these children in memory
			// by status must read the member under that lowercase spelling.
			get
			{
				return this._FuncionOrganizacionDonacions;
			}
			set
			{
				this._FuncionOrganizacionDonacions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_CodeFuncion", Storage="_CodeFuncions", ThisKey="ID", OtherKey="StatusID")]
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
		/// Adding a TipoPago here through Add runs attach_TipoPagos. That callback raises
		/// PropertyChanging on this Status and then sets the payment type's Status to this row.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_TipoPago", Storage="_TipoPagos", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<TipoPago> TipoPagos
		{
			get
			{
				return this._TipoPagos;
			}
			set
			{
				this._TipoPagos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_GrupoSuscripcion", Storage="_GrupoSuscripcions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<GrupoSuscripcion> GrupoSuscripcions
		{
			get
			{
				return this._GrupoSuscripcions;
			}
			set
			{
				this._GrupoSuscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_FacturaSuscripcion", Storage="_FacturaSuscripcions", ThisKey="ID", OtherKey="StatusID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_EventoSuscripcion", Storage="_EventoSuscripcions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<EventoSuscripcion> EventoSuscripcions
		{
			get
			{
				return this._EventoSuscripcions;
			}
			set
			{
				this._EventoSuscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_FuncionSuscripcion", Storage="_FuncionSuscripcions", ThisKey="ID", OtherKey="StatusID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_suscripcion", Storage="_suscripcions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<suscripcion> suscripcions
		{
			get
			{
				return this._suscripcions;
			}
			set
			{
				this._suscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_personalizacion", Storage="_personalizacions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<personalizacion> personalizacions
		{
			get
			{
				return this._personalizacions;
			}
			set
			{
				this._personalizacions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ReimpresionSolicitud", Storage="_ReimpresionSolicituds", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<ReimpresionSolicitud> ReimpresionSolicituds
		{
			get
			{
				return this._ReimpresionSolicituds;
			}
			set
			{
				this._ReimpresionSolicituds.Assign(value);
			}
		}
		
		/// <summary>
		/// A Cliente whose StatusID is 1, the value of Activo, is listed in the Clientes set of the
		/// Status with ID 1.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Cliente", Storage="_Clientes", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Cliente> Clientes
		{
			get
			{
				return this._Clientes;
			}
			set
			{
				this._Clientes.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_TicketMembresia", Storage="_TicketMembresias", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<TicketMembresia> TicketMembresias
		{
			get
			{
				return this._TicketMembresias;
			}
			set
			{
				this._TicketMembresias.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Membresia", Storage="_Membresias", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Membresia> Membresias
		{
			get
			{
				return this._Membresias;
			}
			set
			{
				this._Membresias.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_FacturaMembresia", Storage="_FacturaMembresias", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<FacturaMembresia> FacturaMembresias
		{
			get
			{
				return this._FacturaMembresias;
			}
			set
			{
				this._FacturaMembresias.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_MembresiaAgrupacion", Storage="_MembresiaAgrupacions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<MembresiaAgrupacion> MembresiaAgrupacions
		{
			get
			{
				return this._MembresiaAgrupacions;
			}
			set
			{
				this._MembresiaAgrupacions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Transaccion", Storage="_Transaccions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Transaccion> Transaccions
		{
			get
			{
				return this._Transaccions;
			}
			set
			{
				this._Transaccions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Proveedor", Storage="_Proveedors", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Proveedor> Proveedors
		{
			get
			{
				return this._Proveedors;
			}
			set
			{
				this._Proveedors.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_TipoProducto", Storage="_TipoProductos", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<TipoProducto> TipoProductos
		{
			get
			{
				return this._TipoProductos;
			}
			set
			{
				this._TipoProductos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_TipoGenero", Storage="_TipoGeneros", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<TipoGenero> TipoGeneros
		{
			get
			{
				return this._TipoGeneros;
			}
			set
			{
				this._TipoGeneros.Assign(value);
			}
		}
		
		/// <summary>
		/// Removing a Producto from this set runs detach_Productos, which clears the product's
		/// Status in memory without deleting the product row.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Producto", Storage="_Productos", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Producto> Productos
		{
			get
			{
				return this._Productos;
			}
			set
			{
				this._Productos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ProductoDesglose", Storage="_ProductoDesgloses", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<ProductoDesglose> ProductoDesgloses
		{
			get
			{
				return this._ProductoDesgloses;
			}
			set
			{
				this._ProductoDesgloses.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Tamano", Storage="_Tamanos", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Tamano> Tamanos
		{
			get
			{
				return this._Tamanos;
			}
			set
			{
				this._Tamanos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ProductoFuncion", Storage="_ProductoFuncions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<ProductoFuncion> ProductoFuncions
		{
			get
			{
				return this._ProductoFuncions;
			}
			set
			{
				this._ProductoFuncions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Item", Storage="_Items", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Item> Items
		{
			get
			{
				return this._Items;
			}
			set
			{
				this._Items.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_FacturaProducto", Storage="_FacturaProductos", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<FacturaProducto> FacturaProductos
		{
			get
			{
				return this._FacturaProductos;
			}
			set
			{
				this._FacturaProductos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Devolucion", Storage="_Devolucions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Devolucion> Devolucions
		{
			get
			{
				return this._Devolucions;
			}
			set
			{
				this._Devolucions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Distribucion", Storage="_Distribucions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Distribucion> Distribucions
		{
			get
			{
				return this._Distribucions;
			}
			set
			{
				this._Distribucions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Empresa", Storage="_Empresas", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Empresa> Empresas
		{
			get
			{
				return this._Empresas;
			}
			set
			{
				this._Empresas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Productora", Storage="_Productoras", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Productora> Productoras
		{
			get
			{
				return this._Productoras;
			}
			set
			{
				this._Productoras.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Puesto", Storage="_Puestos", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Puesto> Puestos
		{
			get
			{
				return this._Puestos;
			}
			set
			{
				this._Puestos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Recinto", Storage="_Recintos", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Recinto> Recintos
		{
			get
			{
				return this._Recintos;
			}
			set
			{
				this._Recintos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Sala", Storage="_Salas", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Sala> Salas
		{
			get
			{
				return this._Salas;
			}
			set
			{
				this._Salas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Seccion", Storage="_Seccions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Seccion> Seccions
		{
			get
			{
				return this._Seccions;
			}
			set
			{
				this._Seccions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_TipoEntrega", Storage="_TipoEntregas", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<TipoEntrega> TipoEntregas
		{
			get
			{
				return this._TipoEntregas;
			}
			set
			{
				this._TipoEntregas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Zona", Storage="_Zonas", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Zona> Zonas
		{
			get
			{
				return this._Zonas;
			}
			set
			{
				this._Zonas.Assign(value);
			}
		}
		
		/// <summary>
		/// Same one-to-many link by StatusID. The type and property names are used here as they are
		/// declared.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ConfiguracionComercioPai", Storage="_ConfiguracionComercioPais", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<ConfiguracionComercioPai> ConfiguracionComercioPais
		{
			get
			{
				return this._ConfiguracionComercioPais;
			}
			set
			{
				this._ConfiguracionComercioPais.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Consumidor", Storage="_Consumidors", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Consumidor> Consumidors
		{
			get
			{
				return this._Consumidors;
			}
			set
			{
				this._Consumidors.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Canal", Storage="_Canals", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Canal> Canals
		{
			get
			{
				return this._Canals;
			}
			set
			{
				this._Canals.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ConfiguracionComercio", Storage="_ConfiguracionComercios", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<ConfiguracionComercio> ConfiguracionComercios
		{
			get
			{
				return this._ConfiguracionComercios;
			}
			set
			{
				this._ConfiguracionComercios.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Cierre", Storage="_Cierres", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Cierre> Cierres
		{
			get
			{
				return this._Cierres;
			}
			set
			{
				this._Cierres.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Carrusel", Storage="_Carrusels", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Carrusel> Carrusels
		{
			get
			{
				return this._Carrusels;
			}
			set
			{
				this._Carrusels.Assign(value);
			}
		}
		
		/// <summary>
		/// One-to-one link on matching primary keys: this ID equals the skin's ID.
		/// IsForeignKey=false makes this row the parent side, and the property is null when no skin
		/// row shares this ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_SkinOrganizacionDonacion", Storage="_SkinOrganizacionDonacion", ThisKey="ID", OtherKey="ID", IsUnique=true, IsForeignKey=false)]
		public SkinOrganizacionDonacion SkinOrganizacionDonacion
		{
			// Returns null when no skin row shares this ID. On a loaded row the first read can
			// issue a query, and later reads reuse the value that was loaded.
			get
			{
				return this._SkinOrganizacionDonacion.Entity;
			}
			// Worked case: while skin A is held and skin B is assigned, the stored reference is
			// cleared, A.Status becomes null, the reference becomes B, B.Status becomes this row,
			// and only then is the change announced.
			set
			{
				// Reading Entity on a deferred reference can trigger the load. Setting this
				// property on a row fetched through a DataContext may therefore cost a query
				// before anything changes.
				SkinOrganizacionDonacion previousValue = this._SkinOrganizacionDonacion.Entity;
				// The second test lets the first assignment through even when old and new are both
				// null. Until something is loaded or assigned, the reference is still deferred,
				// and writing Entity marks it as assigned, so a later read does not go to the
				// database for it.
				if (((previousValue != value) 
							|| (this._SkinOrganizacionDonacion.HasLoadedOrAssignedValue == false)))
				{
					// PropertyChanging goes out before any field is written so the change tracker
					// can record the prior state; moving it after the writes would lose the
					// originals.
					this.SendPropertyChanging();
					// Skipped when no skin was linked, for instance on the first assignment to a
					// new Status. No old skin is touched in that case.
					if ((previousValue != null))
					{
						// The stored reference is cleared before the old skin is told to let go.
						// If that skin's Status setter calls back into this one, it finds null
						// here, so the inequality test and the assigned-value test both fail, and
						// the back-and-forth stops after one round.
						this._SkinOrganizacionDonacion.Entity = null;
						// The old skin drops its back-reference here, so it no longer claims this
						// row after the swap.
						previousValue.Status = null;
					}
					// The new reference is stored before the new skin is touched. Any callback
					// from its Status setter then already sees value in place and does nothing.
					this._SkinOrganizacionDonacion.Entity = value;
					// Skipped when value is null. Clearing the skin then leaves this row with no
					// skin, and the old skin was already unlinked above.
					if ((value != null))
					{
						// Points the new skin back at this row, so both ends agree before the
						// change is announced.
						value.Status = this;
					}
					// Changed goes out last, once both sides hold the new link.
					this.SendPropertyChanged("SkinOrganizacionDonacion");
				}
			}
		}
		
		/// <summary>
		/// Adding a Usuario here runs attach_Usuarios, so the user's Status becomes this row within
		/// the same call.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Usuario", Storage="_Usuarios", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Usuario> Usuarios
		{
			get
			{
				return this._Usuarios;
			}
			set
			{
				this._Usuarios.Assign(value);
			}
		}
		
		/// <summary>
		/// ReporteIntranet's key member is spelled "Statusid", and this string must stay in step
		/// with that spelling.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ReporteIntranet", Storage="_ReporteIntranets", ThisKey="ID", OtherKey="Statusid")]
		public EntitySet<ReporteIntranet> ReporteIntranets
		{
			// Lists the ReporteIntranet rows whose Statusid equals this row's ID. On a loaded row,
			// the first read can query the child table.
			get
			{
				return this._ReporteIntranets;
			}
			set
			{
				this._ReporteIntranets.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_CodigoValidacionVideo", Storage="_CodigoValidacionVideos", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<CodigoValidacionVideo> CodigoValidacionVideos
		{
			get
			{
				return this._CodigoValidacionVideos;
			}
			set
			{
				this._CodigoValidacionVideos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Visualizacion", Storage="_Visualizacions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Visualizacion> Visualizacions
		{
			get
			{
				return this._Visualizacions;
			}
			set
			{
				this._Visualizacions.Assign(value);
			}
		}
		
		/// <summary>
		/// Worked case: on the Status whose ID is 3, this set lists the TipoEntrada rows whose
		/// StatusID is 3. That is the value eTipoEntradaStatus.Borrado holds.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_TipoEntrada", Storage="_TipoEntradas", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<TipoEntrada> TipoEntradas
		{
			get
			{
				return this._TipoEntradas;
			}
			set
			{
				this._TipoEntradas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Funcion", Storage="_Funcions", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Funcion> Funcions
		{
			get
			{
				return this._Funcions;
			}
			set
			{
				this._Funcions.Assign(value);
			}
		}
		
		/// <summary>
		/// On the Status whose ID is 4, this set lists the tickets whose StatusID is 4. That is the
		/// value TicketStatusEnum.Vendido holds.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Ticket", Storage="_Tickets", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Ticket> Tickets
		{
			get
			{
				return this._Tickets;
			}
			set
			{
				this._Tickets.Assign(value);
			}
		}
		
		/// <summary>
		/// On the Status whose ID is 1, the value of both Activo and Evento_Activo, this set lists
		/// the events whose StatusID is 1.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Evento", Storage="_Eventos", ThisKey="ID", OtherKey="StatusID")]
		public EntitySet<Evento> Eventos
		{
			get
			{
				return this._Eventos;
			}
			set
			{
				this._Eventos.Assign(value);
			}
		}
		
		/// <summary>
		/// The DataContext listens to PropertyChanging to start tracking a row before it is
		/// altered.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Within this class, subscribers only ever receive the names ID, Descripcion or
		/// SkinOrganizacionDonacion. Collection edits through the callbacks raise only
		/// PropertyChanging, never this event.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raised before every write, including collection edits made through the attach and detach
		/// callbacks. The tracker therefore hears about this row even when only a child's link
		/// changes.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber, as on a Status not attached to any DataContext, nothing is
			// raised and the caller's write still goes ahead.
			if ((this.PropertyChanging != null))
			{
				// Always the same shared empty-name args; see the static field above.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raised after the field is written and carries the property's name, so bound views can
		/// refresh just that member.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			// The same null test skips the event when no view or tracker is listening.
			if ((this.PropertyChanged != null))
			{
				// A new args object is created on each call because the name varies.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when an item is added to Categorias. It raises PropertyChanging on this row first,
		/// then points the child at this row so its side matches the collection. The other attach
		/// methods follow the same pattern for their own collections.
		/// </summary>
		private void attach_Categorias(Categoria entity)
		{
			// Notifying first lets the tracker note this row before the child's link is rewritten.
			this.SendPropertyChanging();
			// Writes through the child's Status property, so any bookkeeping in that setter runs
			// as part of adding the child here.
			entity.Status = this;
		}
		
		/// <summary>
		/// Runs when an item is removed from Categorias. Setting Status to null only unlinks the
		/// child in memory; this method does not delete the child row. The other detach methods do
		/// the same for their collections.
		/// </summary>
		private void detach_Categorias(Categoria entity)
		{
			// Raised even though none of this row's own columns change, so the tracker still hears
			// that a link is going away.
			this.SendPropertyChanging();
			// After this the child has no Status in memory. If it is later added to another
			// Status's set, that set's attach callback points it at that row.
			entity.Status = null;
		}
		
		/// <summary>
		/// A HistorialDeCambio added here takes this row as its Status. On the Status with ID 19,
		/// that is the EstatusDato.Valido value.
		/// </summary>
		private void attach_HistorialDeCambios(HistorialDeCambio entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_HistorialDeCambios(HistorialDeCambio entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_FacturaFuncions(FacturaFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_FacturaFuncions(FacturaFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_InformarProximaFuncions(InformarProximaFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_InformarProximaFuncions(InformarProximaFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_CompraCanals(CompraCanal entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_CompraCanals(CompraCanal entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// Writes the child's Status property. The statusID spelling in the mapping plays no part
		/// in this callback.
		/// </summary>
		private void attach_FuncionOrganizacionDonacions(FuncionOrganizacionDonacion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_FuncionOrganizacionDonacions(FuncionOrganizacionDonacion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_CodeFuncions(CodeFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_CodeFuncions(CodeFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_TipoPagos(TipoPago entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_TipoPagos(TipoPago entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_GrupoSuscripcions(GrupoSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_GrupoSuscripcions(GrupoSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_FacturaSuscripcions(FacturaSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_FacturaSuscripcions(FacturaSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_EventoSuscripcions(EventoSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_EventoSuscripcions(EventoSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// Same pattern, applied to the lowercase suscripcion type.
		/// </summary>
		private void attach_suscripcions(suscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_suscripcions(suscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_personalizacions(personalizacion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_personalizacions(personalizacion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_ReimpresionSolicituds(ReimpresionSolicitud entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_ReimpresionSolicituds(ReimpresionSolicitud entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// Adding a Cliente to the Status with ID 1 points it at the value shared by Activo and
		/// Evento_Activo.
		/// </summary>
		private void attach_Clientes(Cliente entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Clientes(Cliente entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_TicketMembresias(TicketMembresia entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_TicketMembresias(TicketMembresia entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Membresias(Membresia entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Membresias(Membresia entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_FacturaMembresias(FacturaMembresia entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_FacturaMembresias(FacturaMembresia entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_MembresiaAgrupacions(MembresiaAgrupacion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_MembresiaAgrupacions(MembresiaAgrupacion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Transaccions(Transaccion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Transaccions(Transaccion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Proveedors(Proveedor entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Proveedors(Proveedor entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_TipoProductos(TipoProducto entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_TipoProductos(TipoProducto entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_TipoGeneros(TipoGenero entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_TipoGeneros(TipoGenero entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// PropertyChanging on this Status goes out before the product's link is rewritten, in the
		/// same order as every other attach callback.
		/// </summary>
		private void attach_Productos(Producto entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Productos(Producto entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_ProductoDesgloses(ProductoDesglose entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_ProductoDesgloses(ProductoDesglose entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Tamanos(Tamano entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Tamanos(Tamano entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_ProductoFuncions(ProductoFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_ProductoFuncions(ProductoFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Items(Item entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Items(Item entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_FacturaProductos(FacturaProducto entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_FacturaProductos(FacturaProducto entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Devolucions(Devolucion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Devolucions(Devolucion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Distribucions(Distribucion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Distribucions(Distribucion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Empresas(Empresa entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Empresas(Empresa entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Productoras(Productora entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Productoras(Productora entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Puestos(Puesto entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Puestos(Puesto entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Recintos(Recinto entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Recintos(Recinto entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// Same pattern for Sala. Only the child's Status property is written here; this row's own
		/// fields stay as they were.
		/// </summary>
		private void attach_Salas(Sala entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Salas(Sala entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Seccions(Seccion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Seccions(Seccion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_TipoEntregas(TipoEntrega entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_TipoEntregas(TipoEntrega entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Zonas(Zona entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Zonas(Zona entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_ConfiguracionComercioPais(ConfiguracionComercioPai entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_ConfiguracionComercioPais(ConfiguracionComercioPai entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Consumidors(Consumidor entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Consumidors(Consumidor entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// Same pattern for Canal. The notification comes first, then the child's link is set.
		/// </summary>
		private void attach_Canals(Canal entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Canals(Canal entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_ConfiguracionComercios(ConfiguracionComercio entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_ConfiguracionComercios(ConfiguracionComercio entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Cierres(Cierre entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Cierres(Cierre entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Carrusels(Carrusel entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Carrusels(Carrusel entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// Runs when a Usuario enters the Usuarios set, and makes this row the user's Status.
		/// </summary>
		private void attach_Usuarios(Usuario entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Usuarios(Usuario entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// Same pattern. The link is keyed on the child's Statusid member, which this method never
		/// touches directly.
		/// </summary>
		private void attach_ReporteIntranets(ReporteIntranet entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		/// <summary>
		/// Clears the report's Status in memory. The report row itself stays.
		/// </summary>
		private void detach_ReporteIntranets(ReporteIntranet entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_CodigoValidacionVideos(CodigoValidacionVideo entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_CodigoValidacionVideos(CodigoValidacionVideo entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Visualizacions(Visualizacion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Visualizacions(Visualizacion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// Adding a TipoEntrada points it at this row. On the Status whose ID is 3, that is the
		/// value eTipoEntradaStatus.Borrado holds.
		/// </summary>
		private void attach_TipoEntradas(TipoEntrada entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_TipoEntradas(TipoEntrada entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		private void attach_Funcions(Funcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		private void detach_Funcions(Funcion entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// Adding a Ticket to the Status whose ID is 4 points it at the status
		/// TicketStatusEnum.Vendido holds.
		/// </summary>
		private void attach_Tickets(Ticket entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		/// <summary>
		/// Removing a ticket from the set only clears its Status in memory. It does not move the
		/// ticket to any other status.
		/// </summary>
		private void detach_Tickets(Ticket entity)
		{
			this.SendPropertyChanging();
			entity.Status = null;
		}
		
		/// <summary>
		/// Adding an Evento to the Status whose ID is 1 points it at the value Evento_Activo holds.
		/// </summary>
		private void attach_Eventos(Evento entity)
		{
			this.SendPropertyChanging();
			entity.Status = this;
		}
		
		/// <summary>
		/// Last callback pair. A new association added to this class needs its own pair, a field
		/// built with that pair in the constructor, and an Assign-based setter, to behave like the
		/// others.
		/// </summary>
		private void detach_Eventos(Evento entity)
		{
			this.SendPropertyChanging();
			// Leaves the event with no Status object. Through this object it then matches neither
			// Evento_Activo nor any other value.
			entity.Status = null;
		}
	}
}
#pragma warning restore 1591
