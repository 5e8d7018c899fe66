/*
 * Declares the plain data types that the rest of the program passes around for ticket sales, event
 * subscriptions, access control, card payments, users and roles, streaming video sales, and
 * printing. None of them holds logic: most keep each value in a private backing field behind a
 * public get/set property that stores and returns it unchanged, so nothing here validates, copies
 * or computes anything. Types refer to one another by reference: Ticket holds a TipoEntrada and
 * PersonalizacionTicket entries, Usuario holds TourDashboard entries with PaisTour children, and
 * TransaccionSalidaTB holds a cardDetail and wsTransactionDetailOutput entries. Arrays stay null
 * until assigned, except Ticket's personalization array, which its constructor sets to an empty
 * array. Value-typed members start at their C# defaults: 0, false, or DateTime.MinValue.
 */
namespace ZALLADOR.Objetos
{

    /// <summary>
    /// Pairs one batch of Suscripcion entries with a separate CantidadPaginas count. Nothing ties
    /// the count to the array length, so code that fills one must set the other itself. For
    /// example, an array of 10 entries can sit beside a CantidadPaginas of 0 if only the array is
    /// assigned.
    /// </summary>
    public class SuscripcionPaginado
     {
        /// <summary>
        /// Null on a new instance, so a reader gets null rather than an empty array until the
        /// Suscripcion setter has run.
        /// </summary>
        private Suscripcion[] suscripcionField;

        /// <summary>
        /// Starts at 0, which is also what a reader sees when the setter is never called. An unset
        /// value and a stored 0 cannot be told apart.
        /// </summary>
        private int cantidadPaginasField;
        /// <summary>
        /// The getter returns the same array reference the setter received. Element changes made
        /// through any holder of that reference show up in later reads.
        /// </summary>
        public   Suscripcion[] Suscripcion
        {
            get
            {
                return this.suscripcionField;
            }
            set
            {
                this.suscripcionField = value;
            }
        }

        public   int CantidadPaginas
        {
            get
            {
                return this.cantidadPaginasField;
            }
            set
            {
                this.cantidadPaginasField = value;
            }
        }
    }

    /// <summary>
    /// Groups an event's ID and name with its FuncionSuscripcion entries, four independent purchase
    /// counters, and per-ticket availability records. It derives from Base, so members declared
    /// there also come with every instance.
    /// </summary>
    public class EventoSuscripcion : Base
    {

        /// <summary>
        /// Plain int: 0 until set, and any int, including a negative one, is stored as given.
        /// </summary>
        private int eventoIDField;

        /// <summary>
        /// Reached only through the lowercase funciones property; null until assigned.
        /// </summary>
        private FuncionSuscripcion[] funcionesField;

        private string eventoNombreField;

        /// <summary>
        /// The four counters below are stored independently. This class never compares
        /// CantidadCompras with CantidadComprasPermitidas, or the discount counter with its
        /// permitted value, so a count above its permitted figure, such as 5 against 3, is held
        /// without complaint.
        /// </summary>
        private int cantidadComprasField;

        private int cantidadComprasPermitidasField;

        private int cantidadComprasDescuentosField;

        private int cantidadComprasDescuentosPermitidasField;

        /// <summary>
        /// Availability records for individual tickets of this event; null until the property of
        /// the same name is assigned.
        /// </summary>
        private DisponibilidadEventoConsumidorTicket[] disponibilidadEventoConsumidorTicketField;
        public   int EventoID
        {
            get
            {
                return this.eventoIDField;
            }
            set
            {
                this.eventoIDField = value;
            }
        }

        /// <summary>
        /// Callers must use this lowercase name; it is the only accessor for funcionesField.
        /// </summary>
        public   FuncionSuscripcion[] funciones
        {
            get
            {
                return this.funcionesField;
            }
            set
            {
                this.funcionesField = value;
            }
        }

        public   string EventoNombre
        {
            get
            {
                return this.eventoNombreField;
            }
            set
            {
                this.eventoNombreField = value;
            }
        }

        public   int CantidadCompras
        {
            get
            {
                return this.cantidadComprasField;
            }
            set
            {
                this.cantidadComprasField = value;
            }
        }

        public   int CantidadComprasPermitidas
        {
            get
            {
                return this.cantidadComprasPermitidasField;
            }
            set
            {
                this.cantidadComprasPermitidasField = value;
            }
        }

        public   int CantidadComprasDescuentos
        {
            get
            {
                return this.cantidadComprasDescuentosField;
            }
            set
            {
                this.cantidadComprasDescuentosField = value;
            }
        }

        public   int CantidadComprasDescuentosPermitidas
        {
            get
            {
                return this.cantidadComprasDescuentosPermitidasField;
            }
            set
            {
                this.cantidadComprasDescuentosPermitidasField = value;
            }
        }

        /// <summary>
        /// The property shares its name with its element type. C# allows this: inside this class a
        /// bare DisponibilidadEventoConsumidorTicket means the type where a type is expected and
        /// the property where a value is expected.
        /// </summary>
        public   DisponibilidadEventoConsumidorTicket[] DisponibilidadEventoConsumidorTicket
        {
            get
            {
                return this.disponibilidadEventoConsumidorTicketField;
            }
            set
            {
                this.disponibilidadEventoConsumidorTicketField = value;
            }
        }
    }

    /// <summary>
    /// Links one ticket to a function (FuncionID, FechaFuncion), a transaction ID, a discount flag
    /// and its own availability ID. It holds both a Boleto object and a separate TicketID int.
    /// </summary>
    public class DisponibilidadEventoConsumidorTicket : Base
    {

        /// <summary>
        /// Holds the Boleto object behind the Ticket property. It is set independently of
        /// ticketIDField, and nothing here keeps the two consistent.
        /// </summary>
        private Boleto ticketField;

        /// <summary>
        /// False unless set, so a record built without touching Descuento reads as non-discounted.
        /// </summary>
        private bool descuentoField;

        private int ticketIDField;

        /// <summary>
        /// Identifier for this availability record itself, separate from the ticket, function and
        /// transaction IDs beside it.
        /// </summary>
        private int disponibilidadSuscripcionEventoConsumidorIDField;

        private int funcionIDField;

        /// <summary>
        /// A non-nullable DateTime: an unset function date reads as DateTime.MinValue, never null.
        /// </summary>
        private System.DateTime fechaFuncionField;

        private int transaccionIDField;
        /// <summary>
        /// Named Ticket but typed Boleto, not this namespace's Ticket class. Code reading this
        /// property receives a Boleto.
        /// </summary>
        public   Boleto Ticket
        {
            get
            {
                return this.ticketField;
            }
            set
            {
                this.ticketField = value;
            }
        }

        public   bool Descuento
        {
            get
            {
                return this.descuentoField;
            }
            set
            {
                this.descuentoField = value;
            }
        }

        public   int TicketID
        {
            get
            {
                return this.ticketIDField;
            }
            set
            {
                this.ticketIDField = value;
            }
        }

        public   int DisponibilidadSuscripcionEventoConsumidorID
        {
            get
            {
                return this.disponibilidadSuscripcionEventoConsumidorIDField;
            }
            set
            {
                this.disponibilidadSuscripcionEventoConsumidorIDField = value;
            }
        }

        public   int FuncionID
        {
            get
            {
                return this.funcionIDField;
            }
            set
            {
                this.funcionIDField = value;
            }
        }

        public   System.DateTime FechaFuncion
        {
            get
            {
                return this.fechaFuncionField;
            }
            set
            {
                this.fechaFuncionField = value;
            }
        }

        /// <summary>
        /// Plain int: 0 until assigned, so a record with no transaction and one whose transaction
        /// ID is 0 look the same.
        /// </summary>
        public   int TransaccionID
        {
            get
            {
                return this.transaccionIDField;
            }
            set
            {
                this.transaccionIDField = value;
            }
        }
    }

    /// <summary>
    /// Minimal named entity: a single Nombre string on top of whatever Base supplies.
    /// </summary>
    public class Talento : Base
     {
        private string nombreField;

        public   string Nombre
        {
            get
            {
                return this.nombreField;
            }
            set
            {
                this.nombreField = value;
            }
        }
    }

    /// <summary>
    /// Same shape as SuscripcionPaginado, an array plus an independent page count, but for Talento
    /// entries and with lowercase property names.
    /// </summary>
    public class ListaTalento
     {
        private Talento[] talentoField;

        private int cantidadPaginasField;

        /// <summary>
        /// Lowercase talento is the accessor for talentoField. It is null until set.
        /// </summary>
        public   Talento[] talento
        {
            get
            {
                return this.talentoField;
            }
            set
            {
                this.talentoField = value;
            }
        }

        /// <summary>
        /// Lowercase accessor; it is not recalculated from the talento array's length.
        /// </summary>
        public   int cantidadPaginas
        {
            get
            {
                return this.cantidadPaginasField;
            }
            set
            {
                this.cantidadPaginasField = value;
            }
        }
    }

    /// <summary>
    /// Exposes public fields rather than properties, unlike most types here. Reflection that
    /// enumerates only properties, such as Type.GetProperties, does not list Numero or FormaPagoID.
    /// </summary>
    public class Tarjeta
    {
        /// <summary>
        /// Kept as a string, so leading zeros survive; stored as an int, "0123" would become 123.
        /// </summary>
        public string Numero;
        /// <summary>
        /// Defaults to 0 when a Tarjeta is created without setting it.
        /// </summary>
        public int FormaPagoID;
    }

    /// <summary>
    /// Carries one ticket's identity and status, seat location (Fila, Asiento, Seccion, Zona,
    /// Puerta), money breakdown, sale and access data, its TipoEntrada, and its personalization
    /// entries.
    /// </summary>
    public class Ticket {

        /// <summary>
        /// False on every new Ticket; only a setter call changes it.
        /// </summary>
        private bool seleccionadoField;

        private int iDField;

        /// <summary>
        /// Numeric status held independently of the Status string further down; setting one does
        /// not change the other.
        /// </summary>
        private int statusIDField;

        private int correlativoField;

        /// <summary>
        /// The five money parts from here down are stored separately as decimal, and no member sums
        /// them. A total such as 100.00 + 16.00 + 5.00 + 10.00 + 1.60 = 132.60 has to be computed
        /// by whoever reads them. decimal keeps such base-10 amounts exact, so 0.1m + 0.2m equals
        /// 0.3m.
        /// </summary>
        private decimal precioBaseField;

        private decimal montoIvaField;

        private decimal montoImpuestoMunicipalField;

        private decimal comisionField;

        private decimal comisionIvaField;

        /// <summary>
        /// Text status stored alongside statusIDField with no link between them.
        /// </summary>
        private string statusField;

        /// <summary>
        /// Independent of codigoBarraCompuestoField; each barcode string is set on its own.
        /// </summary>
        private string codigoBarraField;

        private string filaField;

        private string asientoField;

        private string seccionField;

        private string zonaField;

        private string puertaField;

        /// <summary>
        /// Reference to the ticket type. It is null until assigned, so reading TipoEntrada.Precio
        /// on a fresh Ticket throws NullReferenceException.
        /// </summary>
        private TipoEntrada tipoEntradaField;

