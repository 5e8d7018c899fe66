#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="PlataformaUSA")]
	public class DatabaseDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		public DatabaseDataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["InternacionalPruebaConnectionString"].ConnectionString, mappingSource)
		{
		}

		public DatabaseDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}

		public DatabaseDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}

		public DatabaseDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		public DatabaseDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		public System.Data.Linq.Table<UsuarioRol> UsuarioRols
		{
			get
			{
				return this.GetTable<UsuarioRol>();
			}
		}

		public System.Data.Linq.Table<Censura> Censuras
		{
			get
			{
				return this.GetTable<Censura>();
			}
		}

		public System.Data.Linq.Table<Categoria> Categorias
		{
			get
			{
				return this.GetTable<Categoria>();
			}
		}

		public System.Data.Linq.Table<Genero> Generos
		{
			get
			{
				return this.GetTable<Genero>();
			}
		}

		public System.Data.Linq.Table<Status> Status
		{
			get
			{
				return this.GetTable<Status>();
			}
		}

		public System.Data.Linq.Table<Comision> Comisions
		{
			get
			{
				return this.GetTable<Comision>();
			}
		}

		public System.Data.Linq.Table<TimeZone> TimeZones
		{
			get
			{
				return this.GetTable<TimeZone>();
			}
		}

		public System.Data.Linq.Table<Disponibilidad> Disponibilidads
		{
			get
			{
				return this.GetTable<Disponibilidad>();
			}
		}

		public System.Data.Linq.Table<Etapa> Etapas
		{
			get
			{
				return this.GetTable<Etapa>();
			}
		}

		public System.Data.Linq.Table<ReporteUsuario> ReporteUsuarios
		{
			get
			{
				return this.GetTable<ReporteUsuario>();
			}
		}

		public System.Data.Linq.Table<Reporte> Reportes
		{
			get
			{
				return this.GetTable<Reporte>();
			}
		}

		public System.Data.Linq.Table<EventoCiudad> EventoCiudads
		{
			get
			{
				return this.GetTable<EventoCiudad>();
			}
		}

		public System.Data.Linq.Table<CodigoTicket> CodigoTickets
		{
			get
			{
				return this.GetTable<CodigoTicket>();
			}
		}

		public System.Data.Linq.Table<CodigoTicketFuncion> CodigoTicketFuncions
		{
			get
			{
				return this.GetTable<CodigoTicketFuncion>();
			}
		}

		public System.Data.Linq.Table<HistorialDeCambio> HistorialDeCambios
		{
			get
			{
				return this.GetTable<HistorialDeCambio>();
			}
		}

		public System.Data.Linq.Table<TarjetaBlacklist> TarjetaBlacklists
		{
			get
			{
				return this.GetTable<TarjetaBlacklist>();
			}
		}

		public System.Data.Linq.Table<Bloqueado> Bloqueados
		{
			get
			{
				return this.GetTable<Bloqueado>();
			}
		}

		public System.Data.Linq.Table<CodigoBloqueo> CodigoBloqueos
		{
			get
			{
				return this.GetTable<CodigoBloqueo>();
			}
		}

		public System.Data.Linq.Table<FacturaFuncion> FacturaFuncions
		{
			get
			{
				return this.GetTable<FacturaFuncion>();
			}
		}

		public System.Data.Linq.Table<Talento> Talentos
		{
			get
			{
				return this.GetTable<Talento>();
			}
		}

		public System.Data.Linq.Table<EventoTalento> EventoTalentos
		{
			get
			{
				return this.GetTable<EventoTalento>();
			}
		}

		public System.Data.Linq.Table<Merchant> Merchants
		{
			get
			{
				return this.GetTable<Merchant>();
			}
		}

		public System.Data.Linq.Table<FuncionCiudad> FuncionCiudads
		{
			get
			{
				return this.GetTable<FuncionCiudad>();
			}
		}

		public System.Data.Linq.Table<SuscripcionBoletin> SuscripcionBoletins
		{
			get
			{
				return this.GetTable<SuscripcionBoletin>();
			}
		}

		public System.Data.Linq.Table<InformarProximaFuncion> InformarProximaFuncions
		{
			get
			{
				return this.GetTable<InformarProximaFuncion>();
			}
		}

		public System.Data.Linq.Table<Elrodex> Elrodexs
		{
			get
			{
				return this.GetTable<Elrodex>();
			}
		}

		public System.Data.Linq.Table<DetalleRegistroReimpresionReenvio> DetalleRegistroReimpresionReenvios
		{
			get
			{
				return this.GetTable<DetalleRegistroReimpresionReenvio>();
			}
		}

		public System.Data.Linq.Table<Reimpresion> Reimpresions
		{
			get
			{
				return this.GetTable<Reimpresion>();
			}
		}

		public System.Data.Linq.Table<TicketReimpreso> TicketReimpresos
		{
			get
			{
				return this.GetTable<TicketReimpreso>();
			}
		}

		public System.Data.Linq.Table<CompraCanal> CompraCanals
		{
			get
			{
				return this.GetTable<CompraCanal>();
			}
		}

		public System.Data.Linq.Table<RegistroReimpresionReenvio> RegistroReimpresionReenvios
		{
			get
			{
				return this.GetTable<RegistroReimpresionReenvio>();
			}
		}

		public System.Data.Linq.Table<UsuarioReporteIntranet> UsuarioReporteIntranets
		{
			get
			{
				return this.GetTable<UsuarioReporteIntranet>();
			}
		}

		public System.Data.Linq.Table<UsuarioGrupo> UsuarioGrupos
		{
			get
			{
				return this.GetTable<UsuarioGrupo>();
			}
		}

		public System.Data.Linq.Table<Grupo> Grupos
		{
			get
			{
				return this.GetTable<Grupo>();
			}
		}

		public System.Data.Linq.Table<Grupos_ReportesIntranet> Grupos_ReportesIntranets
		{
			get
			{
				return this.GetTable<Grupos_ReportesIntranet>();
			}
		}

		public System.Data.Linq.Table<CodigoBloqueoHistorial> CodigoBloqueoHistorials
		{
			get
			{
				return this.GetTable<CodigoBloqueoHistorial>();
			}
		}

		public System.Data.Linq.Table<RetiroProductor> RetiroProductors
		{
			get
			{
				return this.GetTable<RetiroProductor>();
			}
		}

		public System.Data.Linq.Table<FuncionGratuita> FuncionGratuitas
		{
			get
			{
				return this.GetTable<FuncionGratuita>();
			}
		}

		public System.Data.Linq.Table<Municipio> Municipios
		{
			get
			{
				return this.GetTable<Municipio>();
			}
		}

		public System.Data.Linq.Table<AgruparCiudade> AgruparCiudades
		{
			get
			{
				return this.GetTable<AgruparCiudade>();
			}
		}

		public System.Data.Linq.Table<Condado> Condados
		{
			get
			{
				return this.GetTable<Condado>();
			}
		}

		public System.Data.Linq.Table<BandshellZipcodeRegistration> BandshellZipcodeRegistrations
		{
			get
			{
				return this.GetTable<BandshellZipcodeRegistration>();
			}
		}

		public System.Data.Linq.Table<FuncionOrganizacionDonacion> FuncionOrganizacionDonacions
		{
			get
			{
				return this.GetTable<FuncionOrganizacionDonacion>();
			}
		}

		public System.Data.Linq.Table<Rol> Rols
		{
			get
			{
				return this.GetTable<Rol>();
			}
		}

		public System.Data.Linq.Table<Mudanza> Mudanzas
		{
			get
			{
				return this.GetTable<Mudanza>();
			}
		}

		public System.Data.Linq.Table<PuestoMudanza> PuestoMudanzas
		{
			get
			{
				return this.GetTable<PuestoMudanza>();
			}
		}

		public System.Data.Linq.Table<EnvioTicket> EnvioTickets
		{
			get
			{
				return this.GetTable<EnvioTicket>();
			}
		}

		public System.Data.Linq.Table<AccesoParaMasDeUnaFuncion> AccesoParaMasDeUnaFuncions
		{
			get
			{
				return this.GetTable<AccesoParaMasDeUnaFuncion>();
			}
		}

		public System.Data.Linq.Table<DetalleMudanza> DetalleMudanzas
		{
			get
			{
				return this.GetTable<DetalleMudanza>();
			}
		}

		public System.Data.Linq.Table<CodeFuncion> CodeFuncions
		{
			get
			{
				return this.GetTable<CodeFuncion>();
			}
		}

		public System.Data.Linq.Table<CodeZone> CodeZones
		{
			get
			{
				return this.GetTable<CodeZone>();
			}
		}

		public System.Data.Linq.Table<Code> Codes
		{
			get
			{
				return this.GetTable<Code>();
			}
		}

		public System.Data.Linq.Table<PromoCode> PromoCodes
		{
			get
			{
				return this.GetTable<PromoCode>();
			}
		}

		public System.Data.Linq.Table<Direccion> Direccions
		{
			get
			{
				return this.GetTable<Direccion>();
			}
		}

		public System.Data.Linq.Table<TipoPago> TipoPagos
		{
			get
			{
				return this.GetTable<TipoPago>();
			}
		}

		public System.Data.Linq.Table<TipoPagoPai> TipoPagoPais
		{
			get
			{
				return this.GetTable<TipoPagoPai>();
			}
		}

		public System.Data.Linq.Table<GrupoSuscripcion> GrupoSuscripcions
		{
			get
			{
				return this.GetTable<GrupoSuscripcion>();
			}
		}

		public System.Data.Linq.Table<MegaMenuGrupoSuscripcion> MegaMenuGrupoSuscripcions
		{
			get
			{
				return this.GetTable<MegaMenuGrupoSuscripcion>();
			}
		}

		public System.Data.Linq.Table<FacturaSuscripcion> FacturaSuscripcions
		{
			get
			{
				return this.GetTable<FacturaSuscripcion>();
			}
		}

		public System.Data.Linq.Table<EventoSuscripcion> EventoSuscripcions
		{
			get
			{
				return this.GetTable<EventoSuscripcion>();
			}
		}

		public System.Data.Linq.Table<DisponibliddadSuscripcionEventoConsumidor> DisponibliddadSuscripcionEventoConsumidors
		{
			get
			{
				return this.GetTable<DisponibliddadSuscripcionEventoConsumidor>();
			}
		}

		public System.Data.Linq.Table<FuncionSuscripcion> FuncionSuscripcions
		{
			get
			{
				return this.GetTable<FuncionSuscripcion>();
			}
		}

		public System.Data.Linq.Table<TokenCompra> TokenCompras
		{
			get
			{
				return this.GetTable<TokenCompra>();
			}
		}

		public System.Data.Linq.Table<suscripcion> suscripcions
		{
			get
			{
				return this.GetTable<suscripcion>();
			}
		}

		public System.Data.Linq.Table<ConsumidorSuscripcion> ConsumidorSuscripcions
		{
			get
			{
				return this.GetTable<ConsumidorSuscripcion>();
			}
		}

		public System.Data.Linq.Table<DetalleRegistroSuscripcion> DetalleRegistroSuscripcions
		{
			get
			{
				return this.GetTable<DetalleRegistroSuscripcion>();
			}
		}

		public System.Data.Linq.Table<DisponibliddadSuscripcionEventoConsumidorTicket> DisponibliddadSuscripcionEventoConsumidorTickets
		{
			get
			{
				return this.GetTable<DisponibliddadSuscripcionEventoConsumidorTicket>();
			}
		}

		public System.Data.Linq.Table<PuestosCandado> PuestosCandados
		{
			get
			{
				return this.GetTable<PuestosCandado>();
			}
		}

		public System.Data.Linq.Table<ControlAcceso_Funcion> ControlAcceso_Funcions
		{
			get
			{
				return this.GetTable<ControlAcceso_Funcion>();
			}
		}

		public System.Data.Linq.Table<ControlAcceso_Codigo> ControlAcceso_Codigos
		{
			get
			{
				return this.GetTable<ControlAcceso_Codigo>();
			}
		}

		public System.Data.Linq.Table<TicketFuncionAcceso> TicketFuncionAccesos
		{
			get
			{
				return this.GetTable<TicketFuncionAcceso>();
			}
		}

		public System.Data.Linq.Table<TipoCampo> TipoCampos
		{
			get
			{
				return this.GetTable<TipoCampo>();
			}
		}

		public System.Data.Linq.Table<Campo> Campos
		{
			get
			{
				return this.GetTable<Campo>();
			}
		}

		public System.Data.Linq.Table<personalizacion> personalizacions
		{
			get
			{
				return this.GetTable<personalizacion>();
			}
		}

		public System.Data.Linq.Table<TicketPersonalizado> TicketPersonalizados
		{
			get
			{
				return this.GetTable<TicketPersonalizado>();
			}
		}

		public System.Data.Linq.Table<Estado> Estados
		{
			get
			{
				return this.GetTable<Estado>();
			}
		}

		public System.Data.Linq.Table<Configuracion> Configuracions
		{
			get
			{
				return this.GetTable<Configuracion>();
			}
		}

		public System.Data.Linq.Table<HistoricoConversion> HistoricoConversions
		{
			get
			{
				return this.GetTable<HistoricoConversion>();
			}
		}

		public System.Data.Linq.Table<Handicap> Handicaps
		{
			get
			{
				return this.GetTable<Handicap>();
			}
		}

		public System.Data.Linq.Table<TipoEntradaPorPuesto> TipoEntradaPorPuestos
		{
			get
			{
				return this.GetTable<TipoEntradaPorPuesto>();
			}
		}

		public System.Data.Linq.Table<LockedPorFuncion> LockedPorFuncions
		{
			get
			{
				return this.GetTable<LockedPorFuncion>();
			}
		}

		public System.Data.Linq.Table<ConfiguracionSGB> ConfiguracionSGBs
		{
			get
			{
				return this.GetTable<ConfiguracionSGB>();
			}
		}

		public System.Data.Linq.Table<DireccionConsumidor> DireccionConsumidors
		{
			get
			{
				return this.GetTable<DireccionConsumidor>();
			}
		}

		public System.Data.Linq.Table<TicketSolicitudReimpreso> TicketSolicitudReimpresos
		{
			get
			{
				return this.GetTable<TicketSolicitudReimpreso>();
			}
		}

		public System.Data.Linq.Table<ReimpresionSolicitud> ReimpresionSolicituds
		{
			get
			{
				return this.GetTable<ReimpresionSolicitud>();
			}
		}

		public System.Data.Linq.Table<Apertura> Aperturas
		{
			get
			{
				return this.GetTable<Apertura>();
			}
		}

		public System.Data.Linq.Table<Cliente> Clientes
		{
			get
			{
				return this.GetTable<Cliente>();
			}
		}

		public System.Data.Linq.Table<imagen> imagens
		{
			get
			{
				return this.GetTable<imagen>();
			}
		}

		public System.Data.Linq.Table<TipoImagen> TipoImagens
		{
			get
			{
				return this.GetTable<TipoImagen>();
			}
		}

		public System.Data.Linq.Table<MapaSeccion> MapaSeccions
		{
			get
			{
				return this.GetTable<MapaSeccion>();
			}
		}

		public System.Data.Linq.Table<Imagen_Mapa> Imagen_Mapas
		{
			get
			{
				return this.GetTable<Imagen_Mapa>();
			}
		}

		public System.Data.Linq.Table<mapa> mapas
		{
			get
			{
				return this.GetTable<mapa>();
			}
		}

		public System.Data.Linq.Table<Temporada_Teatro> Temporada_Teatros
		{
			get
			{
				return this.GetTable<Temporada_Teatro>();
			}
		}

		public System.Data.Linq.Table<caracteristicas_Membresia> caracteristicas_Membresias
		{
			get
			{
				return this.GetTable<caracteristicas_Membresia>();
			}
		}

		public System.Data.Linq.Table<TicketMembresia> TicketMembresias
		{
			get
			{
				return this.GetTable<TicketMembresia>();
			}
		}

		public System.Data.Linq.Table<Membresia_MembresiaAgrupacion> Membresia_MembresiaAgrupacions
		{
			get
			{
				return this.GetTable<Membresia_MembresiaAgrupacion>();
			}
		}

		public System.Data.Linq.Table<MembresiaAdicionale> MembresiaAdicionales
		{
			get
			{
				return this.GetTable<MembresiaAdicionale>();
			}
		}

		public System.Data.Linq.Table<Membresia> Membresias
		{
			get
			{
				return this.GetTable<Membresia>();
			}
		}

		public System.Data.Linq.Table<FacturaMembresia> FacturaMembresias
		{
			get
			{
				return this.GetTable<FacturaMembresia>();
			}
		}

		public System.Data.Linq.Table<Path> Paths
		{
			get
			{
				return this.GetTable<Path>();
			}
		}

		public System.Data.Linq.Table<MembresiaAgrupacion> MembresiaAgrupacions
		{
			get
			{
				return this.GetTable<MembresiaAgrupacion>();
			}
		}

		public System.Data.Linq.Table<MapaElemento> MapaElementos
		{
			get
			{
				return this.GetTable<MapaElemento>();
			}
		}

		public System.Data.Linq.Table<Transaccion> Transaccions
		{
			get
			{
				return this.GetTable<Transaccion>();
			}
		}

		public System.Data.Linq.Table<Notificacion> Notificacions
		{
			get
			{
				return this.GetTable<Notificacion>();
			}
		}

		public System.Data.Linq.Table<Pais> Pais
		{
			get
			{
				return this.GetTable<Pais>();
			}
		}

		public System.Data.Linq.Table<TourDashboard> TourDashboards
		{
			get
			{
				return this.GetTable<TourDashboard>();
			}
		}

		public System.Data.Linq.Table<UsuariosTour> UsuariosTours
		{
			get
			{
				return this.GetTable<UsuariosTour>();
			}
		}

		public System.Data.Linq.Table<TourFuncion> TourFuncions
		{
			get
			{
				return this.GetTable<TourFuncion>();
			}
		}

		public System.Data.Linq.Table<MontoPaisDashboard> MontoPaisDashboards
		{
			get
			{
				return this.GetTable<MontoPaisDashboard>();
			}
		}

		public System.Data.Linq.Table<UsuarioTour_Tour> UsuarioTour_Tours
		{
			get
			{
				return this.GetTable<UsuarioTour_Tour>();
			}
		}

		public System.Data.Linq.Table<Proveedor> Proveedors
		{
			get
			{
				return this.GetTable<Proveedor>();
			}
		}

		public System.Data.Linq.Table<CategoriaProducto> CategoriaProductos
		{
			get
			{
				return this.GetTable<CategoriaProducto>();
			}
		}

		public System.Data.Linq.Table<TipoProducto> TipoProductos
		{
			get
			{
				return this.GetTable<TipoProducto>();
			}
		}

		public System.Data.Linq.Table<TipoGenero> TipoGeneros
		{
			get
			{
				return this.GetTable<TipoGenero>();
			}
		}

		public System.Data.Linq.Table<Producto> Productos
		{
			get
			{
				return this.GetTable<Producto>();
			}
		}

		public System.Data.Linq.Table<ProductoDesglose> ProductoDesgloses
		{
			get
			{
				return this.GetTable<ProductoDesglose>();
			}
		}

		public System.Data.Linq.Table<Tamano> Tamanos
		{
			get
			{
				return this.GetTable<Tamano>();
			}
		}

		public System.Data.Linq.Table<ProductoFuncion> ProductoFuncions
		{
			get
			{
				return this.GetTable<ProductoFuncion>();
			}
		}

		public System.Data.Linq.Table<Item> Items
		{
			get
			{
				return this.GetTable<Item>();
			}
		}

		public System.Data.Linq.Table<FacturaProducto> FacturaProductos
		{
			get
			{
				return this.GetTable<FacturaProducto>();
			}
		}

		public System.Data.Linq.Table<Devolucion> Devolucions
		{
			get
			{
				return this.GetTable<Devolucion>();
			}
		}

		public System.Data.Linq.Table<Distribucion> Distribucions
		{
			get
			{
				return this.GetTable<Distribucion>();
			}
		}

		public System.Data.Linq.Table<Empresa> Empresas
		{
			get
			{
				return this.GetTable<Empresa>();
			}
		}

		public System.Data.Linq.Table<EventosGratuito> EventosGratuitos
		{
			get
			{
				return this.GetTable<EventosGratuito>();
			}
		}

		public System.Data.Linq.Table<FormatoBoleto> FormatoBoletos
		{
			get
			{
				return this.GetTable<FormatoBoleto>();
			}
		}

		public System.Data.Linq.Table<Productora> Productoras
		{
			get
			{
				return this.GetTable<Productora>();
			}
		}

		public System.Data.Linq.Table<Puesto> Puestos
		{
			get
			{
				return this.GetTable<Puesto>();
			}
		}

		public System.Data.Linq.Table<Recinto> Recintos
		{
			get
			{
				return this.GetTable<Recinto>();
			}
		}

		public System.Data.Linq.Table<Sala> Salas
		{
			get
			{
				return this.GetTable<Sala>();
			}
		}

		public System.Data.Linq.Table<Seccion> Seccions
		{
			get
			{
				return this.GetTable<Seccion>();
			}
		}

		public System.Data.Linq.Table<TipoEntrega> TipoEntregas
		{
			get
			{
				return this.GetTable<TipoEntrega>();
			}
		}

		public System.Data.Linq.Table<Zona> Zonas
		{
			get
			{
				return this.GetTable<Zona>();
			}
		}

		public System.Data.Linq.Table<LoginVideo> LoginVideos
		{
			get
			{
				return this.GetTable<LoginVideo>();
			}
		}

		public System.Data.Linq.Table<Persona> Personas
		{
			get
			{
				return this.GetTable<Persona>();
			}
		}

		public System.Data.Linq.Table<ConfiguracionComercioPai> ConfiguracionComercioPais
		{
			get
			{
				return this.GetTable<ConfiguracionComercioPai>();
			}
		}

		public System.Data.Linq.Table<Consumidor> Consumidors
		{
			get
			{
				return this.GetTable<Consumidor>();
			}
		}

		public System.Data.Linq.Table<Subdominio> Subdominios
		{
			get
			{
				return this.GetTable<Subdominio>();
			}
		}

		public System.Data.Linq.Table<Canal> Canals
		{
			get
			{
				return this.GetTable<Canal>();
			}
		}

		public System.Data.Linq.Table<ConfiguracionComercio> ConfiguracionComercios
		{
			get
			{
				return this.GetTable<ConfiguracionComercio>();
			}
		}

		public System.Data.Linq.Table<Cierre> Cierres
		{
			get
			{
				return this.GetTable<Cierre>();
			}
		}

		public System.Data.Linq.Table<Pago> Pagos
		{
			get
			{
				return this.GetTable<Pago>();
			}
		}

		public System.Data.Linq.Table<FacturaPago> FacturaPagos
		{
			get
			{
				return this.GetTable<FacturaPago>();
			}
		}

		public System.Data.Linq.Table<Region> Regions
		{
			get
			{
				return this.GetTable<Region>();
			}
		}

		public System.Data.Linq.Table<AgrupacionPaisesPorRegion> AgrupacionPaisesPorRegions
		{
			get
			{
				return this.GetTable<AgrupacionPaisesPorRegion>();
			}
		}

		public System.Data.Linq.Table<Carrusel> Carrusels
		{
			get
			{
				return this.GetTable<Carrusel>();
			}
		}

		public System.Data.Linq.Table<SkinOrganizacionDonacion> SkinOrganizacionDonacions
		{
			get
			{
				return this.GetTable<SkinOrganizacionDonacion>();
			}
		}

		public System.Data.Linq.Table<DetalleRegistro> DetalleRegistros
		{
			get
			{
				return this.GetTable<DetalleRegistro>();
			}
		}

		public System.Data.Linq.Table<BannerPai> BannerPais
		{
			get
			{
				return this.GetTable<BannerPai>();
			}
		}

		public System.Data.Linq.Table<PlayFechaRegistro> PlayFechaRegistros
		{
			get
			{
				return this.GetTable<PlayFechaRegistro>();
			}
		}

		public System.Data.Linq.Table<VIdeoPlay_uploaded> VIdeoPlay_uploadeds
		{
			get
			{
				return this.GetTable<VIdeoPlay_uploaded>();
			}
		}

		public System.Data.Linq.Table<Usuario> Usuarios
		{
			get
			{
				return this.GetTable<Usuario>();
			}
		}

		public System.Data.Linq.Table<BannerPlayPortalWeb> BannerPlayPortalWebs
		{
			get
			{
				return this.GetTable<BannerPlayPortalWeb>();
			}
		}

		public System.Data.Linq.Table<play_orderPaid> play_orderPaids
		{
			get
			{
				return this.GetTable<play_orderPaid>();
			}
		}

		public System.Data.Linq.Table<VentasPlay> VentasPlays
		{
			get
			{
				return this.GetTable<VentasPlay>();
			}
		}

		public System.Data.Linq.Table<ReporteIntranet> ReporteIntranets
		{
			get
			{
				return this.GetTable<ReporteIntranet>();
			}
		}

		public System.Data.Linq.Table<VentasTercero> VentasTerceros
		{
			get
			{
				return this.GetTable<VentasTercero>();
			}
		}

		public System.Data.Linq.Table<CodigoValidacionVideo> CodigoValidacionVideos
		{
			get
			{
				return this.GetTable<CodigoValidacionVideo>();
			}
		}

		public System.Data.Linq.Table<Visualizacion> Visualizacions
		{
			get
			{
				return this.GetTable<Visualizacion>();
			}
		}

		public System.Data.Linq.Table<FuncionCodigoDeTercero> FuncionCodigoDeTerceros
		{
			get
			{
				return this.GetTable<FuncionCodigoDeTercero>();
			}
		}

		public System.Data.Linq.Table<CoodigoTercerosParaEnviar> CoodigoTercerosParaEnviars
		{
			get
			{
				return this.GetTable<CoodigoTercerosParaEnviar>();
			}
		}

		public System.Data.Linq.Table<VideoTitle> VideoTitles
		{
			get
			{
				return this.GetTable<VideoTitle>();
			}
		}

		public System.Data.Linq.Table<TipoEntrada> TipoEntradas
		{
			get
			{
				return this.GetTable<TipoEntrada>();
			}
		}

		public System.Data.Linq.Table<CodigoAccesoMultiple> CodigoAccesoMultiples
		{
			get
			{
				return this.GetTable<CodigoAccesoMultiple>();
			}
		}

		public System.Data.Linq.Table<CodigoAccesoMultipleAcceso> CodigoAccesoMultipleAccesos
		{
			get
			{
				return this.GetTable<CodigoAccesoMultipleAcceso>();
			}
		}

		public System.Data.Linq.Table<Funcion> Funcions
		{
			get
			{
				return this.GetTable<Funcion>();
			}
		}

		public System.Data.Linq.Table<CargoServicioExtra> CargoServicioExtras
		{
			get
			{
				return this.GetTable<CargoServicioExtra>();
			}
		}

		public System.Data.Linq.Table<CargoServicioExtraRelacional> CargoServicioExtraRelacionals
		{
			get
			{
				return this.GetTable<CargoServicioExtraRelacional>();
			}
		}

		public System.Data.Linq.Table<Ticket> Tickets
		{
			get
			{
				return this.GetTable<Ticket>();
			}
		}

		public System.Data.Linq.Table<FuncionAbonadoFuncion> FuncionAbonadoFuncions
		{
			get
			{
				return this.GetTable<FuncionAbonadoFuncion>();
			}
		}

		public System.Data.Linq.Table<TicketFuncionesHijo> TicketFuncionesHijos
		{
			get
			{
				return this.GetTable<TicketFuncionesHijo>();
			}
		}

		public System.Data.Linq.Table<Evento> Eventos
		{
			get
			{
				return this.GetTable<Evento>();
			}
		}

		public System.Data.Linq.Table<TransaccionFacturaDigital> TransaccionFacturaDigitals
		{
			get
			{
				return this.GetTable<TransaccionFacturaDigital>();
			}
		}

		public System.Data.Linq.Table<temporalfacturaunidigital> temporalfacturaunidigitals
		{
			get
			{
				return this.GetTable<temporalfacturaunidigital>();
			}
		}

		public System.Data.Linq.Table<Factura> Facturas
		{
			get
			{
				return this.GetTable<Factura>();
			}
		}

		public System.Data.Linq.Table<CiudadRecinto> CiudadRecintos
		{
			get
			{
				return this.GetTable<CiudadRecinto>();
			}
		}

		public System.Data.Linq.Table<Donacion> Donacions
		{
			get
			{
				return this.GetTable<Donacion>();
			}
		}

		public System.Data.Linq.Table<OrganizacionDonacion> OrganizacionDonacions
		{
			get
			{
				return this.GetTable<OrganizacionDonacion>();
			}
		}

		public System.Data.Linq.Table<EmailLogs> EmailsLogs
		{
			get
			{
				return this.GetTable<EmailLogs>();
			}
		}
		
		public System.Data.Linq.Table<EventoFuncione> EventoFunciones
		{
			get
			{
				return this.GetTable<EventoFuncione>();
			}
		}
		
		public System.Data.Linq.Table<EventoEspecifico> EventoEspecificos
		{
			get
			{
				return this.GetTable<EventoEspecifico>();
			}
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ValidarUsuario", IsComposable=true)]
		public IQueryable<ValidarUsuarioResult> ValidarUsuario([global::System.Data.Linq.Mapping.ParameterAttribute(Name="Usuario", DbType="VarChar(MAX)")] string usuario, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Password", DbType="VarChar(MAX)")] string password)
		{
			return this.CreateMethodCallQuery<ValidarUsuarioResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuario, password);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SugerenciasPorCiudad", IsComposable=true)]
		public IQueryable<SugerenciasPorCiudadResult> SugerenciasPorCiudad([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string keywords, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> cantidad)
		{
			return this.CreateMethodCallQuery<SugerenciasPorCiudadResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), keywords, cantidad);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SugerenciasPorEvento", IsComposable=true)]
		public IQueryable<SugerenciasPorEventoResult> SugerenciasPorEvento([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string keywords, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> cantidad)
		{
			return this.CreateMethodCallQuery<SugerenciasPorEventoResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), keywords, cantidad);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ObtenerClave", IsComposable=true)]
		public System.Data.Linq.Binary ObtenerClave([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string password)
		{
			return ((System.Data.Linq.Binary)(this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), password).ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.TodosLosEventos", IsComposable=true)]
		public IQueryable<TodosLosEventosResult> TodosLosEventos([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(20)")] string fecha)
		{
			return this.CreateMethodCallQuery<TodosLosEventosResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fecha);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.MegaMenu", IsComposable=true)]
		public IQueryable<MegaMenuResult> MegaMenu([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			return this.CreateMethodCallQuery<MegaMenuResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), paisid);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ValidarCanal", IsComposable=true)]
		public IQueryable<ValidarCanalResult> ValidarCanal([global::System.Data.Linq.Mapping.ParameterAttribute(Name="Usuario", DbType="VarChar(MAX)")] string usuario, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Password", DbType="VarChar(MAX)")] string password)
		{
			return this.CreateMethodCallQuery<ValidarCanalResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuario, password);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SugerenciasPorRecintoBuscador", IsComposable=true)]
		public IQueryable<SugerenciasPorRecintoBuscadorResult> SugerenciasPorRecintoBuscador([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string keywords, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> cantidad)
		{
			return this.CreateMethodCallQuery<SugerenciasPorRecintoBuscadorResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), keywords, cantidad);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.EventosTaquilla", IsComposable=true)]
		public IQueryable<EventosTaquillaResult> EventosTaquilla([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID)
		{
			return this.CreateMethodCallQuery<EventosTaquillaResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.EtapaActiva", IsComposable=true)]
		public IQueryable<EtapaActivaResult> EtapaActiva([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> seccionID)
		{
			return this.CreateMethodCallQuery<EtapaActivaResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID, seccionID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.EventosByUsuarioID", IsComposable=true)]
		public IQueryable<EventosByUsuarioIDResult> EventosByUsuarioID([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID)
		{
			return this.CreateMethodCallQuery<EventosByUsuarioIDResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionesByUsuarioID", IsComposable=true)]
		public IQueryable<FuncionesByUsuarioIDResult> FuncionesByUsuarioID([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID)
		{
			return this.CreateMethodCallQuery<FuncionesByUsuarioIDResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SugerenciasPorTalento", IsComposable=true)]
		public IQueryable<SugerenciasPorTalentoResult> SugerenciasPorTalento([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string keywords, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> cantidad)
		{
			return this.CreateMethodCallQuery<SugerenciasPorTalentoResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), keywords, cantidad);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ObtenerCiudad", IsComposable=true)]
		public IQueryable<ObtenerCiudadResult> ObtenerCiudad([global::System.Data.Linq.Mapping.ParameterAttribute(Name="PaisID", DbType="Int")] System.Nullable<int> paisID)
		{
			return this.CreateMethodCallQuery<ObtenerCiudadResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), paisID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_CantidadAsignadaPorEvento")]
		public ISingleResult<sp_CantidadAsignadaPorEventoResult> sp_CantidadAsignadaPorEvento()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
			return ((ISingleResult<sp_CantidadAsignadaPorEventoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_EventosMasVendidos")]
		public ISingleResult<sp_EventosMasVendidosResult> sp_EventosMasVendidos()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
			return ((ISingleResult<sp_EventosMasVendidosResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.TodosLosEventosSinFecha", IsComposable=true)]
		public IQueryable<TodosLosEventosSinFechaResult> TodosLosEventosSinFecha()
		{
			return this.CreateMethodCallQuery<TodosLosEventosSinFechaResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.MegaMenuSinPais", IsComposable=true)]
		public IQueryable<MegaMenuSinPaisResult> MegaMenuSinPais()
		{
			return this.CreateMethodCallQuery<MegaMenuSinPaisResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SplitToInt", IsComposable=true)]
		public IQueryable<SplitToIntResult> SplitToInt([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string values)
		{
			return this.CreateMethodCallQuery<SplitToIntResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), values);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_HistogramaAnualSinCortesia")]
		public ISingleResult<sp_HistogramaAnualSinCortesiaResult> sp_HistogramaAnualSinCortesia([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> inicio, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fin, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), inicio, fin, funciones);
			return ((ISingleResult<sp_HistogramaAnualSinCortesiaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_HistogramaMensualSinCortesia")]
		public ISingleResult<sp_HistogramaMensualSinCortesiaResult> sp_HistogramaMensualSinCortesia([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> inicio, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fin, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), inicio, fin, funciones);
			return ((ISingleResult<sp_HistogramaMensualSinCortesiaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_ReporteCantidadDisponible")]
		public ISingleResult<sp_ReporteCantidadDisponibleResult> sp_ReporteCantidadDisponible([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> fID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fID);
			return ((ISingleResult<sp_ReporteCantidadDisponibleResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_TicketsBloqueados")]
		public ISingleResult<sp_TicketsBloqueadosResult> sp_TicketsBloqueados([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> fID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> zID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fID, zID);
			return ((ISingleResult<sp_TicketsBloqueadosResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_ReporteCantidadDisponibleAforo")]
		public ISingleResult<sp_ReporteCantidadDisponibleAforoResult> sp_ReporteCantidadDisponibleAforo([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> fID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> zID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fID, zID);
			return ((ISingleResult<sp_ReporteCantidadDisponibleAforoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_TicketsConStatus")]
		public ISingleResult<sp_TicketsConStatusResult> sp_TicketsConStatus([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> fID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> zID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fID, zID);
			return ((ISingleResult<sp_TicketsConStatusResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FacturaFuncionporUsuarioyFuncionID", IsComposable=true)]
		public IQueryable<FacturaFuncionporUsuarioyFuncionIDResult> FacturaFuncionporUsuarioyFuncionID([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string text)
		{
			return this.CreateMethodCallQuery<FacturaFuncionporUsuarioyFuncionIDResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID, text);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_transaccionesSinRegistro")]
		public ISingleResult<sp_transaccionesSinRegistroResult> sp_transaccionesSinRegistro()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
			return ((ISingleResult<sp_transaccionesSinRegistroResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_BuscarUsuariosFiltrosProductoraEmpresa")]
		public ISingleResult<sp_BuscarUsuariosFiltrosProductoraEmpresaResult> sp_BuscarUsuariosFiltrosProductoraEmpresa([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(20)")] string login, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="EmpresaProductora", DbType="Int")] System.Nullable<int> empresaProductora, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="EsEmpresa", DbType="Int")] System.Nullable<int> esEmpresa)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), login, empresaProductora, esEmpresa);
			return ((ISingleResult<sp_BuscarUsuariosFiltrosProductoraEmpresaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_BuscarEventosFiltrosSGBLight")]
		public ISingleResult<sp_BuscarEventosFiltrosSGBLightResult> sp_BuscarEventosFiltrosSGBLight([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string nombre, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> empresaid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> statusid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> productoraid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), nombre, empresaid, statusid, eventoid, productoraid);
			return ((ISingleResult<sp_BuscarEventosFiltrosSGBLightResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_ObtenerSummaryBandShell")]
		public ISingleResult<sp_ObtenerSummaryBandShellResult> sp_ObtenerSummaryBandShell([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), desde, hasta);
			return ((ISingleResult<sp_ObtenerSummaryBandShellResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ListaCiudad", IsComposable=true)]
		public IQueryable<ListaCiudadResult> ListaCiudad()
		{
			return this.CreateMethodCallQuery<ListaCiudadResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ListaTalento", IsComposable=true)]
		public IQueryable<ListaTalentoResult> ListaTalento()
		{
			return this.CreateMethodCallQuery<ListaTalentoResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ListaEvento", IsComposable=true)]
		public IQueryable<ListaEventoResult> ListaEvento()
		{
			return this.CreateMethodCallQuery<ListaEventoResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ListaRecinto", IsComposable=true)]
		public IQueryable<ListaRecintoResult> ListaRecinto()
		{
			return this.CreateMethodCallQuery<ListaRecintoResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ObtenerProximosEventosPorCiudad", IsComposable=true)]
		public IQueryable<ObtenerProximosEventosPorCiudadResult> ObtenerProximosEventosPorCiudad([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> ciudadID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisID)
		{
			return this.CreateMethodCallQuery<ObtenerProximosEventosPorCiudadResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), ciudadID, paisID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ObtenerGratuitosPorCiudad", IsComposable=true)]
		public IQueryable<ObtenerGratuitosPorCiudadResult> ObtenerGratuitosPorCiudad([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> ciudadID)
		{
			return this.CreateMethodCallQuery<ObtenerGratuitosPorCiudadResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), ciudadID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionPorEventoYCiudad", IsComposable=true)]
		public IQueryable<FuncionPorEventoYCiudadResult> FuncionPorEventoYCiudad([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> ciudadid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<FuncionPorEventoYCiudadResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), ciudadid, eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_BuscarUsuariosFiltros")]
		public ISingleResult<sp_BuscarUsuariosFiltrosResult> sp_BuscarUsuariosFiltros([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(20)")] string login, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="EmpresaProductora", DbType="VarChar(50)")] string empresaProductora, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Empresaid", DbType="Int")] System.Nullable<int> empresaid, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="ProductoraID", DbType="Int")] System.Nullable<int> productoraID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), login, empresaProductora, empresaid, productoraID);
			return ((ISingleResult<sp_BuscarUsuariosFiltrosResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_BuscarEventosFiltros")]
		public ISingleResult<sp_BuscarEventosFiltrosResult> sp_BuscarEventosFiltros([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string nombre, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> categoria, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> statusid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> empresaid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> productoraid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), nombre, categoria, statusid, eventoid, empresaid, productoraid, paisid);
			return ((ISingleResult<sp_BuscarEventosFiltrosResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ObtenerGratuitos", IsComposable=true)]
		public IQueryable<ObtenerGratuitosResult> ObtenerGratuitos()
		{
			return this.CreateMethodCallQuery<ObtenerGratuitosResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_BuscarFacturas")]
		public ISingleResult<SP_BuscarFacturasResult> SP_BuscarFacturas([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> canalID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> statusID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string identificador, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> inicio, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fin, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> empresaID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> productoraID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> zonaID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> seccionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(5)")] string fila, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(5)")] string asiento)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), canalID, statusID, identificador, inicio, fin, eventoID, funcionID, empresaID, productoraID, zonaID, seccionID, fila, asiento);
			return ((ISingleResult<SP_BuscarFacturasResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_BuscarFacturaFuncion")]
		public ISingleResult<SP_BuscarFacturaFuncionResult> SP_BuscarFacturaFuncion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> canalID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> statusID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string identificador, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> inicio, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fin, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> empresaID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> productoraID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> zonaID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> seccionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(5)")] string fila, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(5)")] string asiento, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> pago, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> transaccion)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), canalID, statusID, identificador, inicio, fin, eventoID, funcionID, empresaID, productoraID, zonaID, seccionID, fila, asiento, pago, transaccion);
			return ((ISingleResult<SP_BuscarFacturaFuncionResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionesActivasByUsuarioID", IsComposable=true)]
		public IQueryable<FuncionesActivasByUsuarioIDResult> FuncionesActivasByUsuarioID([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID)
		{
			return this.CreateMethodCallQuery<FuncionesActivasByUsuarioIDResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.PaisesPorEmpresaIDOProductoraID", IsComposable=true)]
		public IQueryable<PaisesPorEmpresaIDOProductoraIDResult> PaisesPorEmpresaIDOProductoraID([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID)
		{
			return this.CreateMethodCallQuery<PaisesPorEmpresaIDOProductoraIDResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionesByUsuarioIDEventoID", IsComposable=true)]
		public IQueryable<FuncionesByUsuarioIDEventoIDResult> FuncionesByUsuarioIDEventoID([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<FuncionesByUsuarioIDEventoIDResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.TodasLasFuncionesByUsuarioIDEventoID", IsComposable=true)]
		public IQueryable<TodasLasFuncionesByUsuarioIDEventoIDResult> TodasLasFuncionesByUsuarioIDEventoID([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<TodasLasFuncionesByUsuarioIDEventoIDResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionesByUsuarioIDEventoIDAutoGestion", IsComposable=true)]
		public IQueryable<FuncionesByUsuarioIDEventoIDAutoGestionResult> FuncionesByUsuarioIDEventoIDAutoGestion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<FuncionesByUsuarioIDEventoIDAutoGestionResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.Sp_ConfiguracionFuncionTeravision")]
		public ISingleResult<Sp_ConfiguracionFuncionTeravisionResult> Sp_ConfiguracionFuncionTeravision([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionid);
			return ((ISingleResult<Sp_ConfiguracionFuncionTeravisionResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.Sp_ObtenerPuestosBloqueados")]
		public ISingleResult<Sp_ObtenerPuestosBloqueadosResult> Sp_ObtenerPuestosBloqueados([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionid);
			return ((ISingleResult<Sp_ObtenerPuestosBloqueadosResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_ObtenerPuestosConCandado")]
		public ISingleResult<SP_ObtenerPuestosConCandadoResult> SP_ObtenerPuestosConCandado([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID);
			return ((ISingleResult<SP_ObtenerPuestosConCandadoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionPorEventoYCiudadNuevo", IsComposable=true)]
		public IQueryable<FuncionPorEventoYCiudadNuevoResult> FuncionPorEventoYCiudadNuevo([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> ciudadid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<FuncionPorEventoYCiudadNuevoResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), ciudadid, eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardVentasSP2")]
		public ISingleResult<DashBoardVentasSP2Result> DashBoardVentasSP2([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string facturafuncionID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), facturafuncionID);
			return ((ISingleResult<DashBoardVentasSP2Result>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardHomeSP2")]
		public ISingleResult<DashBoardHomeSP2Result> DashBoardHomeSP2([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string facturafuncionID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), facturafuncionID);
			return ((ISingleResult<DashBoardHomeSP2Result>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardHomeSP3")]
		public ISingleResult<DashBoardHomeSP3Result> DashBoardHomeSP3([global::System.Data.Linq.Mapping.ParameterAttribute(Name="EventoID", DbType="Int")] System.Nullable<int> eventoID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), eventoID);
			return ((ISingleResult<DashBoardHomeSP3Result>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardHomeSP1")]
		public ISingleResult<DashBoardHomeSP1Result> DashBoardHomeSP1([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fecha, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="PaisID", DbType="Int")] System.Nullable<int> paisID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, fecha, paisID);
			return ((ISingleResult<DashBoardHomeSP1Result>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardObtenerTicketPorFacturaFuncion")]
		public ISingleResult<DashBoardObtenerTicketPorFacturaFuncionResult> DashBoardObtenerTicketPorFacturaFuncion([global::System.Data.Linq.Mapping.ParameterAttribute(Name="FacturaFuncion", DbType="VarChar(MAX)")] string facturaFuncion)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), facturaFuncion);
			return ((ISingleResult<DashBoardObtenerTicketPorFacturaFuncionResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardHomeSP4")]
		public ISingleResult<DashBoardHomeSP4Result> DashBoardHomeSP4([global::System.Data.Linq.Mapping.ParameterAttribute(Name="EventoID", DbType="VarChar(MAX)")] string eventoID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="PaisID", DbType="Int")] System.Nullable<int> paisID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), eventoID, usuarioID, paisID);
			return ((ISingleResult<DashBoardHomeSP4Result>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardSalesSP1")]
		public ISingleResult<DashBoardSalesSP1Result> DashBoardSalesSP1([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaDesde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaHasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, fechaDesde, fechaHasta, funciones);
			return ((ISingleResult<DashBoardSalesSP1Result>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ObtenerTipoentradasPorZonaID")]
		public ISingleResult<ObtenerTipoentradasPorZonaIDResult> ObtenerTipoentradasPorZonaID([global::System.Data.Linq.Mapping.ParameterAttribute(Name="Zonas", DbType="VarChar(2000)")] string zonas)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), zonas);
			return ((ISingleResult<ObtenerTipoentradasPorZonaIDResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardSalesSP2")]
		public ISingleResult<DashBoardSalesSP2Result> DashBoardSalesSP2([global::System.Data.Linq.Mapping.ParameterAttribute(Name="FacturaFuncion", DbType="VarChar(MAX)")] string facturaFuncion)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), facturaFuncion);
			return ((ISingleResult<DashBoardSalesSP2Result>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionesByUsuarioIDBetweenDate", IsComposable=true)]
		public IQueryable<FuncionesByUsuarioIDBetweenDateResult> FuncionesByUsuarioIDBetweenDate([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Fechaini", DbType="DateTime")] System.Nullable<System.DateTime> fechaini, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="FechaFin", DbType="DateTime")] System.Nullable<System.DateTime> fechaFin)
		{
			return this.CreateMethodCallQuery<FuncionesByUsuarioIDBetweenDateResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, fechaini, fechaFin);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_ObtenerPuestosConCandadoMapas")]
		public ISingleResult<SP_ObtenerPuestosConCandadoMapasResult> SP_ObtenerPuestosConCandadoMapas([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Codigo", DbType="VarChar(50)")] string codigo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID, codigo);
			return ((ISingleResult<SP_ObtenerPuestosConCandadoMapasResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.Sp_ObtenerZonasySecciones")]
		public ISingleResult<Sp_ObtenerZonasySeccionesResult> Sp_ObtenerZonasySecciones([global::System.Data.Linq.Mapping.ParameterAttribute(Name="Mapawebnewid", DbType="Int")] System.Nullable<int> mapawebnewid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), mapawebnewid, funcionid);
			return ((ISingleResult<Sp_ObtenerZonasySeccionesResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ConsultaTicketReimpresionPorFacturas")]
		public ISingleResult<ConsultaTicketReimpresionPorFacturasResult> ConsultaTicketReimpresionPorFacturas([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string facturas)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), facturas);
			return ((ISingleResult<ConsultaTicketReimpresionPorFacturasResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.Sp_ValidarPromocode")]
		public ISingleResult<Sp_ValidarPromocodeResult> Sp_ValidarPromocode([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string promocode, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> utcnow)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), promocode, funcionid, utcnow);
			return ((ISingleResult<Sp_ValidarPromocodeResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_BuscarFacturaMembresia")]
		public ISingleResult<SP_BuscarFacturaMembresiaResult> SP_BuscarFacturaMembresia([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> canalID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> statusID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string identificador, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> inicio, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fin, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> pr, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> gs, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> sus, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> empresaID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> productoraID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> pago, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> transaccion)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), canalID, statusID, identificador, inicio, fin, pr, gs, sus, empresaID, productoraID, pago, transaccion);
			return ((ISingleResult<SP_BuscarFacturaMembresiaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.CanjeTaquillaEfectivoWebChile", IsComposable=true)]
		public IQueryable<CanjeTaquillaEfectivoWebChileResult> CanjeTaquillaEfectivoWebChile([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> orden, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid)
		{
			return this.CreateMethodCallQuery<CanjeTaquillaEfectivoWebChileResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), orden, usuarioid);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.CanjeTaquillaWebChile", IsComposable=true)]
		public IQueryable<CanjeTaquillaWebChileResult> CanjeTaquillaWebChile([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> orden, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid)
		{
			return this.CreateMethodCallQuery<CanjeTaquillaWebChileResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), orden, usuarioid);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DisponibilidadPorFuncion", IsComposable=true)]
		public IQueryable<DisponibilidadPorFuncionResult> DisponibilidadPorFuncion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID)
		{
			return this.CreateMethodCallQuery<DisponibilidadPorFuncionResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ConsultaFacturasReimpresion")]
		public ISingleResult<ConsultaFacturasReimpresionResult> ConsultaFacturasReimpresion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID);
			return ((ISingleResult<ConsultaFacturasReimpresionResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionEventoYCiudadconAgotados", IsComposable=true)]
		public IQueryable<FuncionEventoYCiudadconAgotadosResult> FuncionEventoYCiudadconAgotados([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> ciudadid)
		{
			return this.CreateMethodCallQuery<FuncionEventoYCiudadconAgotadosResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), ciudadid);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.etapasPorFuncion", IsComposable=true)]
		public IQueryable<etapasPorFuncionResult> etapasPorFuncion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID)
		{
			return this.CreateMethodCallQuery<etapasPorFuncionResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.obtenerSeccionesSinEtapa")]
		public ISingleResult<obtenerSeccionesSinEtapaResult> obtenerSeccionesSinEtapa([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string secciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID, secciones);
			return ((ISingleResult<obtenerSeccionesSinEtapaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.obtenerSeccionesSintipoentrada")]
		public ISingleResult<obtenerSeccionesSintipoentradaResult> obtenerSeccionesSintipoentrada([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string secciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID, secciones);
			return ((ISingleResult<obtenerSeccionesSintipoentradaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionesActivasPaisByUsuarioID", IsComposable=true)]
		public IQueryable<FuncionesActivasPaisByUsuarioIDResult> FuncionesActivasPaisByUsuarioID([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Date")] System.Nullable<System.DateTime> fecha)
		{
			return this.CreateMethodCallQuery<FuncionesActivasPaisByUsuarioIDResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, paisID, fecha);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ListaEventoPorPais", IsComposable=true)]
		public IQueryable<ListaEventoPorPaisResult> ListaEventoPorPais([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisID)
		{
			return this.CreateMethodCallQuery<ListaEventoPorPaisResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), paisID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.EventosTaquillaChile", IsComposable=true)]
		public IQueryable<EventosTaquillaChileResult> EventosTaquillaChile([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID)
		{
			return this.CreateMethodCallQuery<EventosTaquillaChileResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ValidarUsuarioPais", IsComposable=true)]
		public IQueryable<ValidarUsuarioPaisResult> ValidarUsuarioPais([global::System.Data.Linq.Mapping.ParameterAttribute(Name="Usuario", DbType="VarChar(MAX)")] string usuario, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Password", DbType="VarChar(MAX)")] string password, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> pais)
		{
			return this.CreateMethodCallQuery<ValidarUsuarioPaisResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuario, password, pais);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.EventosTaquillaPorPais", IsComposable=true)]
		public IQueryable<EventosTaquillaPorPaisResult> EventosTaquillaPorPais([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisID)
		{
			return this.CreateMethodCallQuery<EventosTaquillaPorPaisResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, paisID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.CanjeTaquillaWebEfectivo", IsComposable=true)]
		public IQueryable<CanjeTaquillaWebEfectivoResult> CanjeTaquillaWebEfectivo([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> orden, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid)
		{
			return this.CreateMethodCallQuery<CanjeTaquillaWebEfectivoResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), paisid, orden, usuarioid);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.CanjeTaquillaWeb", IsComposable=true)]
		public IQueryable<CanjeTaquillaWebResult> CanjeTaquillaWeb([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> orden, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid)
		{
			return this.CreateMethodCallQuery<CanjeTaquillaWebResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), paisid, orden, usuarioid);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionEventoconAgotadosPorRecintoParaCine", IsComposable=true)]
		public IQueryable<FuncionEventoconAgotadosPorRecintoParaCineResult> FuncionEventoconAgotadosPorRecintoParaCine([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> recintoid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fecha)
		{
			return this.CreateMethodCallQuery<FuncionEventoconAgotadosPorRecintoParaCineResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), recintoid, fecha);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DetalleWeb", IsComposable=true)]
		public IQueryable<DetalleWebResult> DetalleWeb([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID)
		{
			return this.CreateMethodCallQuery<DetalleWebResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.PrecioPorSeccion", IsComposable=true)]
		public IQueryable<PrecioPorSeccionResult> PrecioPorSeccion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID)
		{
			return this.CreateMethodCallQuery<PrecioPorSeccionResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ConsultaFacturasReimpresionPorPais")]
		public ISingleResult<ConsultaFacturasReimpresionPorPaisResult> ConsultaFacturasReimpresionPorPais([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, paisID);
			return ((ISingleResult<ConsultaFacturasReimpresionPorPaisResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_BuscarFacturaFuncionTaquilla")]
		public ISingleResult<SP_BuscarFacturaFuncionTaquillaResult> SP_BuscarFacturaFuncionTaquilla([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string identificador)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), paisID, usuarioID, identificador);
			return ((ISingleResult<SP_BuscarFacturaFuncionTaquillaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_BuscarFacturaFuncionTaquillaTotal")]
		public ISingleResult<SP_BuscarFacturaFuncionTaquillaTotalResult> SP_BuscarFacturaFuncionTaquillaTotal([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string identificador)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), paisID, usuarioID, identificador);
			return ((ISingleResult<SP_BuscarFacturaFuncionTaquillaTotalResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.obtenerSeccionSinEtapa")]
		public ISingleResult<obtenerSeccionSinEtapaResult> obtenerSeccionSinEtapa([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string seccion)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID, seccion);
			return ((ISingleResult<obtenerSeccionSinEtapaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_ObtenerMembresiasPorID")]
		public ISingleResult<sp_ObtenerMembresiasPorIDResult> sp_ObtenerMembresiasPorID([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> membresiaID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), membresiaID);
			return ((ISingleResult<sp_ObtenerMembresiasPorIDResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_ObtenerFacturasMembresia")]
		public ISingleResult<SP_ObtenerFacturasMembresiaResult> SP_ObtenerFacturasMembresia([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> canalID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> statusID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(500)")] string nombrecliente, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Emailcliente", DbType="VarChar(100)")] string emailcliente)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), canalID, statusID, nombrecliente, emailcliente);
			return ((ISingleResult<SP_ObtenerFacturasMembresiaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionPorEventoConAgotados", IsComposable=true)]
		public IQueryable<FuncionPorEventoConAgotadosResult> FuncionPorEventoConAgotados([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<FuncionPorEventoConAgotadosResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionPorEventoYCiudadconAgotados", IsComposable=true)]
		public IQueryable<FuncionPorEventoYCiudadconAgotadosResult> FuncionPorEventoYCiudadconAgotados([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> ciudadid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<FuncionPorEventoYCiudadconAgotadosResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), ciudadid, eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ObtenerLeyenda", IsComposable=true)]
		public IQueryable<ObtenerLeyendaResult> ObtenerLeyenda([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID)
		{
			return this.CreateMethodCallQuery<ObtenerLeyendaResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardFacturasConTickets")]
		public ISingleResult<DashBoardFacturasConTicketsResult> DashBoardFacturasConTickets([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fecha, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="PaisID", DbType="Int")] System.Nullable<int> paisID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, fecha, paisID);
			return ((ISingleResult<DashBoardFacturasConTicketsResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionPorEventoYCiudadconAgotadosYDominio", IsComposable=true)]
		public IQueryable<FuncionPorEventoYCiudadconAgotadosYDominioResult> FuncionPorEventoYCiudadconAgotadosYDominio([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> ciudadid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<FuncionPorEventoYCiudadconAgotadosYDominioResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), ciudadid, eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_ObtenerDisponibidadSeccion")]
		public ISingleResult<sp_ObtenerDisponibidadSeccionResult> sp_ObtenerDisponibidadSeccion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionid);
			return ((ISingleResult<sp_ObtenerDisponibidadSeccionResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_ObtenerOrdenesnoEnviadas")]
		public ISingleResult<sp_ObtenerOrdenesnoEnviadasResult> sp_ObtenerOrdenesnoEnviadas()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())));
			return ((ISingleResult<sp_ObtenerOrdenesnoEnviadasResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ValidarUsuarioTour", IsComposable=true)]
		public IQueryable<ValidarUsuarioTourResult> ValidarUsuarioTour([global::System.Data.Linq.Mapping.ParameterAttribute(Name="Usuario", DbType="VarChar(MAX)")] string usuario, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Password", DbType="VarChar(MAX)")] string password)
		{
			return this.CreateMethodCallQuery<ValidarUsuarioTourResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuario, password);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.UsariosPorTour", IsComposable=true)]
		public IQueryable<UsariosPorTourResult> UsariosPorTour([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> tourID)
		{
			return this.CreateMethodCallQuery<UsariosPorTourResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), tourID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashboardTour", IsComposable=true)]
		public IQueryable<DashboardTourResult> DashboardTour([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> tourID)
		{
			return this.CreateMethodCallQuery<DashboardTourResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), tourID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionPorEventoConAgotadosSkin", IsComposable=true)]
		public IQueryable<FuncionPorEventoConAgotadosSkinResult> FuncionPorEventoConAgotadosSkin([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<FuncionPorEventoConAgotadosSkinResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ResumendeVentasPorFuncionesHistoricos_1", IsComposable=true)]
		public IQueryable<ResumendeVentasPorFuncionesHistoricos_1Result> ResumendeVentasPorFuncionesHistoricos_1([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funcionID)
		{
			return this.CreateMethodCallQuery<ResumendeVentasPorFuncionesHistoricos_1Result>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ResumendeVentasPorFuncionesHistoricos_2", IsComposable=true)]
		public IQueryable<ResumendeVentasPorFuncionesHistoricos_2Result> ResumendeVentasPorFuncionesHistoricos_2([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funcionID)
		{
			return this.CreateMethodCallQuery<ResumendeVentasPorFuncionesHistoricos_2Result>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_ObtenerEventoPorID")]
		public ISingleResult<sp_ObtenerEventoPorIDResult> sp_ObtenerEventoPorID([global::System.Data.Linq.Mapping.ParameterAttribute(Name="ID", DbType="Int")] System.Nullable<int> iD, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Idioma", DbType="VarChar(2)")] string idioma)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), iD, idioma);
			return ((ISingleResult<sp_ObtenerEventoPorIDResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_ObtenerMenorPrecioPorFuncion")]
		public ISingleResult<SP_ObtenerMenorPrecioPorFuncionResult> SP_ObtenerMenorPrecioPorFuncion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> fnID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fnID);
			return ((ISingleResult<SP_ObtenerMenorPrecioPorFuncionResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionPorEventoConAgotadosSkinV2", IsComposable=true)]
		public IQueryable<FuncionPorEventoConAgotadosSkinV2Result> FuncionPorEventoConAgotadosSkinV2([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<FuncionPorEventoConAgotadosSkinV2Result>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DetalleWebNuevo", IsComposable=true)]
		public IQueryable<DetalleWebNuevoResult> DetalleWebNuevo([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID)
		{
			return this.CreateMethodCallQuery<DetalleWebNuevoResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ValidarVideoLogin", IsComposable=true)]
		public IQueryable<ValidarVideoLoginResult> ValidarVideoLogin([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string email, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="Password", DbType="VarChar(MAX)")] string password)
		{
			return this.CreateMethodCallQuery<ValidarVideoLoginResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), email, password);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_TaquillaObtenerCierre")]
		public ISingleResult<SP_TaquillaObtenerCierreResult> SP_TaquillaObtenerCierre([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="PaisID", DbType="Int")] System.Nullable<int> paisID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="CierreID", DbType="Int")] System.Nullable<int> cierreID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, paisID, cierreID);
			return ((ISingleResult<SP_TaquillaObtenerCierreResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_TaquillaObtenerResumenDeVenta")]
		public ISingleResult<SP_TaquillaObtenerResumenDeVentaResult> SP_TaquillaObtenerResumenDeVenta([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="PaisID", DbType="Int")] System.Nullable<int> paisID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, paisID);
			return ((ISingleResult<SP_TaquillaObtenerResumenDeVentaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.FuncionesByUsuarioIDEventoIDSinStatus", IsComposable=true)]
		public IQueryable<FuncionesByUsuarioIDEventoIDSinStatusResult> FuncionesByUsuarioIDEventoIDSinStatus([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID)
		{
			return this.CreateMethodCallQuery<FuncionesByUsuarioIDEventoIDSinStatusResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, eventoID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SPAPI_ObteneReportesPorUsuario")]
		public ISingleResult<SPAPI_ObteneReportesPorUsuarioResult> SPAPI_ObteneReportesPorUsuario([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID);
			return ((ISingleResult<SPAPI_ObteneReportesPorUsuarioResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SPAPI_ObtenerVisulizacionesGraficaDashboardPlay")]
		public ISingleResult<SPAPI_ObtenerVisulizacionesGraficaDashboardPlayResult> SPAPI_ObtenerVisulizacionesGraficaDashboardPlay([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="FechaInt", DbType="DateTime")] System.Nullable<System.DateTime> fechaInt, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="FechaFin", DbType="DateTime")] System.Nullable<System.DateTime> fechaFin)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, fechaInt, fechaFin);
			return ((ISingleResult<SPAPI_ObtenerVisulizacionesGraficaDashboardPlayResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SPAPI_ObtenerVisulizacionesporRangoDashboardPlay")]
		public ISingleResult<SPAPI_ObtenerVisulizacionesporRangoDashboardPlayResult> SPAPI_ObtenerVisulizacionesporRangoDashboardPlay([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="FechaInt", DbType="DateTime")] System.Nullable<System.DateTime> fechaInt, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="FechaFin", DbType="DateTime")] System.Nullable<System.DateTime> fechaFin)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, fechaInt, fechaFin);
			return ((ISingleResult<SPAPI_ObtenerVisulizacionesporRangoDashboardPlayResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SPAPI_ObtenerVisualizacionesPorVideo")]
		public ISingleResult<SPAPI_ObtenerVisualizacionesPorVideoResult> SPAPI_ObtenerVisualizacionesPorVideo([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="VideoID", DbType="Int")] System.Nullable<int> videoID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, videoID);
			return ((ISingleResult<SPAPI_ObtenerVisualizacionesPorVideoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SPAPI_ObtenerVideoPorUsuario")]
		public ISingleResult<SPAPI_ObtenerVideoPorUsuarioResult> SPAPI_ObtenerVideoPorUsuario([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID);
			return ((ISingleResult<SPAPI_ObtenerVideoPorUsuarioResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_ObtenerTiposdeEntrada")]
		public ISingleResult<sp_ObtenerTiposdeEntradaResult> sp_ObtenerTiposdeEntrada([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> now, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> taquilla)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionid, now, taquilla);
			return ((ISingleResult<sp_ObtenerTiposdeEntradaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ObtenerGratuitosPorPais", IsComposable=true)]
		public IQueryable<ObtenerGratuitosPorPaisResult> ObtenerGratuitosPorPais([global::System.Data.Linq.Mapping.ParameterAttribute(Name="PaisID", DbType="Int")] System.Nullable<int> paisID)
		{
			return this.CreateMethodCallQuery<ObtenerGratuitosPorPaisResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), paisID);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeDonaciones")]
		public ISingleResult<NewDashBoardHomeDonacionesResult> NewDashBoardHomeDonaciones([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeDonacionesResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeTicketPorDia")]
		public ISingleResult<NewDashBoardHomeTicketPorDiaResult> NewDashBoardHomeTicketPorDia([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeTicketPorDiaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeDonacionesPorDia")]
		public ISingleResult<NewDashBoardHomeDonacionesPorDiaResult> NewDashBoardHomeDonacionesPorDia([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeDonacionesPorDiaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeStreaming")]
		public ISingleResult<NewDashBoardHomeStreamingResult> NewDashBoardHomeStreaming([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeStreamingResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeStreamingPorDia")]
		public ISingleResult<NewDashBoardHomeStreamingPorDiaResult> NewDashBoardHomeStreamingPorDia([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeStreamingPorDiaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeTicket")]
		public ISingleResult<NewDashBoardHomeTicketResult> NewDashBoardHomeTicket([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeTicketResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeAgregado")]
		public ISingleResult<NewDashBoardHomeAgregadoResult> NewDashBoardHomeAgregado([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeAgregadoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeVentaporCanales")]
		public ISingleResult<NewDashBoardHomeVentaporCanalesResult> NewDashBoardHomeVentaporCanales([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeVentaporCanalesResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeRecaudacionDonacionesPorTipopago")]
		public ISingleResult<NewDashBoardHomeRecaudacionDonacionesPorTipopagoResult> NewDashBoardHomeRecaudacionDonacionesPorTipopago([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeRecaudacionDonacionesPorTipopagoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeRecaudacionStreamingPorTipopago")]
		public ISingleResult<NewDashBoardHomeRecaudacionStreamingPorTipopagoResult> NewDashBoardHomeRecaudacionStreamingPorTipopago([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeRecaudacionStreamingPorTipopagoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeRecaudacionTicketsPorTipopago")]
		public ISingleResult<NewDashBoardHomeRecaudacionTicketsPorTipopagoResult> NewDashBoardHomeRecaudacionTicketsPorTipopago([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeRecaudacionTicketsPorTipopagoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeVentasPorEvento")]
		public ISingleResult<NewDashBoardHomeVentasPorEventoResult> NewDashBoardHomeVentasPorEvento([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeVentasPorEventoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.BackstageTicketPromocode")]
		public ISingleResult<BackstageTicketPromocodeResult> BackstageTicketPromocode([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechadesde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechahasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fechadesde, fechahasta, funciones);
			return ((ISingleResult<BackstageTicketPromocodeResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.BackstageTicketVendidoyDisponibilidad")]
		public ISingleResult<BackstageTicketVendidoyDisponibilidadResult> BackstageTicketVendidoyDisponibilidad([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechadesde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechahasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fechadesde, fechahasta, funciones);
			return ((ISingleResult<BackstageTicketVendidoyDisponibilidadResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.BackstageVentasMetodoPAgo")]
		public ISingleResult<BackstageVentasMetodoPAgoResult> BackstageVentasMetodoPAgo([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechadesde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechahasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fechadesde, fechahasta, funciones);
			return ((ISingleResult<BackstageVentasMetodoPAgoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.BackstageVentasPorCanal")]
		public ISingleResult<BackstageVentasPorCanalResult> BackstageVentasPorCanal([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechadesde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechahasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fechadesde, fechahasta, funciones);
			return ((ISingleResult<BackstageVentasPorCanalResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardObtenerVideoPorProductoraEmpresa")]
		public ISingleResult<DashBoardObtenerVideoPorProductoraEmpresaResult> DashBoardObtenerVideoPorProductoraEmpresa([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID);
			return ((ISingleResult<DashBoardObtenerVideoPorProductoraEmpresaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardVentasPorAccesoVideo")]
		public ISingleResult<DashBoardVentasPorAccesoVideoResult> DashBoardVentasPorAccesoVideo([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> video, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaD, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaH)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), video, fechaD, fechaH);
			return ((ISingleResult<DashBoardVentasPorAccesoVideoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardVentasPorAccesoVideoTercero")]
		public ISingleResult<DashBoardVentasPorAccesoVideoTerceroResult> DashBoardVentasPorAccesoVideoTercero([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> video, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaD, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaH)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), video, fechaD, fechaH);
			return ((ISingleResult<DashBoardVentasPorAccesoVideoTerceroResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardVentasVideoPorMetodoPAgo")]
		public ISingleResult<DashBoardVentasVideoPorMetodoPAgoResult> DashBoardVentasVideoPorMetodoPAgo([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> video, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaD, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaH)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), video, fechaD, fechaH);
			return ((ISingleResult<DashBoardVentasVideoPorMetodoPAgoResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardVentasVideoGrafica")]
		public ISingleResult<DashBoardVentasVideoGraficaResult> DashBoardVentasVideoGrafica([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> video, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaD, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaH)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), video, fechaD, fechaH);
			return ((ISingleResult<DashBoardVentasVideoGraficaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardDetalleVentaStream")]
		public ISingleResult<DashBoardDetalleVentaStreamResult> DashBoardDetalleVentaStream([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> video, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaD, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaH)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), video, fechaD, fechaH);
			return ((ISingleResult<DashBoardDetalleVentaStreamResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ControlAccesoReportes", IsComposable=true)]
		public IQueryable<ControlAccesoReportesResult> ControlAccesoReportes([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string text)
		{
			return this.CreateMethodCallQuery<ControlAccesoReportesResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionID, text);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_AccesoTicketSeguridad")]
		public ISingleResult<SP_AccesoTicketSeguridadResult> SP_AccesoTicketSeguridad([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> ticketId)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), ticketId);
			return ((ISingleResult<SP_AccesoTicketSeguridadResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.CustomerPuedeComprarTickets")]
		public ISingleResult<CustomerPuedeComprarTicketsResult> CustomerPuedeComprarTickets([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string customerEmail, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> functionId)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), customerEmail, functionId);
			return ((ISingleResult<CustomerPuedeComprarTicketsResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SPApi_ObtenerValoresComisionPorDetalleRegistroID")]
		public ISingleResult<SPApi_ObtenerValoresComisionPorDetalleRegistroIDResult> SPApi_ObtenerValoresComisionPorDetalleRegistroID([global::System.Data.Linq.Mapping.ParameterAttribute(Name="DetalleRegistroID", DbType="Int")] System.Nullable<int> detalleRegistroID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), detalleRegistroID);
			return ((ISingleResult<SPApi_ObtenerValoresComisionPorDetalleRegistroIDResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_ObtenerFuncionesDeTaquillaWeb")]
		public ISingleResult<SP_ObtenerFuncionesDeTaquillaWebResult> SP_ObtenerFuncionesDeTaquillaWeb([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, eventoID, paisID);
			return ((ISingleResult<SP_ObtenerFuncionesDeTaquillaWebResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_AccesoTicketSeguridadPA")]
		public ISingleResult<SP_AccesoTicketSeguridadPAResult> SP_AccesoTicketSeguridadPA([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> pagoId)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), pagoId);
			return ((ISingleResult<SP_AccesoTicketSeguridadPAResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_AccesoTicketSeguridadTR")]
		public ISingleResult<SP_AccesoTicketSeguridadTRResult> SP_AccesoTicketSeguridadTR([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> transaccionId)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), transaccionId);
			return ((ISingleResult<SP_AccesoTicketSeguridadTRResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_AccesoTicketSeguridadMultiplePA")]
		public ISingleResult<SP_AccesoTicketSeguridadMultiplePAResult> SP_AccesoTicketSeguridadMultiplePA([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> pagoId)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), pagoId);
			return ((ISingleResult<SP_AccesoTicketSeguridadMultiplePAResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SP_AccesoTicketSeguridadMultipleTR")]
		public ISingleResult<SP_AccesoTicketSeguridadMultipleTRResult> SP_AccesoTicketSeguridadMultipleTR([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> transaccionId)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), transaccionId);
			return ((ISingleResult<SP_AccesoTicketSeguridadMultipleTRResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.obtenerPuestosVendidosInhabilitados", IsComposable=true)]
		public IQueryable<obtenerPuestosVendidosInhabilitadosResult> obtenerPuestosVendidosInhabilitados([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionid)
		{
			return this.CreateMethodCallQuery<obtenerPuestosVendidosInhabilitadosResult>(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), funcionid);
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.BackstageTicketVentaPorZona")]
		public ISingleResult<BackstageTicketVentaPorZonaResult> BackstageTicketVentaPorZona([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechadesde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechahasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fechadesde, fechahasta, funciones);
			return ((ISingleResult<BackstageTicketVentaPorZonaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.BackstageVentasPorTaquillero")]
		public ISingleResult<BackstageVentasPorTaquilleroResult> BackstageVentasPorTaquillero([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechadesde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechahasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fechadesde, fechahasta, funciones);
			return ((ISingleResult<BackstageVentasPorTaquilleroResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.BackstageVentasTicketsCortesia")]
		public ISingleResult<BackstageVentasTicketsCortesiaResult> BackstageVentasTicketsCortesia([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechadesde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechahasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string funciones)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fechadesde, fechahasta, funciones);
			return ((ISingleResult<BackstageVentasTicketsCortesiaResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeTicketFuncion")]
		public ISingleResult<NewDashBoardHomeTicketFuncionResult> NewDashBoardHomeTicketFuncion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeTicketFuncionResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.NewDashBoardHomeDesglosadoFuncion")]
		public ISingleResult<NewDashBoardHomeDesglosadoFuncionResult> NewDashBoardHomeDesglosadoFuncion([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> usuarioid, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> desde, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> hasta, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> paisid)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioid, desde, hasta, paisid);
			return ((ISingleResult<NewDashBoardHomeDesglosadoFuncionResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardFacturasConTickets")]
		[global::System.Data.Linq.Mapping.ResultType(typeof(Ticket))]
		[global::System.Data.Linq.Mapping.ResultType(typeof(FacturaFuncion))]
		public IMultipleResults GetMultipleResultSet([global::System.Data.Linq.Mapping.ParameterAttribute(Name="UsuarioID", DbType="Int")] System.Nullable<int> usuarioID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fecha, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="PaisID", DbType="Int")] System.Nullable<int> paisID)
		{
			try
			{
				IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), usuarioID, fecha, paisID);
				return ((IMultipleResults)(result.ReturnValue));
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
	}
}
#pragma warning restore 1591
