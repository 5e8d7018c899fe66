/*
 * Maps four SQL Server tables to LINQ to SQL entity classes: DetalleMudanza, CodeFuncion, CodeZone
 * and Code. Each class keeps raw foreign-key integers beside EntityRef references to parent rows,
 * and three of them also hold EntitySet collections of child rows. The scalar and parent-reference
 * setters raise PropertyChanging before a write and PropertyChanged after it, so a DataContext can
 * track edits. Links are kept two-sided: setting a parent reference takes this row out of the old
 * parent's collection, adds it to the new one and copies the parent's ID into the key field, while
 * adding to or removing from a child collection calls back into the child's parent-reference
 * setter. Code owns CodeFuncion rows through CodesID, CodeFuncion owns CodeZone rows through
 * CodeFuncionID, and once a parent reference is loaded or assigned its key integer can no longer
 * be written directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZALLADOR.Model {
    /// <summary>
    /// Rows of dbo.DetalleMudanza. Three integer columns are foreign keys with navigation
    /// properties: MudanzaID to Mudanza, FuncionNuevaID to Funcion and FacturaFuncionNuevaID to
    /// FacturaFuncion. FuncionOriginalID and FacturaFuncionOriginalID are plain columns with no
    /// reference in this class, so they can be set at any time without the already-has-value check.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DetalleMudanza")]
    public class DetalleMudanza : INotifyPropertyChanging, INotifyPropertyChanged {
        
        /// <summary>
        /// One static instance with an empty property name serves every PropertyChanging event of
        /// every DetalleMudanza, so no allocation is made per change; listeners cannot learn from
        /// it which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _ID;
        
        private int _MudanzaID;
        
        private int _FuncionOriginalID;
        
        private int _FuncionNuevaID;
        
        private int _FacturaFuncionNuevaID;
        
        private int _FacturaFuncionOriginalID;
        
        private System.Nullable<int> _FacturaFuncionNuevaIDRemanente;
        
        /// <summary>
        /// Child PuestoMudanza rows whose DetalleMudanzaID matches this row's ID; the constructor
        /// wires the add and remove callbacks.
        /// </summary>
        private EntitySet<PuestoMudanza> _PuestoMudanzas;
        
        /// <summary>
        /// Parent references stay empty until they are loaded or assigned; until then
        /// HasLoadedOrAssignedValue is false, and that is what lets the matching key integer be set
        /// directly.
        /// </summary>
        private EntityRef<FacturaFuncion> _FacturaFuncion;
        
        private EntityRef<Mudanza> _Mudanza;
        
        private EntityRef<Funcion> _Funcion;
        
        public DetalleMudanza() {
            // The EntitySet callbacks run whenever a PuestoMudanza is added to or removed from
            // PuestoMudanzas, so the child's own DetalleMudanza reference follows the collection.
            this._PuestoMudanzas = new EntitySet<PuestoMudanza>(new Action<PuestoMudanza>(this.attach_PuestoMudanzas), new Action<PuestoMudanza>(this.detach_PuestoMudanzas));
            this._FacturaFuncion = default(EntityRef<FacturaFuncion>);
            this._Mudanza = default(EntityRef<Mudanza>);
            this._Funcion = default(EntityRef<Funcion>);
        }
        
        /// <summary>
        /// Identity key: the database assigns it on insert, and AutoSync.OnInsert reads it back
        /// into _ID after SubmitChanges inserts the row, so a new instance holds the int default 0
        /// unless set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID {
            get {
                return this._ID;
            }
            set {
                // Equal values return early, so assigning the current value raises no events.
                if ((this._ID != value)) {
                    // PropertyChanging goes out before the field changes so a tracking DataContext
                    // can still capture the old value; PropertyChanged follows the write.
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MudanzaID", DbType="Int NOT NULL")]
        public int MudanzaID {
            get {
                return this._MudanzaID;
            }
            set {
                if ((this._MudanzaID != value)) {
                    // Once the Mudanza reference has been loaded or assigned, the key must change
                    // through the Mudanza property, and writing it here throws
                    // ForeignKeyReferenceAlreadyHasValueException so the two cannot disagree.
                    // Example: on a fresh instance MudanzaID = 9 simply stores 9, but after
                    // row.Mudanza = m the same write throws.
                    if (this._Mudanza.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._MudanzaID = value;
                    this.SendPropertyChanged("MudanzaID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionOriginalID", DbType="Int NOT NULL")]
        public int FuncionOriginalID {
            get {
                return this._FuncionOriginalID;
            }
            set {
                if ((this._FuncionOriginalID != value)) {
                    this.SendPropertyChanging();
                    this._FuncionOriginalID = value;
                    this.SendPropertyChanged("FuncionOriginalID");
                }
            }
        }
        
        /// <summary>
        /// Key behind the Funcion navigation property, named as ThisKey in the
        /// Funcion_DetalleMudanza association, and guarded the same way as MudanzaID.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionNuevaID", DbType="Int NOT NULL")]
        public int FuncionNuevaID {
            get {
                return this._FuncionNuevaID;
            }
            set {
                if ((this._FuncionNuevaID != value)) {
                    if (this._Funcion.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._FuncionNuevaID = value;
                    this.SendPropertyChanged("FuncionNuevaID");
                }
            }
        }
        
        /// <summary>
        /// Key behind the FacturaFuncion navigation property; FacturaFuncionOriginalID below has no
        /// association and so no guard.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaFuncionNuevaID", DbType="Int NOT NULL")]
        public int FacturaFuncionNuevaID {
            get {
                return this._FacturaFuncionNuevaID;
            }
            set {
                if ((this._FacturaFuncionNuevaID != value)) {
                    if (this._FacturaFuncion.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._FacturaFuncionNuevaID = value;
                    this.SendPropertyChanged("FacturaFuncionNuevaID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaFuncionOriginalID", DbType="Int NOT NULL")]
        public int FacturaFuncionOriginalID {
            get {
                return this._FacturaFuncionOriginalID;
            }
            set {
                if ((this._FacturaFuncionOriginalID != value)) {
                    this.SendPropertyChanging();
                    this._FacturaFuncionOriginalID = value;
                    this.SendPropertyChanged("FacturaFuncionOriginalID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaFuncionNuevaIDRemanente", DbType="Int")]
        public System.Nullable<int> FacturaFuncionNuevaIDRemanente {
            get {
                return this._FacturaFuncionNuevaIDRemanente;
            }
            set {
                // Lifted != on Nullable<int> treats null and null as equal and null and any number
                // as different, so switching between null and a value raises events but assigning
                // null again does not.
                if ((this._FacturaFuncionNuevaIDRemanente != value)) {
                    this.SendPropertyChanging();
                    this._FacturaFuncionNuevaIDRemanente = value;
                    this.SendPropertyChanged("FacturaFuncionNuevaIDRemanente");
                }
            }
        }
        
        /// <summary>
        /// Children are found by matching this row's ID against PuestoMudanza.DetalleMudanzaID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="DetalleMudanza_PuestoMudanza", Storage="_PuestoMudanzas", ThisKey="ID", OtherKey="DetalleMudanzaID")]
        public EntitySet<PuestoMudanza> PuestoMudanzas {
            get {
                return this._PuestoMudanzas;
            }
            set {
                // Assign replaces the contents of the existing set rather than the set object, so
                // the constructor's callbacks stay wired and run for the items that leave and
                // enter.
                this._PuestoMudanzas.Assign(value);
            }
        }
        
        /// <summary>
        /// Parent reference keyed by FacturaFuncionNuevaID. The setter keeps both sides in step:
        /// the old parent loses this row from its DetalleMudanzas, the new parent gains it, and the
        /// key field is copied from the new parent's ID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="FacturaFuncion_DetalleMudanza", Storage="_FacturaFuncion", ThisKey="FacturaFuncionNuevaID", OtherKey="ID", IsForeignKey=true)]
        public FacturaFuncion FacturaFuncion {
            get {
                return this._FacturaFuncion.Entity;
            }
            set {
                // Reading Entity loads a deferred parent first, so previousValue is the real
                // current parent and not null for a reference that simply has not been fetched
                // yet.
                FacturaFuncion previousValue = this._FacturaFuncion.Entity;
                // The second test lets a first assignment run even when it matches the current
                // value. For example, setting null on a new instance still clears
                // FacturaFuncionNuevaID to 0 and marks the reference as assigned, so the key guard
                // applies from then on.
                if (((previousValue != value) 
                            || (this._FacturaFuncion.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        // The reference is cleared before Remove because Remove can call back into
                        // this setter through the old parent's detach callback; with Entity
                        // already null and the reference marked assigned, that nested call finds
                        // nothing to change and returns.
                        this._FacturaFuncion.Entity = null;
                        previousValue.DetalleMudanzas.Remove(this);
                    }
                    // Entity is set before Add for the same reason: the new parent's attach
                    // callback can assign this property again, and by then previousValue already
                    // equals value, so the nested call does nothing.
                    this._FacturaFuncion.Entity = value;
                    if ((value != null)) {
                        value.DetalleMudanzas.Add(this);
                        // Written to the field and not through the FacturaFuncionNuevaID property,
                        // which would throw now that the reference is assigned; the ID is copied
                        // as it stands at this moment, so a parent not yet inserted passes
                        // whatever ID it currently holds.
                        this._FacturaFuncionNuevaID = value.ID;
                    }
                    else {
                        // Clearing the parent sets the key to 0, the int default, since the NOT
                        // NULL column has no null state in this class.
                        this._FacturaFuncionNuevaID = default(int);
                    }
                    this.SendPropertyChanged("FacturaFuncion");
                }
            }
        }
        
        /// <summary>
        /// Same two-sided update as FacturaFuncion, here for the Mudanza parent and the MudanzaID
        /// key.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Mudanza_DetalleMudanza", Storage="_Mudanza", ThisKey="MudanzaID", OtherKey="ID", IsForeignKey=true)]
        public Mudanza Mudanza {
            get {
                return this._Mudanza.Entity;
            }
            set {
                Mudanza previousValue = this._Mudanza.Entity;
                if (((previousValue != value) 
                            || (this._Mudanza.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._Mudanza.Entity = null;
                        previousValue.DetalleMudanzas.Remove(this);
                    }
                    this._Mudanza.Entity = value;
                    if ((value != null)) {
                        value.DetalleMudanzas.Add(this);
                        this._MudanzaID = value.ID;
                    }
                    else {
                        this._MudanzaID = default(int);
                    }
                    this.SendPropertyChanged("Mudanza");
                }
            }
        }
        
        /// <summary>
        /// Same pattern; this reference follows FuncionNuevaID, not FuncionOriginalID, which stays
        /// untouched when Funcion changes.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_DetalleMudanza", Storage="_Funcion", ThisKey="FuncionNuevaID", OtherKey="ID", IsForeignKey=true)]
        public Funcion Funcion {
            get {
                return this._Funcion.Entity;
            }
            set {
                Funcion previousValue = this._Funcion.Entity;
                if (((previousValue != value) 
                            || (this._Funcion.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._Funcion.Entity = null;
                        previousValue.DetalleMudanzas.Remove(this);
                    }
                    this._Funcion.Entity = value;
                    if ((value != null)) {
                        value.DetalleMudanzas.Add(this);
                        this._FuncionNuevaID = value.ID;
                    }
                    else {
                        this._FuncionNuevaID = default(int);
                    }
                    this.SendPropertyChanged("Funcion");
                }
            }
        }
        
        /// <summary>
        /// Raised with the shared empty-name arguments before any column or reference changes, and
        /// also by the PuestoMudanzas callbacks when a child joins or leaves.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Protected and virtual so a subclass can change how notifications are sent; the setters
        /// in this class all go through these two helpers.
        /// </summary>
        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// A new PropertyChangedEventArgs is allocated per call. A reference assignment announces
        /// only the reference name, such as "Mudanza", not the key it also rewrites, so a binding
        /// on MudanzaID receives no change event from that path.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs when a PuestoMudanza enters PuestoMudanzas: this row signals a change, then the
        /// child is pointed at this row through its DetalleMudanza property.
        /// </summary>
        private void attach_PuestoMudanzas(PuestoMudanza entity) {
            this.SendPropertyChanging();
            entity.DetalleMudanza = this;
        }
        
        /// <summary>
        /// Runs on removal and unlinks the child by setting its DetalleMudanza to null; the child
        /// row itself is not removed from any table here.
        /// </summary>
        private void detach_PuestoMudanzas(PuestoMudanza entity) {
            this.SendPropertyChanging();
            entity.DetalleMudanza = null;
        }
    }

    /// <summary>
    /// Rows of dbo.CodeFuncion, each tying one Code through CodesID, one Funcion through FuncionID
    /// and one Status through StatusID, with the Contador and MaximaPorFuncion integers, an
    /// optional FechaInactivo date and two bool flags, and owning the CodeZone rows that point at
    /// it.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CodeFuncion")]
    public class CodeFuncion : INotifyPropertyChanging, INotifyPropertyChanged {
        
        /// <summary>
        /// Shared empty-name change arguments, one instance for all CodeFuncion rows.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _CodesID;
        
        private int _FuncionID;
        
        private int _Contador;
        
        private int _StatusID;
        
        private System.Nullable<System.DateTime> _FechaInactivo;
        
        private bool _ContieneZone;
        
        private int _MaximaPorFuncion;
        
        private int _ID;
        
        private bool _TodosLosTickets;
        
        private EntitySet<CodeZone> _CodeZones;
        
        private EntityRef<Status> _Status;
        
        private EntityRef<Code> _Code;
        
        private EntityRef<Funcion> _Funcion;
        
        /// <summary>
        /// Starts with an empty CodeZones set wired to the callbacks below and three empty parent
        /// references, so CodesID, FuncionID and StatusID are writable until a reference is loaded
        /// or assigned.
        /// </summary>
        public CodeFuncion() {
            this._CodeZones = new EntitySet<CodeZone>(new Action<CodeZone>(this.attach_CodeZones), new Action<CodeZone>(this.detach_CodeZones));
            this._Status = default(EntityRef<Status>);
            this._Code = default(EntityRef<Code>);
            this._Funcion = default(EntityRef<Funcion>);
        }
        
        /// <summary>
        /// Key to Code; the column is CodesID while the reference property is Code, tied together
        /// by the Code_CodeFuncion association.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodesID", DbType="Int NOT NULL")]
        public int CodesID {
            get {
                return this._CodesID;
            }
            set {
                if ((this._CodesID != value)) {
                    if (this._Code.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CodesID = value;
                    this.SendPropertyChanged("CodesID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int NOT NULL")]
        public int FuncionID {
            get {
                return this._FuncionID;
            }
            set {
                if ((this._FuncionID != value)) {
                    if (this._Funcion.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._FuncionID = value;
                    this.SendPropertyChanged("FuncionID");
                }
            }
        }
        
        /// <summary>
        /// Plain integer column; the setter accepts any int, negatives included, and only skips
        /// work when the value is unchanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Contador", DbType="Int NOT NULL")]
        public int Contador {
            get {
                return this._Contador;
            }
            set {
                if ((this._Contador != value)) {
                    this.SendPropertyChanging();
                    this._Contador = value;
                    this.SendPropertyChanged("Contador");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int NOT NULL")]
        public int StatusID {
            get {
                return this._StatusID;
            }
            set {
                if ((this._StatusID != value)) {
                    if (this._Status.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._StatusID = value;
                    this.SendPropertyChanged("StatusID");
                }
            }
        }
        
        /// <summary>
        /// Nullable DateTime column; the lifted != compares values, so setting the same instant
        /// twice raises events only once, and null is a valid state.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaInactivo", DbType="DateTime")]
        public System.Nullable<System.DateTime> FechaInactivo {
            get {
                return this._FechaInactivo;
            }
            set {
                if ((this._FechaInactivo != value)) {
                    this.SendPropertyChanging();
                    this._FechaInactivo = value;
                    this.SendPropertyChanged("FechaInactivo");
                }
            }
        }
        
        /// <summary>
        /// The setter does not look at CodeZones; keeping this flag consistent with that set is up
        /// to callers.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContieneZone", DbType="Bit NOT NULL")]
        public bool ContieneZone {
            get {
                return this._ContieneZone;
            }
            set {
                if ((this._ContieneZone != value)) {
                    this.SendPropertyChanging();
                    this._ContieneZone = value;
                    this.SendPropertyChanged("ContieneZone");
                }
            }
        }
        
        /// <summary>
        /// Any int is accepted; no code in this class compares it with Contador.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaximaPorFuncion", DbType="Int NOT NULL")]
        public int MaximaPorFuncion {
            get {
                return this._MaximaPorFuncion;
            }
            set {
                if ((this._MaximaPorFuncion != value)) {
                    this.SendPropertyChanging();
                    this._MaximaPorFuncion = value;
                    this.SendPropertyChanged("MaximaPorFuncion");
                }
            }
        }
        
        /// <summary>
        /// Identity key filled by the database on insert. CodeZone.CodeFuncion copies this value
        /// when assigned, so a CodeZone linked before this row is inserted receives the ID held at
        /// that moment.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID {
            get {
                return this._ID;
            }
            set {
                if ((this._ID != value)) {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TodosLosTickets", DbType="Bit NOT NULL")]
        public bool TodosLosTickets {
            get {
                return this._TodosLosTickets;
            }
            set {
                if ((this._TodosLosTickets != value)) {
                    this.SendPropertyChanging();
                    this._TodosLosTickets = value;
                    this.SendPropertyChanged("TodosLosTickets");
                }
            }
        }
        
        /// <summary>
        /// Children matched by CodeZone.CodeFuncionID equal to this ID; the other end is
        /// CodeZone.CodeFuncion, so both directions of this link are defined in this file.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="CodeFuncion_CodeZone", Storage="_CodeZones", ThisKey="ID", OtherKey="CodeFuncionID")]
        public EntitySet<CodeZone> CodeZones {
            get {
                return this._CodeZones;
            }
            set {
                this._CodeZones.Assign(value);
            }
        }
        
        /// <summary>
        /// Same two-sided update; the old and new Status each keep a CodeFuncions collection that
        /// this row leaves and joins.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_CodeFuncion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
        public Status Status {
            get {
                return this._Status.Entity;
            }
            set {
                Status previousValue = this._Status.Entity;
                if (((previousValue != value) 
                            || (this._Status.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._Status.Entity = null;
                        previousValue.CodeFuncions.Remove(this);
                    }
                    this._Status.Entity = value;
                    if ((value != null)) {
                        value.CodeFuncions.Add(this);
                        this._StatusID = value.ID;
                    }
                    else {
                        this._StatusID = default(int);
                    }
                    this.SendPropertyChanged("Status");
                }
            }
        }
        
        /// <summary>
        /// Both ends of this link are in this file, so the nested calls can be traced fully through
        /// the steps below.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Code_CodeFuncion", Storage="_Code", ThisKey="CodesID", OtherKey="ID", IsForeignKey=true)]
        public Code Code {
            get {
                return this._Code.Entity;
            }
            set {
                Code previousValue = this._Code.Entity;
                // Trace cf.Code = other while cf belongs to code: the reference is cleared,
                // code.CodeFuncions.Remove(cf) runs Code.detach_CodeFuncions, whose cf.Code = null
                // finds previousValue and value both null with the reference assigned and returns.
                // Then other.CodeFuncions.Add(cf) runs attach_CodeFuncions, whose cf.Code = other
                // finds previousValue equal to value and returns, and CodesID becomes other.ID.
                if (((previousValue != value) 
                            || (this._Code.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._Code.Entity = null;
                        previousValue.CodeFuncions.Remove(this);
                    }
                    this._Code.Entity = value;
                    if ((value != null)) {
                        value.CodeFuncions.Add(this);
                        this._CodesID = value.ID;
                    }
                    else {
                        this._CodesID = default(int);
                    }
                    this.SendPropertyChanged("Code");
                }
            }
        }
        
        /// <summary>
        /// Keyed by FuncionID; Funcion keeps CodeFuncions for this association and DetalleMudanzas
        /// for DetalleMudanza's, two separate collections.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_CodeFuncion", Storage="_Funcion", ThisKey="FuncionID", OtherKey="ID", IsForeignKey=true)]
        public Funcion Funcion {
            get {
                return this._Funcion.Entity;
            }
            set {
                Funcion previousValue = this._Funcion.Entity;
                if (((previousValue != value) 
                            || (this._Funcion.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._Funcion.Entity = null;
                        previousValue.CodeFuncions.Remove(this);
                    }
                    this._Funcion.Entity = value;
                    if ((value != null)) {
                        value.CodeFuncions.Add(this);
                        this._FuncionID = value.ID;
                    }
                    else {
                        this._FuncionID = default(int);
                    }
                    this.SendPropertyChanged("Funcion");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Runs when a CodeZone enters CodeZones and points the zone at this row through
        /// CodeZone.CodeFuncion, whose setter removes it from any previous CodeFuncion's set and
        /// copies this row's ID into CodeZone.CodeFuncionID.
        /// </summary>
        private void attach_CodeZones(CodeZone entity) {
            this.SendPropertyChanging();
            entity.CodeFuncion = this;
        }
        
        /// <summary>
        /// Runs when a CodeZone leaves CodeZones; setting its CodeFuncion to null makes CodeZone
        /// reset CodeFuncionID to 0.
        /// </summary>
        private void detach_CodeZones(CodeZone entity) {
            this.SendPropertyChanging();
            entity.CodeFuncion = null;
        }
    }

    /// <summary>
    /// Rows of dbo.CodeZone linking one CodeFuncion to one Zona. The class has no child
    /// collections, so it has only parent references and no attach or detach callbacks.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CodeZone")]
    public class CodeZone : INotifyPropertyChanging, INotifyPropertyChanged {
        
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _CodeFuncionID;
        
        private int _ID;
        
        private int _ZoneID;
        
        private EntityRef<CodeFuncion> _CodeFuncion;
        
        private EntityRef<Zona> _Zona;

        /// <summary>
        /// Both references start empty, leaving CodeFuncionID and ZoneID writable until one of them
        /// is loaded or assigned.
        /// </summary>
        public CodeZone() {
            this._CodeFuncion = default(EntityRef<CodeFuncion>);
            this._Zona = default(EntityRef<Zona>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodeFuncionID", DbType="Int NOT NULL")]
        public int CodeFuncionID {
            get {
                return this._CodeFuncionID;
            }
            set {
                if ((this._CodeFuncionID != value)) {
                    // Example: on a new CodeZone, CodeFuncionID = 5 is stored, but after
                    // z.CodeFuncion = cf the same write throws and the key reads cf.ID instead.
                    if (this._CodeFuncion.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CodeFuncionID = value;
                    this.SendPropertyChanged("CodeFuncionID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID {
            get {
                return this._ID;
            }
            set {
                if ((this._ID != value)) {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }
        
        /// <summary>
        /// The key column is ZoneID while the reference property is Zona, joined by the
        /// Zona_CodeZone association's ThisKey.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZoneID", DbType="Int NOT NULL")]
        public int ZoneID {
            get {
                return this._ZoneID;
            }
            set {
                if ((this._ZoneID != value)) {
                    if (this._Zona.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ZoneID = value;
                    this.SendPropertyChanged("ZoneID");
                }
            }
        }
        
        /// <summary>
        /// Removing from the old CodeFuncion's CodeZones runs CodeFuncion.detach_CodeZones, which
        /// sets this property to null; because Entity was already cleared and the reference counts
        /// as assigned, that nested call changes nothing.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="CodeFuncion_CodeZone", Storage="_CodeFuncion", ThisKey="CodeFuncionID", OtherKey="ID", IsForeignKey=true)]
        public CodeFuncion CodeFuncion {
            get {
                return this._CodeFuncion.Entity;
            }
            set {
                CodeFuncion previousValue = this._CodeFuncion.Entity;
                if (((previousValue != value) 
                            || (this._CodeFuncion.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._CodeFuncion.Entity = null;
                        previousValue.CodeZones.Remove(this);
                    }
                    this._CodeFuncion.Entity = value;
                    if ((value != null)) {
                        value.CodeZones.Add(this);
                        this._CodeFuncionID = value.ID;
                    }
                    else {
                        this._CodeFuncionID = default(int);
                    }
                    this.SendPropertyChanged("CodeFuncion");
                }
            }
        }
        
        /// <summary>
        /// Zona keeps a CodeZones collection of its own that this setter updates; assigning null
        /// sets ZoneID to 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Zona_CodeZone", Storage="_Zona", ThisKey="ZoneID", OtherKey="ID", IsForeignKey=true)]
        public Zona Zona {
            get {
                return this._Zona.Entity;
            }
            set {
                Zona previousValue = this._Zona.Entity;
                if (((previousValue != value) 
                            || (this._Zona.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._Zona.Entity = null;
                        previousValue.CodeZones.Remove(this);
                    }
                    this._Zona.Entity = value;
                    if ((value != null)) {
                        value.CodeZones.Add(this);
                        this._ZoneID = value.ID;
                    }
                    else {
                        this._ZoneID = default(int);
                    }
                    this.SendPropertyChanged("Zona");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Rows of dbo.Codes. A Code belongs to one PromoCode and owns both the CodeFuncion rows that
    /// hold its ID in CodesID and the DetalleRegistro rows that hold it in CodigoFuncionCodeID.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Codes")]
    public class Code : INotifyPropertyChanging, INotifyPropertyChanged {
        
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _ID;
        
        /// <summary>
        /// Backs the Code column; the property is Code1 because a C# member may not share its
        /// enclosing type's name.
        /// </summary>
        private string _Code1;
        
        private int _PromoCodeID;
        
        private bool _Utilizado;
        
        private EntitySet<CodeFuncion> _CodeFuncions;
        
        private EntitySet<DetalleRegistro> _DetalleRegistros;
        
        private EntityRef<PromoCode> _PromoCode;
        
        public Code() {
            this._CodeFuncions = new EntitySet<CodeFuncion>(new Action<CodeFuncion>(this.attach_CodeFuncions), new Action<CodeFuncion>(this.detach_CodeFuncions));
            this._DetalleRegistros = new EntitySet<DetalleRegistro>(new Action<DetalleRegistro>(this.attach_DetalleRegistros), new Action<DetalleRegistro>(this.detach_DetalleRegistros));
            this._PromoCode = default(EntityRef<PromoCode>);
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID {
            get {
                return this._ID;
            }
            set {
                if ((this._ID != value)) {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }
        
        /// <summary>
        /// The mapping declares VarChar(20) NOT NULL and CanBeNull=false; the setter itself checks
        /// neither length nor null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="Code", Storage="_Code1", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string Code1 {
            get {
                return this._Code1;
            }
            set {
                // String != compares contents, so assigning an equal but distinct string instance
                // raises no events.
                if ((this._Code1 != value)) {
                    this.SendPropertyChanging();
                    this._Code1 = value;
                    this.SendPropertyChanged("Code1");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PromoCodeID", DbType="Int NOT NULL")]
        public int PromoCodeID {
            get {
                return this._PromoCodeID;
            }
            set {
                if ((this._PromoCodeID != value)) {
                    // Same guard as the other keys: once PromoCode is loaded or assigned, change
                    // the parent through that property instead.
                    if (this._PromoCode.HasLoadedOrAssignedValue) {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PromoCodeID = value;
                    this.SendPropertyChanged("PromoCodeID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Utilizado", DbType="Bit NOT NULL")]
        public bool Utilizado {
            get {
                return this._Utilizado;
            }
            set {
                if ((this._Utilizado != value)) {
                    this.SendPropertyChanging();
                    this._Utilizado = value;
                    this.SendPropertyChanged("Utilizado");
                }
            }
        }
        
        /// <summary>
        /// CodeFuncion.CodesID holds this row's ID; with CodeFuncion.Code defined above, adding or
        /// removing here and setting that reference from the other side both leave the two ends in
        /// step.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Code_CodeFuncion", Storage="_CodeFuncions", ThisKey="ID", OtherKey="CodesID")]
        public EntitySet<CodeFuncion> CodeFuncions {
            get {
                return this._CodeFuncions;
            }
            set {
                this._CodeFuncions.Assign(value);
            }
        }
        
        /// <summary>
        /// Matches DetalleRegistro.CodigoFuncionCodeID to this ID; the callbacks below keep that
        /// side in step through DetalleRegistro.Code.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Code_DetalleRegistro", Storage="_DetalleRegistros", ThisKey="ID", OtherKey="CodigoFuncionCodeID")]
        public EntitySet<DetalleRegistro> DetalleRegistros {
            get {
                return this._DetalleRegistros;
            }
            set {
                this._DetalleRegistros.Assign(value);
            }
        }
        
        /// <summary>
        /// Parent PromoCode, whose Codes collection gains or loses this row; PromoCodeID follows
        /// the new parent's ID, or drops to 0 when null is assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="PromoCode_Code", Storage="_PromoCode", ThisKey="PromoCodeID", OtherKey="ID", IsForeignKey=true)]
        public PromoCode PromoCode {
            get {
                return this._PromoCode.Entity;
            }
            set {
                PromoCode previousValue = this._PromoCode.Entity;
                if (((previousValue != value) 
                            || (this._PromoCode.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        this._PromoCode.Entity = null;
                        previousValue.Codes.Remove(this);
                    }
                    this._PromoCode.Entity = value;
                    if ((value != null)) {
                        value.Codes.Add(this);
                        this._PromoCodeID = value.ID;
                    }
                    else {
                        this._PromoCodeID = default(int);
                    }
                    this.SendPropertyChanged("PromoCode");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Raises this Code's changing event first, then hands the work to CodeFuncion.Code, whose
        /// setter moves the link and rewrites CodesID.
        /// </summary>
        private void attach_CodeFuncions(CodeFuncion entity) {
            this.SendPropertyChanging();
            entity.Code = this;
        }
        
        /// <summary>
        /// On removal cf.Code becomes null, so its CodesID returns to 0; only the link and key
        /// change here.
        /// </summary>
        private void detach_CodeFuncions(CodeFuncion entity) {
            this.SendPropertyChanging();
            entity.Code = null;
        }
        
        /// <summary>
        /// Points the registro at this Code through DetalleRegistro.Code, in the same way as
        /// attach_CodeFuncions.
        /// </summary>
        private void attach_DetalleRegistros(DetalleRegistro entity) {
            this.SendPropertyChanging();
            entity.Code = this;
        }
        
        /// <summary>
        /// Clears DetalleRegistro.Code when the registro leaves DetalleRegistros, after signalling
        /// this Code's change.
        /// </summary>
        private void detach_DetalleRegistros(DetalleRegistro entity) {
            this.SendPropertyChanging();
            entity.Code = null;
        }
    }
}