        /// <summary>
        /// Non-nullable: an unset sale date reads as DateTime.MinValue.
        /// </summary>
        private System.DateTime fechaVentaField;

        /// <summary>
        /// This and the other Nullable&lt;int&gt; fields below can hold null, which stays distinct
        /// from 0. HasValue is false until a number is assigned.
        /// </summary>
        private System.Nullable<int> puestoIdField;

        private System.Nullable<int> cierreidField;

        private System.Nullable<int> retiroProductorIDField;

        /// <summary>
        /// Second barcode string, exposed as CodigoBarraCompuesto.
        /// </summary>
        private string codigoBarraCompuestoField;

        private System.Nullable<int> idVentaLocalField;

        /// <summary>
        /// The access flag and the access time below are independent. acceso can be true while
        /// FechaAcceso is still null, and the reverse is also possible.
        /// </summary>
        private bool accesoField;

        private System.Nullable<System.DateTime> fechaAccesoField;

        /// <summary>
        /// Backed by the array that the constructor initializes to zero length.
        /// </summary>
        private PersonalizacionTicket[] personalizacionField;

        /// <summary>
        /// Starts Personalizacion as a zero-length array. A fresh Ticket can be looped over or
        /// report Length 0 without a null check. A caller can still store null through the setter
        /// afterwards.
        /// </summary>
        public Ticket()
        {
            this.Personalizacion = new PersonalizacionTicket[0];
        }

        public   bool Seleccionado
        {
            get
            {
                return this.seleccionadoField;
            }
            set
            {
                this.seleccionadoField = value;
            }
        }

        public   int ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }

        public   int StatusID
        {
            get
            {
                return this.statusIDField;
            }
            set
            {
                this.statusIDField = value;
            }
        }

        public   int Correlativo
        {
            get
            {
                return this.correlativoField;
            }
            set
            {
                this.correlativoField = value;
            }
        }

        public   decimal PrecioBase
        {
            get
            {
                return this.precioBaseField;
            }
            set
            {
                this.precioBaseField = value;
            }
        }

        public   decimal MontoIva
        {
            get
            {
                return this.montoIvaField;
            }
            set
            {
                this.montoIvaField = value;
            }
        }

        public   decimal MontoImpuestoMunicipal
        {
            get
            {
                return this.montoImpuestoMunicipalField;
            }
            set
            {
                this.montoImpuestoMunicipalField = value;
            }
        }

        public   decimal Comision
        {
            get
            {
                return this.comisionField;
            }
            set
            {
                this.comisionField = value;
            }
        }

        public   decimal ComisionIva
        {
            get
            {
                return this.comisionIvaField;
            }
            set
            {
                this.comisionIvaField = value;
            }
        }

        public   string Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        public   string CodigoBarra
        {
            get
            {
                return this.codigoBarraField;
            }
            set
            {
                this.codigoBarraField = value;
            }
        }

        public   string Fila
        {
            get
            {
                return this.filaField;
            }
            set
            {
                this.filaField = value;
            }
        }

        public   string Asiento
        {
            get
            {
                return this.asientoField;
            }
            set
            {
                this.asientoField = value;
            }
        }

        public   string Seccion
        {
            get
            {
                return this.seccionField;
            }
            set
            {
                this.seccionField = value;
            }
        }

        public   string Zona
        {
            get
            {
                return this.zonaField;
            }
            set
            {
                this.zonaField = value;
            }
        }

        public   string Puerta
        {
            get
            {
                return this.puertaField;
            }
            set
            {
                this.puertaField = value;
            }
        }

        /// <summary>
        /// The property has the same name as its type, TipoEntrada. C# resolves the name by
        /// context, as a type where one is expected and as this property where a value is expected.
        /// </summary>
        public   TipoEntrada TipoEntrada
        {
            get
            {
                return this.tipoEntradaField;
            }
            set
            {
                this.tipoEntradaField = value;
            }
        }

        public   System.DateTime FechaVenta
        {
            get
            {
                return this.fechaVentaField;
            }
            set
            {
                this.fechaVentaField = value;
            }
        }

        /// <summary>
        /// Lowercase accessor; reads null until assigned.
        /// </summary>
        public   System.Nullable<int> puestoId
        {
            get
            {
                return this.puestoIdField;
            }
            set
            {
                this.puestoIdField = value;
            }
        }

        /// <summary>
        /// Lowercase accessor for the nullable cierreidField.
        /// </summary>
        public   System.Nullable<int> cierreid
        {
            get
            {
                return this.cierreidField;
            }
            set
            {
                this.cierreidField = value;
            }
        }

        public   System.Nullable<int> RetiroProductorID
        {
            get
            {
                return this.retiroProductorIDField;
            }
            set
            {
                this.retiroProductorIDField = value;
            }
        }

        public   string CodigoBarraCompuesto
        {
            get
            {
                return this.codigoBarraCompuestoField;
            }
            set
            {
                this.codigoBarraCompuestoField = value;
            }
        }

        /// <summary>
        /// Lowercase accessor; null means no value was assigned, distinct from 0.
        /// </summary>
        public   System.Nullable<int> idVentaLocal
        {
            get
            {
                return this.idVentaLocalField;
            }
            set
            {
                this.idVentaLocalField = value;
            }
        }

        /// <summary>
        /// Lowercase bool accessor. Unlike accesoPorZona.acceso, which is an int count, this one is
        /// a flag.
        /// </summary>
        public   bool acceso
        {
            get
            {
                return this.accesoField;
            }
            set
            {
                this.accesoField = value;
            }
        }

        public   System.Nullable<System.DateTime> FechaAcceso
        {
            get
            {
                return this.fechaAccesoField;
            }
            set
            {
                this.fechaAccesoField = value;
            }
        }

        /// <summary>
        /// Returns whatever array was last stored, initially the constructor's empty array.
        /// </summary>
        public   PersonalizacionTicket[] Personalizacion
        {
            get
            {
                return this.personalizacionField;
            }
            set
            {
                this.personalizacionField = value;
            }
        }
    }

    /// <summary>
    /// One personalization value (Dato) for a ticket, identified by TicketID and PersonalizacionID,
    /// with Nombre and NombreIngles strings and an array of Campo entries.
    /// </summary>
    public class PersonalizacionTicket : Base
     {
    
        /// <summary>
        /// Plain int with no link to Ticket.ID. Placing an entry in Ticket.Personalizacion does not
        /// fill it in, so the two can differ unless the code that builds them sets it.
        /// </summary>
        private int ticketIDField;
    
        private int personalizacionIDField;
    
        private string datoField;
    
        private string nombreField;
    
        private string nombreInglesField;
    
        /// <summary>
        /// Null until assigned, unlike the personalization array on Ticket, which starts empty.
        /// </summary>
        private Campo[] camposField;

        public   int TicketID
        {
            get
            {
                return this.ticketIDField;
            }
            set
            {
                this.ticketIDField = value;
            }
        }

        public   int PersonalizacionID
        {
            get
            {
                return this.personalizacionIDField;
            }
            set
            {
                this.personalizacionIDField = value;
            }
        }

        public   string Dato
        {
            get
            {
                return this.datoField;
            }
            set
            {
                this.datoField = value;
            }
        }

        public   string Nombre
        {
            get
            {
                return this.nombreField;
            }
            set
            {
                this.nombreField = value;
            }
        }

        public   string NombreIngles
        {
            get
            {
                return this.nombreInglesField;
            }
            set
            {
                this.nombreInglesField = value;
            }
        }


        public   Campo[] Campos
        {
            get
            {
                return this.camposField;
            }
            set
            {
                this.camposField = value;
            }
        }
    }

    /// <summary>
    /// Flat access-control row for one ticket: function and ticket IDs, the access flag and time,
    /// time-zone and zone names as text, and a status ID.
    /// </summary>
    public class TicketControlAcceso {

        private int funcionIDField;

        private int ticketIDField;

        /// <summary>
        /// Flag and time are stored separately; nothing sets fechaAccesoField when acceso becomes
        /// true.
        /// </summary>
        private bool accesoField;

        private System.Nullable<System.DateTime> fechaAccesoField;

        /// <summary>
        /// Plain text, not an instance of this namespace's TimeZone class; nothing here converts
        /// between the two.
        /// </summary>
        private string timeZoneNombreField;

        private string zonaNombreField;

        private int statusIDField;
        /// <summary>
        /// Lowercase name for the function ID; the other members mix lowercase and capitalized
        /// names the same way.
        /// </summary>
        public   int funcionID
        {
            get
            {
                return this.funcionIDField;
            }
            set
            {
                this.funcionIDField = value;
            }
        }

        public   int ticketID
        {
            get
            {
                return this.ticketIDField;
            }
            set
            {
                this.ticketIDField = value;
            }
        }

        public   bool acceso
        {
            get
            {
                return this.accesoField;
            }
            set
            {
                this.accesoField = value;
            }
        }

        public   System.Nullable<System.DateTime> FechaAcceso
        {
            get
            {
                return this.fechaAccesoField;
            }
            set
            {
                this.fechaAccesoField = value;
            }
        }

        public   string TimeZoneNombre
        {
            get
            {
                return this.timeZoneNombreField;
            }
            set
            {
                this.timeZoneNombreField = value;
            }
        }

        public   string ZonaNombre
        {
            get
            {
                return this.zonaNombreField;
            }
            set
            {
                this.zonaNombreField = value;
            }
        }

        /// <summary>
        /// Lowercase int accessor for the status value, 0 until set.
        /// </summary>
        public   int statusID
        {
            get
            {
                return this.statusIDField;
            }
            set
            {
                this.statusIDField = value;
            }
        }
    }

    /// <summary>
    /// Aggregate access figures: four counters plus a per-zone breakdown. The counters are
    /// independent; AccesoGeneral can exceed General, and the AccesoZona counts need not add up to
    /// any of them.
    /// </summary>
    public class ControlAccesoBackstageReporte {

        private int generalField;

        private int accesoGeneralField;

        private int retiroField;

        private int accesoRetiroField;

        /// <summary>
        /// Array of the lowercase-named accesoPorZona type; null until assigned.
        /// </summary>
        private accesoPorZona[] accesoZonaField;
        public   int General
        {
            get
            {
                return this.generalField;
            }
            set
            {
                this.generalField = value;
            }
        }

        public   int AccesoGeneral
        {
            get
            {
                return this.accesoGeneralField;
            }
            set
            {
                this.accesoGeneralField = value;
            }
        }

        public   int Retiro
        {
            get
            {
                return this.retiroField;
            }
            set
            {
                this.retiroField = value;
            }
        }

        public   int AccesoRetiro
        {
            get
            {
                return this.accesoRetiroField;
            }
            set
            {
                this.accesoRetiroField = value;
            }
        }

        public   accesoPorZona[] AccesoZona
        {
            get
            {
                return this.accesoZonaField;
            }
            set
            {
                this.accesoZonaField = value;
            }
        }
    }

    /// <summary>
    /// A zone name paired with an int access count. Here acceso is a number, whereas on Ticket and
    /// TicketControlAcceso the member of that name is a bool.
    /// </summary>
    public class accesoPorZona
     {
        private string zonaField;

        /// <summary>
        /// Starts at 0, so a zone that was never filled reads as having no accesses.
        /// </summary>
        private int accesoField;

        public   string zona
        {
            get
            {
                return this.zonaField;
            }
            set
            {
                this.zonaField = value;
            }
        }

        public   int acceso
        {
            get
            {
                return this.accesoField;
            }
            set
            {
                this.accesoField = value;
            }
        }
    }

    /// <summary>
    /// Combines per-ticket access rows with the aggregate ControlAccesoBackstageReporte. Both are
    /// stored as given, so the aggregate is not recomputed from the ticket array.
    /// </summary>
    public class ReporteAccesoBackstage {

        private TicketControlAcceso[] ticketField;

        private ControlAccesoBackstageReporte accesosField;
        /// <summary>
        /// Lowercase accessor for the array of per-ticket rows.
        /// </summary>
        public   TicketControlAcceso[] ticket
        {
            get
            {
                return this.ticketField;
            }
            set
            {
                this.ticketField = value;
            }
        }

        /// <summary>
        /// Null until assigned; reading Accesos.General on a fresh instance throws
        /// NullReferenceException.
        /// </summary>
        public   ControlAccesoBackstageReporte Accesos
        {
            get
            {
                return this.accesosField;
            }
            set
            {
                this.accesosField = value;
            }
        }
    }

    /// <summary>
    /// Minimal pair of a ticket ID and a discount flag; both default to 0 and false.
    /// </summary>
    public class TicketValidarSuscripcion
     {
        private int ticketidField;
        private bool descuentoField;
        /// <summary>
        /// The property is spelled Ticketid; callers must use exactly this casing.
        /// </summary>
        public   int Ticketid
        {
            get
            {
                return this.ticketidField;
            }
            set
            {
                this.ticketidField = value;
            }
        }
        public   bool Descuento
        {
            get
            {
                return this.descuentoField;
            }
            set
            {
                this.descuentoField = value;
            }
        }
    }

    /// <summary>
    /// Members get underlying int values from declaration order, 0 through 3. default(OrdenType) is
    /// the first member. Inserting or reordering members shifts which number each name maps to, so
    /// any stored numeric values would then read as different members.
    /// </summary>
    public enum OrdenType
    {
        TR,
        PA,
        FF,
        AM,
    }

    /// <summary>
    /// esBlacklist is 0 and transaccionesSinDeterminar is 1. An uninitialized RestriccionCompra
    /// variable or field therefore reads as esBlacklist.
    /// </summary>
    public enum RestriccionCompra
    {
        esBlacklist,
        transaccionesSinDeterminar,
    }

    /// <summary>
    /// Declared inside ZALLADOR.Objetos, so unqualified TimeZone in code within this namespace
    /// means this class, not System.TimeZone. Unlike most types here, it uses auto-implemented
    /// properties.
    /// </summary>
    public class TimeZone
    { 
        /// <summary>
        /// The identifier is a string, not an int, so IDs compare by text.
        /// </summary>
        public string ID { get; set; }   
        public string Nombre { get; set; }    
        /// <summary>
        /// Held as text; this class does not parse it into a TimeSpan or number.
        /// </summary>
        public string Tiempo { get; set; }    
        /// <summary>
        /// Nullable, so a time zone with no country reads null rather than 0.
        /// </summary>
        public int? PaisID { get; set; }
        
    }

/// <summary>
/// A ticket type: three price figures, sale-channel and special-status flags, two Comision objects
/// plus two separate commission IDs, cuponera settings, a Seccion, a subscription ID, a sale window
/// and a zone name. It derives from Base.
/// </summary>
public class TipoEntrada : Base {

private int etapaIDField;

/// <summary>
/// Nullable: null means no AbonadoID was assigned.
/// </summary>
private System.Nullable<int> abonadoIDField;

/// <summary>
/// Precio, PrecioTotal and PrecioTotalWeb are three independent decimals; none is derived from the
/// others or from the commissions.
/// </summary>
private decimal precioField;

private decimal precioTotalField;

private decimal precioTotalWebField;
private string nombreField;

private string statusField;

/// <summary>
/// This flag and the five below all start false on a new instance.
/// </summary>
private bool esEspecialField;

private bool esCortesiaField;

private bool excentoIvaField;

private bool ventaPorTaquillaField;

private bool ventaPorCanalesField;

/// <summary>
/// Comision and ComisionWeb hold objects, while comisionIDField and comisionWebIDField hold ints.
/// Assigning one does not update the other, so an object and its ID can disagree.
/// </summary>
private Comision comisionField;

private Comision comisionWebField;

private FormatoBoleto formatoBoletoField;

/// <summary>
/// VentaCuponera, CuponeraID and CantidadCuponera are set separately; nothing requires CuponeraID
/// to have a value when VentaCuponera is true.
/// </summary>
private bool ventaCuponeraField;

private System.Nullable<int> cuponeraIDField;

private bool imprimirPorFiscalField;

private int cantidadCuponeraField;

/// <summary>
/// Nullable; null until a template ID is assigned.
/// </summary>
private System.Nullable<int> tipoEntradaPlantillaIDField;

/// <summary>
/// A Seccion object, while the zone is only a name string in zonaField; the two are not
/// cross-checked.
/// </summary>
private Seccion seccionField;

private int comisionIDField;

  private int comisionWebIDField;

    private bool descuentosField;

/// <summary>
/// Plain int; 0 when no subscription ID was set.
/// </summary>
private int suscripcionIDField;

private bool estandardField;

/// <summary>
/// The sale window start and end are non-nullable and unchecked. Both read DateTime.MinValue when
/// unset, and a start after the end is stored as given.
/// </summary>
private System.DateTime fechaInicioVentaDisponibilidadField;

private System.DateTime fechaFinVentaDisponibilidadField;

private string zonaField;

public   int EtapaID
{
get
{
return this.etapaIDField;
}
set
{
this.etapaIDField = value;
}
}

  public   System.Nullable<int> AbonadoID
{
get
{
return this.abonadoIDField;
}
set
{
this.abonadoIDField = value;
}
}

public   decimal Precio
{
get
{
return this.precioField;
}
set
{
this.precioField = value;
}
}

  public   decimal PrecioTotal
{
get
{
return this.precioTotalField;
}
set
{
this.precioTotalField = value;
}
}

  public   decimal PrecioTotalWeb
{
get
{
return this.precioTotalWebField;
}
set
{
this.precioTotalWebField = value;
}
}

public   string Nombre
{
get
{
return this.nombreField;
}
set
{
this.nombreField = value;
}
}

public   string Status
{
get
{
return this.statusField;
}
set
{
this.statusField = value;
}
}

  public   bool EsEspecial
{
get
{
return this.esEspecialField;
}
set
{
this.esEspecialField = value;
}
}

  public   bool EsCortesia
{
get
{
return this.esCortesiaField;
}
set
{
    this.esCortesiaField = value;
}
}

  public   bool ExcentoIva
{
get
{
return this.excentoIvaField;
}
set
{
this.excentoIvaField = value;
}
}

  public   bool VentaPorTaquilla
{
get
{
return this.ventaPorTaquillaField;
}
set
{
this.ventaPorTaquillaField = value;
}
}

  public   bool VentaPorCanales
{
get
{
return this.ventaPorCanalesField;
}
set
{
this.ventaPorCanalesField = value;
}
}

  public   Comision Comision
{
get
{
return this.comisionField;
}
set
{
this.comisionField = value;
}
}

  public   Comision ComisionWeb
{
get
{
return this.comisionWebField;
}
set
{
this.comisionWebField = value;
}
}

  public   FormatoBoleto FormatoBoleto
{
get
{
return this.formatoBoletoField;
}
set
{
this.formatoBoletoField = value;
}
}

  public   bool VentaCuponera
{
get
{
return this.ventaCuponeraField;
}
set
{
this.ventaCuponeraField = value;
}
}

  public   System.Nullable<int> CuponeraID
{
get
{
return this.cuponeraIDField;
}
set
{
this.cuponeraIDField = value;
}
}

  public   bool ImprimirPorFiscal
{
get
{
return this.imprimirPorFiscalField;
}
set
{
this.imprimirPorFiscalField = value;
}
}

  public   int CantidadCuponera
{
get
{
return this.cantidadCuponeraField;
}
set
{
this.cantidadCuponeraField = value;
}
}

  public   System.Nullable<int> TipoEntradaPlantillaID
{
get
{
return this.tipoEntradaPlantillaIDField;
}
set
{
this.tipoEntradaPlantillaIDField = value;
}
}

public   Seccion Seccion
{
get
{
return this.seccionField;
}
set
{
this.seccionField = value;
}
}

  /// <summary>
  /// Lowercase comisionID sits beside capitalized ComisionWebID; callers must match each name's
  /// casing.
  /// </summary>
  public   int comisionID
{
get
{
return this.comisionIDField;
}
set
{
this.comisionIDField = value;
}
}

    public   int ComisionWebID
{
    get
{
return this.comisionWebIDField;
}
set
{
    this.comisionWebIDField = value;
}
}

  /// <summary>
  /// Lowercase bool accessor; false by default.
  /// </summary>
  public   bool descuentos
{
get
{
return this.descuentosField;
}
set
{
this.descuentosField = value;
}
}

public   int SuscripcionID
{
get
{
return this.suscripcionIDField;
}
set
{
this.suscripcionIDField = value;
}
}

  /// <summary>
  /// Spelled Estandard; this is the only accessor for estandardField.
  /// </summary>
  public   bool Estandard
{
get
{
return this.estandardField;
}
set
{
this.estandardField = value;
}
}

  public   System.DateTime FechaInicioVentaDisponibilidad
{
get
{
return this.fechaInicioVentaDisponibilidadField;
}
set
{
this.fechaInicioVentaDisponibilidadField = value;
}
}

  public   System.DateTime FechaFinVentaDisponibilidad
{
get
{
return this.fechaFinVentaDisponibilidadField;
}
set
{
this.fechaFinVentaDisponibilidadField = value;
}
}

public   string Zona
{
get
{
return this.zonaField;
}
set
{
this.zonaField = value;
}
}
}

/// <summary>
/// Links a user ID to a role ID, with a flag on whether the role is editable. Both IDs default to 0
/// and the flag to false.
/// </summary>
public class UsuarioRol
{
private int usuarioIDField;

private int rolIDField;

private bool rolEditableField;

public   int UsuarioID
{
    get
    {
        return this.usuarioIDField;
    }
    set
{
this.usuarioIDField = value;
}
}

public   int RolID
{
    get
    {
        return this.rolIDField;
    }
    set
{
this.rolIDField = value;
}
}

public   bool RolEditable
{
    get
    {
        return this.rolEditableField;
    }
    set
{
this.rolEditableField = value;
}
}
}

/// <summary>
/// A payment type: numeric ID and status, a text status, Nombre and NombreEspanol names, and an
/// array of AtributoPago entries that stays null until set.
/// </summary>
public class TipoPago {

private int iDField;

private int statusIDField;

private string nombreField;

private string statusField;

private string nombreEspanolField;

/// <summary>
/// Null until assigned; a payment type built without attributes returns null, not an empty array.
/// </summary>
private AtributoPago[] atributosField;

public   int ID
{
get
{
return this.iDField;
}
set
{
this.iDField = value;
}
}

public   int StatusID
{
get
{
return this.statusIDField;
}
set
{
this.statusIDField = value;
}
}

public   string Nombre
{
get
{
return this.nombreField;
}
set
{
this.nombreField = value;
}
}

public   string Status
{
get
{
return this.statusField;
}
set
{
this.statusField = value;
}
}

public   string NombreEspanol
{
get
{
return this.nombreEspanolField;
}
set
{
this.nombreEspanolField = value;
}
}

public   AtributoPago[] Atributos
{
get
{
return this.atributosField;
}
set
{
this.atributosField = value;
}
}
}


/// <summary>
/// Summary of one tour: its name and ID, end date, query date, the user IDs attached to it, and
/// per-country totals in PaisTour entries.
/// </summary>
public class TourDashboard {

private string nombreTourField;

private int iDField;

/// <summary>
/// Both dates in this class are non-nullable and read DateTime.MinValue when unset.
/// </summary>
private System.DateTime fechafinField;

/// <summary>
/// An array of nullable ints. The array itself can be null, and each element can be null on its
/// own; for example {5, null, 7} has Length 3 with one empty slot.
/// </summary>
private System.Nullable<int>[] usuarioIDField;

/// <summary>
/// Per-country breakdown; null until set.
/// </summary>
private PaisTour[] paisesField;

private System.DateTime fechaConsultaField;
public   string NombreTour
{
get
{
return this.nombreTourField;
}
set
{
this.nombreTourField = value;
}
}

public   int ID
{
get
{
return this.iDField;
}
set
{
this.iDField = value;
}
}

public   System.DateTime Fechafin
{
get
{
return this.fechafinField;
}
set
{
this.fechafinField = value;
}
}

public   System.Nullable<int>[] UsuarioID
{
get
{
return this.usuarioIDField;
}
set
{
this.usuarioIDField = value;
}
}

public   PaisTour[] Paises
{
get
{
return this.paisesField;
}
set
{
this.paisesField = value;
}
}

public   System.DateTime FechaConsulta
{
get
{
return this.fechaConsultaField;
}
set
{
this.fechaConsultaField = value;
}
}
}

/// <summary>
/// Per-country figures: an ISO code, ticket amount and count, item amount and count, and two
/// country-name strings.
/// </summary>
public class PaisTour
{

private string iSOField;

/// <summary>
/// Amounts are decimal and counts are int, and they are independent. Nothing divides one by the
/// other, so no average is available here.
/// </summary>
private decimal recaudadoTicketField;

private int cantidadTicketField;

private decimal racudadoItemsField;

private int cantidadItemField;

private string nombrePaisField;

private string nombrePaisEspanolField;

public   string ISO
{
get
{
return this.iSOField;
}
set
{
this.iSOField = value;
}
}

public   decimal RecaudadoTicket
{
get
{
return this.recaudadoTicketField;
}
set
{
this.recaudadoTicketField = value;
}
}

public   int CantidadTicket
{
get
{
return this.cantidadTicketField;
}
set
{
this.cantidadTicketField = value;
}
}

/// <summary>
/// Spelled RacudadoItems; this is the only accessor for racudadoItemsField.
/// </summary>
public   decimal RacudadoItems
{
get
{
return this.racudadoItemsField;
}
set
{
this.racudadoItemsField = value;
}
}

public   int CantidadItem
{
get
{
return this.cantidadItemField;
}
set
{
this.cantidadItemField = value;
}
}

public   string NombrePais
{
get
{
return this.nombrePaisField;
}
set
{
this.nombrePaisField = value;
}
}

public   string NombrePaisEspanol
{
get
{
return this.nombrePaisEspanolField;
}
set
{
this.nombrePaisEspanolField = value;
}
}
}

/// <summary>
/// Mixes public fields, which carry the card and payment details, with properties for the
/// registration detail, function date, event name, zip code and client identifier. It derives from
/// Base.
/// </summary>
public class Transaccion : Base {

/// <summary>
/// The public fields from here down are plain fields with no accessor, so reflection over
/// properties does not list them.
/// </summary>
public int NumeroSecuencial;

public System.DateTime Fecha;

public string Codigo;

public string Mensaje;

/// <summary>
/// Card-related values are kept as strings, so digits and leading zeros are kept as typed.
/// </summary>
public string NumeroTarjeta;

public int CodigoSeguridad;

public string Tarjetahabiente;

public string CedulaTarjetahabiente;

public string TelefonoTarjetahabiente;

/// <summary>
/// The expiration date is text and is not parsed into a DateTime here.
/// </summary>
public string FechaExpiracion;

public string Voucher;

public string TipoTarjeta;

/// <summary>
/// The initializer runs on every construction. A new Transaccion has MedioPagoID 2 and FormaPagoID
/// 0 until a caller changes them.
/// </summary>
public int MedioPagoID = 2;

public int FormaPagoID;

/// <summary>
/// Nullable, so no payment amount (null) stays distinct from an amount of 0.
/// </summary>
public System.Nullable<decimal> MontoPago;
private DetalleRegistro detalleRegistroField;

/// <summary>
/// Non-nullable: an unset function date reads DateTime.MinValue.
/// </summary>
private System.DateTime funcionFechaField;

private string eventoNombreField;

private string zipCodeField;

private string identificadorClienteField;
/// <summary>
/// Lowercase accessor for the DetalleRegistro object; null until assigned.
/// </summary>
public   DetalleRegistro detalleRegistro
{
get
{
return this.detalleRegistroField;
}
set
{
this.detalleRegistroField = value;
}
}

public   System.DateTime FuncionFecha
{
get
{
return this.funcionFechaField;
}
set
{
this.funcionFechaField = value;
}
}

public   string EventoNombre
{
get
{
return this.eventoNombreField;
}
set
{
this.eventoNombreField = value;
}
}

public   string ZipCode
{
get
{
return this.zipCodeField;
}
set
{
this.zipCodeField = value;
}
}

public   string IdentificadorCliente
{
get
{
return this.identificadorClienteField;
}
set
{
this.identificadorClienteField = value;
}
}
}

/// <summary>
/// Record of a sale for user-data changes: order number, event name, sale date and price, user and
/// invoice IDs, the current email, new email and phone values, and a CambiarTodas flag.
/// </summary>
public class TransaccionSGB
{

private int ordenField;

private string eventoField;

private System.DateTime fechaVentaField;

private decimal precioField;

private int usuarioIDField;

private int facturaIDField;

/// <summary>
/// The current email and the new email are separate strings; setting EmailNuevo leaves Email
/// untouched.
/// </summary>
private string emailField;

private string emailNuevoField;

private string telefonoNuevoField;
/// <summary>
/// Defaults to false on a new instance.
/// </summary>
private bool cambiarTodasField;
 
 public int Orden
{
    get
    {
        return this.ordenField;
    }
    set
{
this.ordenField = value;
}
}

public   string Evento
{
    get
    {
        return this.eventoField;
    }
    set
{
this.eventoField = value;
}
}

public   System.DateTime FechaVenta
{
    get
    {
        return this.fechaVentaField;
    }
    set
{
this.fechaVentaField = value;
}
}

public   decimal Precio
{
    get
    {
        return this.precioField;
    }
    set
{
this.precioField = value;
}
}

public   int UsuarioID
{
    get
    {
        return this.usuarioIDField;
    }
    set
{
this.usuarioIDField = value;
}
}

public   int FacturaID
{
    get
    {
        return this.facturaIDField;
    }
    set
{
this.facturaIDField = value;
}
}

public   string Email
{
    get
    {
        return this.emailField;
    }
    set
{
this.emailField = value;
}
}

public   string EmailNuevo
{
    get
    {
        return this.emailNuevoField;
    }
    set
{
this.emailNuevoField = value;
}
}

public   string TelefonoNuevo
{
    get
    {
        return this.telefonoNuevoField;
    }
    set
{
this.telefonoNuevoField = value;
}
}

public   bool CambiarTodas
{
    get
    {
        return this.cambiarTodasField;
    }
    set
{
this.cambiarTodasField = value;
}
}
}

/// <summary>
/// A card-processor result: accounting date and buy order as text, a cardDetail, an array of
/// per-item outputs, a session ID, a VCI string and a token. It derives from Base.
/// </summary>
public class TransaccionSalidaTB : Base
{

    /// <summary>
    /// A string, not a DateTime; no parsing or format check happens here.
    /// </summary>
    private string accountingDateField;

    /// <summary>
    /// This top-level buy order is separate from the buyOrder each wsTransactionDetailOutput
    /// inherits, so the two can differ.
    /// </summary>
    private string buyOrderField;

    /// <summary>
    /// Null until set; reading cardDetail.cardNumber on a fresh instance throws
    /// NullReferenceException.
    /// </summary>
    private cardDetail cardDetailField;

    private wsTransactionDetailOutput[] detailOutputField;

    private string sessionIdField;
    /// <summary>
    /// Backing fields for VCI and Token, capitalized here unlike the camelCase fields above.
    /// </summary>
    private string VCIField;
    private string TokenField;

    public   string accountingDate
    {
        get
        {
            return this.accountingDateField;
        }
        set
        {
            this.accountingDateField = value;
        }
    }

    public   string buyOrder
    {
        get
        {
            return this.buyOrderField;
        }
        set
        {
            this.buyOrderField = value;
        }
    }
    
    public   cardDetail cardDetail
    {
        get
        {
            return this.cardDetailField;
        }
        set
        {
            this.cardDetailField = value;
        }
    }

    public   wsTransactionDetailOutput[] detailOutput
    {
        get
        {
            return this.detailOutputField;
        }
        set
        {
            this.detailOutputField = value;
        }
    }

    public   string sessionId
    {
        get
        {
            return this.sessionIdField;
        }
        set
        {
            this.sessionIdField = value;
        }
    }

    public   string VCI
    {
        get
        {
            return this.VCIField;
        }
        set
        {
            this.VCIField = value;
        }
    }

    public   string Token
    {
        get
        {
            return this.TokenField;
        }
        set
        {
            this.TokenField = value;
        }
    }
}

/// <summary>
/// Two card strings, an expiration date and a number, both held as text without parsing.
/// </summary>
public class cardDetail {

private string cardExpirationDateField;

private string cardNumberField;

public   string cardExpirationDate
{
get
{
return this.cardExpirationDateField;
}
set
{
this.cardExpirationDateField = value;
}
}

  public   string cardNumber
{
get
{
return this.cardNumberField;
}
set
{
this.cardNumberField = value;
}
}
}

/// <summary>
/// Extends wsTransactionDetail, so each output carries amount, buyOrder, commerceCode, sharesAmount
/// and sharesNumber plus the four members below. An output can be used wherever a
/// wsTransactionDetail is expected, but an array typed wsTransactionDetailOutput[] cannot hold
/// plain wsTransactionDetail instances.
/// </summary>
public class wsTransactionDetailOutput : wsTransactionDetail {

private string authorizationCodeField;

private string paymentTypeCodeField;

/// <summary>
/// Int default 0: an unset responseCode looks the same as a stored 0.
/// </summary>
private int responseCodeField;

private string transbankcajaField;

public   string authorizationCode
{
get
{
return this.authorizationCodeField;
}
set
{
this.authorizationCodeField = value;
}
}

  public   string paymentTypeCode
{
get
{
return this.paymentTypeCodeField;
}
set
{
this.paymentTypeCodeField = value;
}
}

  public   int responseCode
{
get
{
return this.responseCodeField;
}
set
{
this.responseCodeField = value;
}
}

public   string transbankcaja
{
get
{
return this.transbankcajaField;
}
set
{
this.transbankcajaField = value;
}
}
}

/// <summary>
/// Base detail for one item of a processor transaction: amount, buy order, commerce code and the
/// two share values.
/// </summary>
public class wsTransactionDetail {

/// <summary>
/// decimal keeps amounts such as 1500.50 exact; no rounding or currency handling happens here.
/// </summary>
private decimal amountField;

private string buyOrderField;

private string commerceCodeField;

/// <summary>
/// sharesAmount and sharesNumber are independent. Nothing checks that sharesAmount multiplied by
/// sharesNumber matches amount; for example, 3 shares of 100 can sit beside an amount of 250.
/// </summary>
private decimal sharesAmountField;

private int sharesNumberField;

public   decimal amount
{
get
{
return this.amountField;
}
set
{
this.amountField = value;
}
}

  public   string buyOrder
{
get
{
return this.buyOrderField;
}
set
{
this.buyOrderField = value;
}
}

  public   string commerceCode
{
get
{
return this.commerceCodeField;
}
set
{
this.commerceCodeField = value;
}
}

  public   decimal sharesAmount
{
get
{
return this.sharesAmountField;
}
set
{
this.sharesAmountField = value;
}
}

  public   int sharesNumber
{
get
{
return this.sharesNumberField;
}
set
{
this.sharesNumberField = value;
}
}
}

    /// <summary>
    /// A user: company and producer links, login and password, role, report, tour and group arrays,
    /// a Persona plus a separate personaid, country fields, dashboard and intranet-report admin
    /// flags, and countries with events. It derives from Base.
    /// </summary>
    public class Usuario : Base {
        /// <summary>
        /// Nullable, so a user tied to no company reads null, not 0. The company name in
        /// empresaField is set independently of this ID.
        /// </summary>
        private int? empresaIDField;

        /// <summary>
        /// Nullable producer ID, set independently of the productoraField name.
        /// </summary>
        private int? productoraIDField;

        private string loginField;

        /// <summary>
        /// Stored and returned exactly as given; this class does not transform the value.
        /// </summary>
        private string passwordField;

        private string cargoField;

        private string statusField;

        private string empresaField;

        private string productoraField;

        /// <summary>
        /// Plain int beside the Persona object in personaField; assigning one does not update the
        /// other.
        /// </summary>
        private int personaidField;

        private Persona personaField;

        /// <summary>
        /// This array and the four array fields below are null until assigned.
        /// </summary>
        private Rol[] rolesField;

        private Reporte[] reporteField;

        private ReportesIntranet[] reporteIntranetField;

        private TourDashboard[] toursField;

        /// <summary>
        /// PaisID, PaisNombre, PaisISO and PaisNombreIngles are independent; nothing looks the
        /// names up from the ID.
        /// </summary>
        private int paisIDField;

        private string paisNombreField;

        private string paisISOField;

        private string paisNombreInglesField;

        /// <summary>
        /// Both admin flags default to false on a new Usuario.
        /// </summary>
        private bool administradorDashboardField;

        private bool admnistradorReportesIntranetField;

        private Grupos[] gruposReportesField;

        private Pais[] paisesConEventosField;

        public int? EmpresaID
        {
            get
            {
                return this.empresaIDField;
            }
            set
            {
                this.empresaIDField = value;
            }
        }

        public int? ProductoraID
        {
            get
            {
                return this.productoraIDField;
            }
            set
            {
                this.productoraIDField = value;
            }
        }

        public string Login
        {
            get
            {
                return this.loginField;
            }
            set
            {
                this.loginField = value;
            }
        }

        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        public string Cargo
        {
            get
            {

                return this.cargoField;
            }
            set
            {
                this.cargoField = value;
            }
        }

        public string Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        public string Empresa
        {
            get
            {

                return this.empresaField;
            }
            set
            {
                this.empresaField = value;
            }
        }

        public string Productora
        {
            get
            {
                return this.productoraField;
            }
            set
            {
                this.productoraField = value;
            }
        }

        public int personaid
        {
            get
            {
                return this.personaidField;
            }
            set
            {
                this.personaidField = value;
            }
        }

        public Persona Persona
        {
            get
            {
                return this.personaField;
            }
            set
            {
                this.personaField = value;
            }
        }

        public Rol[] Roles
        {
            get
            {
                return this.rolesField;
            }
            set
            {
                this.rolesField = value;
            }
        }

        public Reporte[] Reporte
        {
            get
            {
                return this.reporteField;
            }
            set
            {
                this.reporteField = value;
            }
        }

        public ReportesIntranet[] ReporteIntranet
        {
            get
            {
                return this.reporteIntranetField;
            }
            set
            {
                this.reporteIntranetField = value;
            }
        }

        public TourDashboard[] Tours
        {
            get
            {
                return this.toursField;
            }
            set
            {
                this.toursField = value;
            }
        }

        public int PaisID
        {
            get
            {
                return this.paisIDField;
            }
            set
            {
                this.paisIDField = value;
            }
        }

        public string PaisNombre
        {
            get
            {
                return this.paisNombreField;
            }
            set
            {
                this.paisNombreField = value;
            }
        }

        public string PaisISO
        {
            get
            {
                return this.paisISOField;
            }
            set
            {
                this.paisISOField = value;
            }
        }

        public string PaisNombreIngles
        {
            get
            {
                return this.paisNombreInglesField;
            }
            set
            {
                this.paisNombreInglesField = value;
            }
        }

        public bool AdministradorDashboard
        {
            get
            {
                return this.administradorDashboardField;
            }
            set
            {
                this.administradorDashboardField = value;
            }
        }

        /// <summary>
        /// Spelled AdmnistradorReportesIntranet; this is the only accessor for
        /// admnistradorReportesIntranetField.
        /// </summary>
        public bool AdmnistradorReportesIntranet
        {
            get
            {
                return this.admnistradorReportesIntranetField;
            }
            set
            {
                this.admnistradorReportesIntranetField = value;
            }
        }

        /// <summary>
        /// Lowercase gruposReportes is the accessor for the Grupos array.
        /// </summary>
        public Grupos[] gruposReportes
        {
            get
            {
                return this.gruposReportesField;
            }
            set
            {
                this.gruposReportesField = value;
            }
        }

        public Pais[] PaisesConEventos
        {
            get
            {
                return this.paisesConEventosField;
            }
            set
            {
                this.paisesConEventosField = value;
            }
        }
    }

    /// <summary>
    /// Same shape as SuscripcionPaginado, but for Usuario entries: the array and the page count are
    /// set independently.
    /// </summary>
    public class UsuarioPaginado
    {

        private Usuario[] usuarioField;

        private int cantidadPaginasField;

        public Usuario[] Usuario
        {
            get
            {
                return this.usuarioField;
            }
            set
            {
                this.usuarioField = value;
            }
        }

        public int CantidadPaginas
        {
            get
            {
                return this.cantidadPaginasField;
            }
            set
            {
                this.cantidadPaginasField = value;
            }
        }
    }

    /// <summary>
    /// One sales row: a date held both as a DateTime and as a separate string, a ticket count, a
    /// decimal total and a currency string, all with lowercase property names.
    /// </summary>
    public class Ventas {

/// <summary>
/// The DateTime and the string date are not synchronized; setting fecha leaves fechaString
/// unchanged.
/// </summary>
private System.DateTime fechaField;

private string fechaStringField;

private int cantidadTicketsField;

/// <summary>
/// Decimal total, independent of cantidadTicketsField; nothing multiplies or divides them.
/// </summary>
private decimal montoTotalField;
private string monedaField;

public   System.DateTime fecha
{
get
{
return this.fechaField;
}
set
{
this.fechaField = value;
}
}

public   string fechaString
{
get
{
return this.fechaStringField;
}
set
{
this.fechaStringField = value;
}
}

public   int cantidadTickets
{
get
{
return this.cantidadTicketsField;
}
set
{
this.cantidadTicketsField = value;
}
}

public   decimal montoTotal
{
get
{
return this.montoTotalField;
}
set
{
this.montoTotalField = value;
}
}

public   string moneda
{
get
{
return this.monedaField;
}
set
{
this.monedaField = value;
}
}
}

/// <summary>
/// A video sale record with lowercase and snake_case names: two IDs, a title, nullable amounts,
/// offer and author IDs, customer name and email, text timestamps, a DateTime Fecha, and paid and
/// coupon flags.
/// </summary>
public class VentasPlay {

/// <summary>
/// id and ID_Local are two separate ints with no relation enforced here.
/// </summary>
private int idField;

private int iD_LocalField;

private string titleField;

/// <summary>
/// total, amount and discount are nullable decimals, so each can be null, which is distinct from 0.
/// Nothing derives total from amount and discount.
/// </summary>
private System.Nullable<decimal> totalField;

private System.Nullable<decimal> amountField;

private System.Nullable<decimal> discountField;

private System.Nullable<int> offer_idField;

private string customer_nameField;

private string customer_emailField;
/// <summary>
/// created_at and updated_at are text; the separate Fecha DateTime is not parsed from them.
/// </summary>
private string created_atField;

private string updated_atField;

/// <summary>
/// A string, not a bool, so any text can be stored here.
/// </summary>
private string part_of_subscriptionField;

/// <summary>
/// Nullable ints; nothing converts these to or from the decimal amounts above.
/// </summary>
private System.Nullable<int> price_centsField;

private System.Nullable<int> rental_price_centsField;

private string rental_periodField;

private System.Nullable<int> author_idField;

private string authornameField;

private string middlekeyField;

private System.DateTime fechaField;

/// <summary>
/// Both flags default to false.
/// </summary>
private bool pagadoField;

private bool cuponField;

public   int id
{
get
{
return this.idField;
}
set
{
this.idField = value;
}
}

public   int ID_Local
{
get
{
return this.iD_LocalField;
}
set
{
this.iD_LocalField = value;
}
}

public   string title
{
get
{
return this.titleField;
}
set
{
this.titleField = value;
}
}

public   System.Nullable<decimal> total
{
get
{
return this.totalField;
}
set
{
this.totalField = value;
}
}

public   System.Nullable<decimal> amount
{
get
{
return this.amountField;
}
set
{
this.amountField = value;
}
}

public   System.Nullable<decimal> discount
{
get
{
return this.discountField;
}
set
{
this.discountField = value;
}
}

public   System.Nullable<int> offer_id
{
get
{
return this.offer_idField;
}
set
{
this.offer_idField = value;
}
}

public   string customer_name
{
get
{
return this.customer_nameField;
}
set
{
this.customer_nameField = value;
}
}

public   string customer_email
{
get
{
return this.customer_emailField;
}
set
{
this.customer_emailField = value;
}
}

public   string created_at
{
get
{
return this.created_atField;
}
set
{
this.created_atField = value;
}
}

public   string updated_at
{
get
{
return this.updated_atField;
}
set
{
this.updated_atField = value;
}
}

public   string part_of_subscription
{
get
{
return this.part_of_subscriptionField;
}
set
{
this.part_of_subscriptionField = value;
}
}

public   System.Nullable<int> price_cents
{
get
{
return this.price_centsField;
}
set
{
this.price_centsField = value;
}
}

public   System.Nullable<int> rental_price_cents
{
get
{
return this.rental_price_centsField;
}
set
{
this.rental_price_centsField = value;
}
}

public   string rental_period
{
get
{
return this.rental_periodField;
}
set
{
this.rental_periodField = value;
}
}

public   System.Nullable<int> author_id
{
get
{
return this.author_idField;
}
set
{
this.author_idField = value;
}
}

public   string authorname
{
get
{
return this.authornameField;
}
set
{
this.authornameField = value;
}
}

public   string middlekey
{
get
{
return this.middlekeyField;
}
set
{
this.middlekeyField = value;
}
}

public   System.DateTime Fecha
{
get
{
return this.fechaField;
}
set
{
this.fechaField = value;
}
}

public   bool pagado
{
get
{
return this.pagadoField;
}
set
{
this.pagadoField = value;
}
}

public   bool cupon
{
get
{
return this.cuponField;
}
set
{
this.cuponField = value;
}
}
}

/// <summary>
/// Four aggregate figures: video count, views and accesses as ints, and total sales as a decimal,
/// all independent.
/// </summary>
public class VentasGlobales
{

private int videosCantidadField;

private int vistasField;

private int accesosField;
private decimal ventasField;

public   int VideosCantidad
{
get
{
return this.videosCantidadField;
}
set
{
this.videosCantidadField = value;
}
}

public   int Vistas
{
get
{
return this.vistasField;
}
set
{
this.vistasField = value;
}
}

public   int Accesos
{
get
{
return this.accesosField;
}
set
{
this.accesosField = value;
}
}

public   decimal Ventas
{
get
{
return this.ventasField;
}
set
{
this.ventasField = value;
}
}
}

/// <summary>
/// Per-day figures: a date, a sale count, a decimal sales amount and a view count.
/// </summary>
public class VentasDiarias
{
/// <summary>
/// Non-nullable; an unset day reads DateTime.MinValue.
/// </summary>
private System.DateTime diaField;

private int cantidadField;

private decimal ventasField;
private int cantidadVisualizacionField;

public   System.DateTime dia
{
    get
    {
        return this.diaField;
    }
    set
{
this.diaField = value;
}
}

public   int cantidad
{
    get
    {
        return this.cantidadField;
    }
    set
{
this.cantidadField = value;
}
}

public   decimal Ventas
{
    get
    {
        return this.ventasField;
    }
    set
{
this.ventasField = value;
}
}

public   int cantidadVisualizacion
{
    get
    {
        return this.cantidadVisualizacionField;
    }
    set
{
this.cantidadVisualizacionField = value;
}
}
}

/// <summary>
/// Per-video figures: name, total count, permanent and rental counts, decimal sales, view count and
/// an ID.
/// </summary>
public class VentasPorVideo
{

private string videoField;

/// <summary>
/// cantidad, permanentes and renta are set independently. A total of 10 can sit beside 6 permanent
/// and 3 rental, since nothing adds the latter two.
/// </summary>
private int cantidadField;

private int permanentesField;

private int rentaField;

private decimal ventasField;

private int cantidadVisualizacionField;
/// <summary>
/// Capitalized backing field exposed through the ID property.
/// </summary>
private int IDField;

public   string Video
{
get
{
return this.videoField;
}
set
{
this.videoField = value;
}
}

public   int cantidad
{
get
{
return this.cantidadField;
}
set
{
this.cantidadField = value;
}
}

public   int permanentes
{
get
{
return this.permanentesField;
}
set
{
this.permanentesField = value;
}
}

public   int renta
{
get
{
return this.rentaField;
}
set
{
this.rentaField = value;
}
}

public   decimal Ventas
{
get
{
return this.ventasField;
}
set
{
this.ventasField = value;
}
}

  public   int cantidadVisualizacion
{
get
{
return this.cantidadVisualizacionField;
}
set
{
this.cantidadVisualizacionField = value;
}
}

  public   int ID
{
get
{
return this.IDField;
}
set
{
this.IDField = value;
}
}
}

/// <summary>
/// An uploaded video record: local and external IDs, file name, duration and source as text, a text
/// created_at plus a DateTime Fecha, a preview image string, and an author object.
/// </summary>
public class VideosUploaded {

private int iDField;

private int iD_ExternoField;

private string filenameField;

/// <summary>
/// Duration is a string and is not parsed into a TimeSpan here.
/// </summary>
private string durationField;

private string sourceField;

/// <summary>
/// Text timestamp; fechaField is a separate DateTime with no link to it.
/// </summary>
private string created_atField;

private System.DateTime fechaField;

private string preview_image_urlField;
/// <summary>
/// Null until set; reading author.Title on a fresh instance throws NullReferenceException.
/// </summary>
private VideosUploadedAuthor authorField;

public   int ID
{
get
{
return this.iDField;
}
set
{
this.iDField = value;
}
}

public   int ID_Externo
{
get
{
return this.iD_ExternoField;
}
set
{
this.iD_ExternoField = value;
}
}

public   string Filename
{
get
{
return this.filenameField;
}
set
{
this.filenameField = value;
}
}

public   string Duration
{
get
{
return this.durationField;
}
set
{
this.durationField = value;
}
}

public   string Source
{
get
{
return this.sourceField;
}
set
{
this.sourceField = value;
}
}

public   string created_at
{
get
{
return this.created_atField;
}
set
{
this.created_atField = value;
}
}

  public   System.DateTime Fecha
{
get
{
return this.fechaField;
}
set
{
this.fechaField = value;
}
}

public   string preview_image_url
{
get
{
return this.preview_image_urlField;
}
set
{
this.preview_image_urlField = value;
}
}

public   VideosUploadedAuthor author
{
get
{
return this.authorField;
}
set
{
this.authorField = value;
}
}
}


/// <summary>
/// Four strings for one message recipient: an identifier, a name, a phone and an email address,
/// none validated here.
/// </summary>
public  class EnvioCorreos
{
    private string identificadorField;

    private string nombreField;

    private string telefonoField;
    private string correoField;

    public   string Identificador
    {
        get
        {
            return this.identificadorField;
        }
        set
        {
            this.identificadorField = value;
        }
    }

    public   string Nombre
    {
        get
        {
            return this.nombreField;
        }
        set
        {
            this.nombreField = value;
        }
    }

    /// <summary>
    /// Lowercase telefono sits beside capitalized Nombre and Correo; callers must match the casing.
    /// </summary>
    public   string telefono
    {
        get
        {
            return this.telefonoField;
        }
        set
        {
            this.telefonoField = value;
        }
    }

    public   string Correo
    {
        get
        {
            return this.correoField;
        }
        set
        {
            this.correoField = value;
        }
    }
}


/// <summary>
/// A video author: ID, title, description, image string and MiddleKey string.
/// </summary>
public class VideosUploadedAuthor {

private int iDField;

private string titleField;

private string descriptionField;

private string imageField;
/// <summary>
/// Exposed as MiddleKey, capitalized differently from VentasPlay.middlekey.
/// </summary>
private string middleKeyField;

public   int ID
{
get
{
return this.iDField;
}
set
{
this.iDField = value;
}
}

public   string Title
{
get
{
return this.titleField;
}
set
{
this.titleField = value;
}
}

public   string Description
{
get
{
return this.descriptionField;
}
set
{
this.descriptionField = value;
}
}

public   string Image
{
get
{
return this.imageField;
}
set
{
this.imageField = value;
}
}

public   string MiddleKey
{
get
{
return this.middleKeyField;
}
set
{
this.middleKeyField = value;
}
}
}

/// <summary>
/// One view of a video: video ID and name, country and city names, a flag string, UTC and local
/// times, a code, a status ID and an ISO code.
/// </summary>
public  class VisualizacionesPorVideo
{
    private int videoIDField;

    private string videoField;

    private string paisField;

    private string ciudadField;

    private string banderaField;

    /// <summary>
    /// The setters leave DateTime.Kind as supplied, so horaUTC holds a UTC time only if the caller
    /// passes one. The two times are independent, and neither is converted from the other.
    /// </summary>
    private System.DateTime horaUTCField;

    private System.DateTime horalocalField;

    private string codigoField;

    /// <summary>
    /// Lowercase int status; 0 until set.
    /// </summary>
    private int statusidField;
    private string iSOField;

    public   int VideoID
    {
        get
        {
            return this.videoIDField;
        }
        set
        {
            this.videoIDField = value;
        }
    }

    public   string Video
    {
        get
        {
            return this.videoField;
        }
        set
        {
            this.videoField = value;
        }
    }

    public   string Pais
    {
        get
        {
            return this.paisField;
        }
        set
        {
            this.paisField = value;
        }
    }

    public   string Ciudad
    {
        get
        {
            return this.ciudadField;
        }
        set
        {
            this.ciudadField = value;
        }
    }

    public string bandera
    {
        get
        {
            return this.banderaField;
        }
        set
        {
            this.banderaField = value;
        }
    }

    public   System.DateTime horaUTC
    {
        get
        {
            return this.horaUTCField;
        }
        set
        {
            this.horaUTCField = value;
        }
    }

    public   System.DateTime horalocal
    {
        get
        {
            return this.horalocalField;
        }
        set
        {
            this.horalocalField = value;
        }
    }

    public   string codigo
    {
        get
        {
            return this.codigoField;
        }
        set
        {
            this.codigoField = value;
        }
    }

    public   int statusid
    {
        get
        {
            return this.statusidField;
        }
        set
        {
            this.statusidField = value;
        }
    }
    public   string ISO
    {
        get
        {
            return this.iSOField;
        }
        set
        {
            this.iSOField = value;
        }
    }
}

/// <summary>
/// Views grouped for one country: the view array, a count, and the country and flag strings.
/// cantidad is stored separately, so it can differ from visualizaciones.Length.
/// </summary>
public class VisualizacionesAgrupadasPorPais {

private VisualizacionesPorVideo[] visualizacionesField;

private int cantidadField;

private string paisField;
private string banderaField;

public   VisualizacionesPorVideo[] visualizaciones
{
get
{
return this.visualizacionesField;
}
set
{
this.visualizacionesField = value;
}
}

public   int cantidad
{
get
{
return this.cantidadField;
}
set
{
this.cantidadField = value;
}
}

public   string Pais
{
get
{
return this.paisField;
}
set
{
this.paisField = value;
}
}

public   string bandera
{
get
{
return this.banderaField;
}
set
{
this.banderaField = value;
}
}
}

    /// <summary>
    /// A video catalog entry: ID, names and descriptions, purchase and rental flags and prices,
    /// rental time, release and end dates, country ISO, login ID, URL, free flag, text extras, an
    /// access link, and user, producer and company IDs.
    /// </summary>
    public class Videos
    {
        private int iDField;

        private string nombreField;

        private string descripcionLargaField;

        private string descripcionCortaField;
        /// <summary>
        /// The purchase and rental flags are independent of their prices. A true CompraOneTime with
        /// PrecioOneTime 0 is stored as given.
        /// </summary>
        private bool compraOneTimeField;
        private decimal precioOneTimeField;
        private bool rentaField;
        private decimal precioRentaField;
        /// <summary>
        /// Plain int; nothing here states its unit or checks it against the rental flag.
        /// </summary>
        private int tiempoRentaField;
        /// <summary>
        /// Non-nullable dates, unlike VideoUpload's nullable ReleaseDate and ExpirationDate. An
        /// unset date here reads DateTime.MinValue.
        /// </summary>
        private System.DateTime fechaLanzamientoField;
        private string isoPaisField;
        private System.DateTime fechaFinField;
        private int loginVideoIDField;
        private string urlField;
        private bool gratuitoField;
        private string incluyeField;
        private string noOlvidesField;
        private string linkAccesoField;
        private int usuarioIDField;
        /// <summary>
        /// Plain ints, unlike Usuario's nullable EmpresaID and ProductoraID, so no producer or
        /// company reads as 0 here.
        /// </summary>
        private int productoraIDField;
        private int empresaIDField;

        public int ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }
        public string Nombre
        {
            get
            {
                return this.nombreField;
            }
            set
            {
                this.nombreField = value;
            }
        }
        public string DescripcionLarga
        {
            get
            {
                return this.descripcionLargaField;
            }
            set
            {
                this.descripcionLargaField = value;
            }
        }
        public string DescripcionCorta
        {
            get
            {
                return this.descripcionCortaField;
            }
            set
            {
                this.descripcionCortaField = value;
            }
        }
        public bool CompraOneTime
        {
            get
            {
                return this.compraOneTimeField;
            }
            set
            {
                this.compraOneTimeField = value;
            }
        }
        public decimal PrecioOneTime
        {
            get
            {
                return this.precioOneTimeField;
            }
            set
            {
                this.precioOneTimeField = value;
            }
        }
        public bool Renta
        {
            get
            {
                return this.rentaField;
            }
            set
            {
                this.rentaField = value;
            }
        }
        public decimal PrecioRenta
        {
            get
            {
                return this.precioRentaField;
            }
            set
            {
                this.precioRentaField = value;
            }
        }
        public int TiempoRenta
        {
            get
            {
                return this.tiempoRentaField;
            }
            set
            {
                this.tiempoRentaField = value;
            }
        }
        public System.DateTime FechaLanzamiento
        {
            get
            {
                return this.fechaLanzamientoField;
            }
            set
            {
                this.fechaLanzamientoField = value;
            }
        }
        public string IsoPais
        {
            get
            {
                return this.isoPaisField;
            }
            set
            {
                this.isoPaisField = value;
            }
        }
        public System.DateTime FechaFin
        {
            get
            {
                return this.fechaFinField;
            }
            set
            {
                this.fechaFinField = value;
            }
        }

        public int LoginVideoID
        {
            get
            {
                return this.loginVideoIDField;
            }
            set
            {
                this.loginVideoIDField = value;
            }
        }
        public string Url
        {
            get
            {
                return this.urlField;
            }
            set
            {
                this.urlField = value;
            }
        }
        public bool Gratuito
        {
            get
            {
                return this.gratuitoField;
            }
            set
            {
                this.gratuitoField = value;
            }
        }
        public string Incluye
        {
            get
            {
                return this.incluyeField;
            }
            set
            {
                this.incluyeField = value;
            }
        }
        public string NoOlvides
        {
            get
            {
                return this.noOlvidesField;
            }
            set
            {
                this.noOlvidesField = value;
            }
        }
        public string LinkAcceso
        {
            get
            {
                return this.linkAccesoField;
            }
            set
            {
                this.linkAccesoField = value;
            }
        }
        public int UsuarioID
        {
            get
            {
                return this.usuarioIDField;
            }
            set
            {
                this.usuarioIDField = value;
            }
        }
        public int ProductoraID
        {
            get
            {
                return this.productoraIDField;
            }
            set
            {
                this.productoraIDField = value;
            }
        }
        public int EmpresaID
        {
            get
            {
                return this.empresaIDField;
            }
            set
            {
                this.empresaIDField = value;
            }
        }
    }

    /// <summary>
    /// Sales for one ticket type: name, ISO code, decimal total and price, and a count. MontoTotal
    /// is not computed, so 3 × 25.00 = 75.00 appears only if a caller stores it.
    /// </summary>
    public class VentasPorTipoEntradaDashboard
    {

        private string nombreField;
        private string isoField;
        private decimal montoTotalField;
        private decimal precioField;
        private int cantidadField;

        public string Nombre
        {
            get
            {
                return this.nombreField;
            }
            set
            {
                this.nombreField = value;
            }
        }

        public string Iso
        {
            get
            {
                return this.isoField;
            }
            set
            {
                this.isoField = value;
            }
        }

        public decimal MontoTotal
        {
            get
            {
                return this.montoTotalField;
            }
            set
            {
                this.montoTotalField = value;
            }
        }

        public decimal Precio
        {
            get
            {
                return this.precioField;
            }
            set
            {
                this.precioField = value;
            }
        }

        public int Cantidad
        {
            get
            {
                return this.cantidadField;
            }
            set
            {
                this.cantidadField = value;
            }
        }
    }

    /// <summary>
    /// Access and view counts for one named item, both ints defaulting to 0.
    /// </summary>
    public class VentasPorTipoEntradaDashboardTercero
    {

        private string nombreField;
        private int accesosField;
        private int vistasField;

        public string Nombre
        {
            get
            {
                return this.nombreField;
            }
            set
            {
                this.nombreField = value;
            }
        }

        public int Accesos
        {
            get
            {
                return this.accesosField;
            }
            set
            {
                this.accesosField = value;
            }
        }

        public int Vistas
        {
            get
            {
                return this.vistasField;
            }
            set
            {
                this.vistasField = value;
            }
        }
    }

    /// <summary>
    /// A payment-method total for one ISO code, with the method name held as text.
    /// </summary>
    public class VentasVideoPorTipoPago
    {

        private string metodoPagoField;
        private string isoField;
        private decimal totalField;

        public string MetodoPago
        {
            get
            {
                return this.metodoPagoField;
            }
            set
            {
                this.metodoPagoField = value;
            }
        }

        public string Iso
        {
            get
            {
                return this.isoField;
            }
            set
            {
                this.isoField = value;
            }
        }

        public decimal Total
        {
            get
            {
                return this.totalField;
            }
            set
            {
                this.totalField = value;
            }
        }
    }

    /// <summary>
    /// A country total with a per-method breakdown. Total is stored on its own and need not equal
    /// the sum of the Metodopago entries' Total values.
    /// </summary>
    public class VentasVideoPorISO
    {

        private string isoField;

        private decimal totalField;

        /// <summary>
        /// Null until assigned; exposed through Metodopago.
        /// </summary>
        private VentasVideoPorTipoPagoPorISO[] metodopagoField;

        public string Iso
        {
            get
            {
                return this.isoField;
            }
            set
            {
                this.isoField = value;
            }
        }

        public decimal Total
        {
            get
            {
                return this.totalField;
            }
            set
            {
                this.totalField = value;
            }
        }

        public VentasVideoPorTipoPagoPorISO[] Metodopago
        {
            get
            {
                return this.metodopagoField;
            }
            set
            {
                this.metodopagoField = value;
            }
        }
    }

    /// <summary>
    /// A method name and its decimal total, used as the element type of
    /// VentasVideoPorISO.Metodopago.
    /// </summary>
    public class VentasVideoPorTipoPagoPorISO
    {

        private string nombreField;
 private decimal totalField;

 public   string Nombre
{
get
{
return this.nombreField;
}
set
{
this.nombreField = value;
}
}

  public   decimal Total
{
get
{
return this.totalField;
}
set
{
this.totalField = value;
}
}
}

/// <summary>
/// Three int counts for a chart. Total is not derived from Local and Tercero, so 4 and 5 can sit
/// beside a Total of 0 until a caller sets it.
/// </summary>
public class VentasVideoGrafica
{
private int localField;
private int terceroField;
private int totalField;
public   int Local
{
    get
    {
        return this.localField;
    }
    set
{
this.localField = value;
}
}

public   int Tercero
{
    get
    {
        return this.terceroField;
    }
    set
{
this.terceroField = value;
}
}

public   int Total
{
    get
    {
        return this.totalField;
    }
    set
{
this.totalField = value;
}
}
}

    /// <summary>
    /// One streaming sale line: date, order number, buyer email and name, video, access as text
    /// plus an access ID and count, amount and discount, promo code, payment method, country,
    /// confirmation and payment reference, and an ISO code.
    /// </summary>
    public class DetalleVentaStreaming
    {
        private System.DateTime fechaField;
        private int ordenField;
        private string emailField;
        private string clienteField;
        private string videoField;
        /// <summary>
        /// Access is described three ways, by this string, by accesoIDField and by
        /// cantidadAccesoField, and all three are set independently.
        /// </summary>
        private string accesoField;
        /// <summary>
        /// Monto and Descuento are separate decimals; no net amount is computed from them.
        /// </summary>
        private decimal montoField;
        private decimal descuentoField;
        private string promocodeField;
        private string metodoPagoField;
        private string paisField;
        private string confirmacionField;
        private string refPagoField;
        private int accesoIDField;
        private int cantidadAccesoField;
        private string isoField;
        
        public   System.DateTime Fecha
        {
            get
            {
                return this.fechaField;
            }
            set
            {
                this.fechaField = value;
            }
        }
        
        public   int Orden
        {
            get
            {
                return this.ordenField;
            }
            set
            {
                this.ordenField = value;
            }
        }
        
        public   string Email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }
        
        public   string Cliente
        {
            get
            {
                return this.clienteField;
            }
            set
            {
                this.clienteField = value;
            }
        }
        
        public   string Video
        {
            get
            {
                return this.videoField;
            }
            set
            {
                this.videoField = value;
            }
        }
        
        public   string Acceso
        {
            get
            {
                return this.accesoField;
            }
            set
            {
                this.accesoField = value;
            }
        }
        
        public   decimal Monto
        {
            get
            {
                return this.montoField;
            }
            set
            {
                this.montoField = value;
            }
        }
        
        public   decimal Descuento
        {
            get
            {
                return this.descuentoField;
            }
            set
            {
                this.descuentoField = value;
            }
        }
        
        public   string Promocode
        {
            get
            {
                return this.promocodeField;
            }
            set
            {
                this.promocodeField = value;
            }
        }
        
        public   string MetodoPago
        {
            get
            {
                return this.metodoPagoField;
            }
            set
            {
                this.metodoPagoField = value;
            }
        }
        
        public   string Pais
        {
            get
            {
                return this.paisField;
            }
            set
            {
                this.paisField = value;
            }
        }
        
        public   string Confirmacion
        {
            get
            {
                return this.confirmacionField;
            }
            set
            {
                this.confirmacionField = value;
            }
        }
        
        public   string RefPago
        {
            get
            {
                return this.refPagoField;
            }
            set
            {
                this.refPagoField = value;
            }
        }
        
        public   int AccesoID
        {
            get
            {
                return this.accesoIDField;
            }
            set
            {
                this.accesoIDField = value;
            }
        }
        
        public   int CantidadAcceso
        {
            get
            {
                return this.cantidadAccesoField;
            }
            set
            {
                this.cantidadAccesoField = value;
            }
        }

        public   string ISO
        {
            get
            {
                return this.isoField;
            }
            set
            {
                this.isoField = value;
            }
        }
    }

    /// <summary>
    /// Input for a video upload: titles and descriptions, categories, images, access text, purchase
    /// and rental flags and amounts, rental time, publication status, optional release and
    /// expiration dates, a login ID, a URL and a LoginVideo object. It derives from Base.
    /// </summary>
    public class VideoUpload : Base
    {

        private string videoTitleField;

        private string fullDescriptionField;

        private string shortDescriptionField;

        private string videoSubtitleField;

        private string categoriesField;

        private string playerImageField;

        private string catalogoImageField;

        private string contentAccessField;

        private bool oneTimePurchaseField;

        private decimal oneTimePurchaseAmountField;

        /// <summary>
        /// Despite the name, this is a bool flag; the rental amount is in rentalPriceAmountField.
        /// </summary>
        private bool rentalPriceField;

        private decimal rentalPriceAmountField;

        private int rentalPriceTimeField;

        private string publicationStatusField;

        /// <summary>
        /// Nullable dates: null means no date was given, unlike Videos where unset dates read
        /// DateTime.MinValue.
        /// </summary>
        private System.Nullable<System.DateTime> releaseDateField;

        private System.Nullable<System.DateTime> expirationDateField;

        private int loginVideoIDField;

        private string urlField;
        
        /// <summary>
        /// The LoginVideo object is held apart from loginVideoIDField; setting one does not update
        /// the other.
        /// </summary>
        private LoginVideo loginField;

        public string VideoTitle
        {
            get
            {
                return this.videoTitleField;
            }
            set
            {
                this.videoTitleField = value;
            }
        }
        
        public string FullDescription
        {
            get
            {
                return this.fullDescriptionField;
            }
            set
            {
                this.fullDescriptionField = value;
            }
        }
        
        public string ShortDescription
        {
            get
            {
                return this.shortDescriptionField;
            }
            set
            {
                this.shortDescriptionField = value;
            }
        }
        
        public string VideoSubtitle
        {
            get
            {
                return this.videoSubtitleField;
            }
            set
            {
                this.videoSubtitleField = value;
            }
        }
        
        public string Categories
        {
            get
            {
                return this.categoriesField;
            }
            set
            {
                this.categoriesField = value;
            }
        }
        
        public string PlayerImage
        {
            get
            {
                return this.playerImageField;
            }
            set
            {
                this.playerImageField = value;
            }
        }
        
        public string CatalogoImage
        {
            get
            {
                return this.catalogoImageField;
            }
            set
            {
                this.catalogoImageField = value;
            }
        }
        
        public string ContentAccess
        {
            get
            {
                return this.contentAccessField;
            }
            set
            {
                this.contentAccessField = value;
            }
        }
        
        public bool OneTimePurchase
        {
            get
            {
                return this.oneTimePurchaseField;
            }
            set
            {
                this.oneTimePurchaseField = value;
            }
        }

        public decimal OneTimePurchaseAmount
        {
            get
            {
                return this.oneTimePurchaseAmountField;
            }
            set
            {
                this.oneTimePurchaseAmountField = value;
            }
        }
        
        public bool RentalPrice
        {
            get
            {
                return this.rentalPriceField;
            }
            set
            {
                this.rentalPriceField = value;
            }
        }
        
        /// <summary>
        /// Spelled RentalPriceAmouont; this is the only accessor for rentalPriceAmountField, so
        /// callers must use this exact spelling.
        /// </summary>
        public decimal RentalPriceAmouont
        {
            get
            {
                return this.rentalPriceAmountField;
            }
            set
            {
                this.rentalPriceAmountField = value;
            }
        }

        public int RentalPriceTime
        {
            get
            {
                return this.rentalPriceTimeField;
            }
            set
            {
                this.rentalPriceTimeField = value;
            }
        }
        
        public string PublicationStatus
        {
            get
            {
                return this.publicationStatusField;
            }
            set
            {
                this.publicationStatusField = value;
            }
        }

        public System.Nullable<System.DateTime> ReleaseDate
        {
            get
            {
                return this.releaseDateField;
            }
            set
            {
                this.releaseDateField = value;
            }
        }

        public System.Nullable<System.DateTime> ExpirationDate
        {
            get
            {
                return this.expirationDateField;
            }
            set
            {
                this.expirationDateField = value;
            }
        }
        
        public int LoginVideoID
        {
            get
            {
                return this.loginVideoIDField;
            }
            set
            {
                this.loginVideoIDField = value;
            }
        }
        
        public string Url
        {
            get
            {
                return this.urlField;
            }
            set
            {
                this.urlField = value;
            }
        }
        
        public LoginVideo Login
        {
            get
            {
                return this.loginField;
            }
            set
            {
                this.loginField = value;
            }
        }
    }

    /// <summary>
    /// Print output: a closing flag, a ticket count, the file bytes, a Reimpresion and a
    /// Productora. The flag and count are non-nullable here, so unset means false and 0.
    /// </summary>
    public class WebPrint   {
        
        private bool ejecutarCierreField;
        
        private int cantidadTicketsField;
        
        /// <summary>
        /// The getter returns the stored byte array reference itself, so changing its bytes changes
        /// what later readers see.
        /// </summary>
        private byte[] archivoField;
        
        private Reimpresion facturaField;

        private Productora productoraField;
        
        public bool EjecutarCierre
        {
            get
            {
                return this.ejecutarCierreField;
            }
            set
            {
                this.ejecutarCierreField = value;
            }
        }
        
        public   int CantidadTickets
        {
            get
            {
                return this.cantidadTicketsField;
            }
            set
            {
                this.cantidadTicketsField = value;
            }
        }
        
        public   byte[] Archivo
        {
            get
            {
                return this.archivoField;
            }
            set
            {
                this.archivoField = value;
            }
        }
        
        public   Reimpresion Factura
        {
            get
            {
                return this.facturaField;
            }
            set
            {
                this.facturaField = value;
            }
        }
        
        public   Productora Productora
        {
            get
            {
                return this.productoraField;
            }
            set
            {
                this.productoraField = value;
            }
        }
    }

    /// <summary>
    /// Same members as WebPrint, but EjecutarCierre and CantidadTickets are nullable, so an unset
    /// value (null) stays distinct from false or 0.
    /// </summary>
    public class WebPrintFactura
    {

        private System.Nullable<bool> ejecutarCierreField;

        private System.Nullable<int> cantidadTicketsField;

        private byte[] archivoField;

        private Productora productoraField;
        private Reimpresion facturaField;

        public System.Nullable<bool> EjecutarCierre
        {
            get
            {
                return this.ejecutarCierreField;
            }
            set
            {
                this.ejecutarCierreField = value;
            }
        }

        public System.Nullable<int> CantidadTickets
        {
            get
            {
                return this.cantidadTicketsField;
            }
            set
            {
                this.cantidadTicketsField = value;
            }
        }

        public byte[] Archivo
        {
            get
            {
                return this.archivoField;
            }
            set
            {
                this.archivoField = value;
            }
        }

        public Productora Productora
        {
            get
            {
                return this.productoraField;
            }
            set
            {
                this.productoraField = value;
            }
        }

        public Reimpresion Factura
        {
            get
            {
                return this.facturaField;
            }
            set
            {
                this.facturaField = value;
            }
        }
    }

    /// <summary>
    /// A venue zone: web ID, weight and order, distribution ID, text flags and names, color, door,
    /// images, status, and arrays of sections and section/ticket-type links. It derives from Base.
    /// </summary>
    public class Zona : Base
    {

        private int zonaWebIDField;
        /// <summary>
        /// Peso and Orden are independent ints; nothing here sorts by either.
        /// </summary>
        private int pesoField;
        private int ordenField;
        private int distribucionIDField;
        /// <summary>
        /// A string rather than a bool, so any text is accepted.
        /// </summary>
        private string numeradaField;
        private string nombreField;
        private string colorField;
        private string puertaField;
        private string generadoField;
        private string statusField;
        private string fotoField;
        private string imagenField;
        /// <summary>
        /// Both arrays are null until assigned.
        /// </summary>
        private Seccion[] seccionesField;
        private SeccionTipoEntrada[] seccionTipoentradaField;
        
        public   int ZonaWebID
        {
            get
            {
                return this.zonaWebIDField;
            }
            set
            {
                this.zonaWebIDField = value;
            }
        }
        
        public   int Peso
        {
            get
            {
                return this.pesoField;
            }
            set
            {
                this.pesoField = value;
            }
        }
        
        public   int Orden
        {
            get
            {
                return this.ordenField;
            }
            set
            {
                this.ordenField = value;
            }
        }
        
        public   int DistribucionID
        {
            get
            {
                return this.distribucionIDField;
            }
            set
            {
                this.distribucionIDField = value;
            }
        }
        
        public   string Numerada
        {
            get
            {
                return this.numeradaField;
            }
            set
            {
                this.numeradaField = value;
            }
        }
        
        public   string Nombre
        {
            get
            {
                return this.nombreField;
            }
            set
            {
                this.nombreField = value;
            }
        }
        
        public   string Color
        {
            get
            {
                return this.colorField;
            }
            set
            {
                this.colorField = value;
            }
        }
        
        public   string Puerta
        {
            get
            {
                return this.puertaField;
            }
            set
            {
                this.puertaField = value;
            }
        }
        
        public   string Generado
        {
            get
            {
                return this.generadoField;
            }
            set
            {
                this.generadoField = value;
            }
        }
        
        public   string Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
        
        public   string Foto
        {
            get
            {
                return this.fotoField;
            }
            set
            {
                this.fotoField = value;
            }
        }
        
        public   string Imagen
        {
            get
            {
                return this.imagenField;
            }
            set
            {
                this.imagenField = value;
            }
        }
        
        public   Seccion[] Secciones
        {
            get
            {
                return this.seccionesField;
            }
            set
            {
                this.seccionesField = value;
            }
        }
        
        /// <summary>
        /// Lowercase seccionTipoentrada is the only accessor for seccionTipoentradaField.
        /// </summary>
        public   SeccionTipoEntrada[] seccionTipoentrada
        {
            get
            {
                return this.seccionTipoentradaField;
            }
            set
            {
                this.seccionTipoentradaField = value;
            }
        }
    }
}
