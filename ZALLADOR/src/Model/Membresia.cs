/*
 * Maps dbo.Membresia, a row with Precio, CantidadVender, vendidos, Inicio and Fin dates for both
 * Web and Taquilla, and text fields. It is the parent of four one-to-many sets, whose callbacks,
 * wired in the constructor, set each child's Membresia back-reference. It is also the child of six
 * references: Temporada_Teatro, Status, Productora, Comision, TimeZone and Comision1, each
 * mirrored by a foreign-key field. Reference setters copy the parent's ID into that field, and all
 * except Comision1 move this row between the parents' Membresias collections. Key setters throw
 * once their reference is loaded or assigned, so on a tracked row, relations change through the
 * references.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Membresia")]
	public class Membresia : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		/// <summary>
		/// Key fields for the six references; each is overwritten by the matching reference setter,
		/// so after a parent is assigned the field holds that parent's ID.
		/// </summary>
		private int _Temporada_TeatroID;
		
		private int _StatusID;
		
		/// <summary>
		/// ProductoraID, like EmpresaID, is nullable, so a Membresia may exist without either; only
		/// ProductoraID is tied to a reference.
		/// </summary>
		private System.Nullable<int> _ProductoraID;
		
		private int _ComisionID;
		
		/// <summary>
		/// TimeZoneID is a string key of up to 10 characters, matched against the ID of the
		/// TimeZone reference.
		/// </summary>
		private string _TimeZoneID;
		
		private int _CantidadVender;
		
		private int _ComisionWebID;
		
		private string _Descripcion;
		
		private System.Nullable<int> _EmpresaID;
		
		private System.DateTime _FechaFinTaquilla;
		
		private System.DateTime _FechaFinWeb;
		
		private System.DateTime _FechaInicioTaquilla;
		
		private System.DateTime _FechaInicioWeb;
		
		private string _Membresia1;
		
		private decimal _Precio;
		
		private int _vendidos;
		
		private EntitySet<DetalleRegistro> _DetalleRegistros;
		
		private EntitySet<caracteristicas_Membresia> _caracteristicas_Membresias;
		
		private EntitySet<TicketMembresia> _TicketMembresias;
		
		private EntitySet<Membresia_MembresiaAgrupacion> _Membresia_MembresiaAgrupacions;
		
		private EntityRef<Temporada_Teatro> _Temporada_Teatro;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Productora> _Productora;
		
		private EntityRef<Comision> _Comision;
		
		private EntityRef<TimeZone> _TimeZone;
		
		/// <summary>
		/// _Comision1 is a second reference to Comision, reached through ComisionWebID, while
		/// _Comision uses ComisionID; the two may name the same Comision row or different ones.
		/// </summary>
		private EntityRef<Comision> _Comision1;
		
		public Membresia()
		{
			// Each EntitySet gets its attach and detach callbacks here, so adding or removing a
			// child through the set rewrites that child's Membresia reference.
			this._DetalleRegistros = new EntitySet<DetalleRegistro>(new Action<DetalleRegistro>(this.attach_DetalleRegistros), new Action<DetalleRegistro>(this.detach_DetalleRegistros));
			this._caracteristicas_Membresias = new EntitySet<caracteristicas_Membresia>(new Action<caracteristicas_Membresia>(this.attach_caracteristicas_Membresias), new Action<caracteristicas_Membresia>(this.detach_caracteristicas_Membresias));
			this._TicketMembresias = new EntitySet<TicketMembresia>(new Action<TicketMembresia>(this.attach_TicketMembresias), new Action<TicketMembresia>(this.detach_TicketMembresias));
			this._Membresia_MembresiaAgrupacions = new EntitySet<Membresia_MembresiaAgrupacion>(new Action<Membresia_MembresiaAgrupacion>(this.attach_Membresia_MembresiaAgrupacions), new Action<Membresia_MembresiaAgrupacion>(this.detach_Membresia_MembresiaAgrupacions));
			// References start empty and unloaded, which is what allows the key setters below to
			// be used on a fresh Membresia.
			this._Temporada_Teatro = default(EntityRef<Temporada_Teatro>);
			this._Status = default(EntityRef<Status>);
			this._Productora = default(EntityRef<Productora>);
			this._Comision = default(EntityRef<Comision>);
			this._TimeZone = default(EntityRef<TimeZone>);
			this._Comision1 = default(EntityRef<Comision>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Temporada_TeatroID", DbType="Int NOT NULL")]
		public int Temporada_TeatroID
		{
			get
			{
				return this._Temporada_TeatroID;
			}
			set
			{
				if ((this._Temporada_TeatroID != value))
				{
					// Temporada_TeatroID can change only while the reference is untouched; once it
					// is loaded or assigned, the setter throws before raising any event, so the
					// field keeps its value.
					if (this._Temporada_Teatro.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._Temporada_TeatroID = value;
					this.SendPropertyChanged("Temporada_TeatroID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoraID", DbType="Int")]
		public System.Nullable<int> ProductoraID
		{
			get
			{
				return this._ProductoraID;
			}
			set
			{
				// The comparison works on Nullable<int>, so a change from null to a number, or
				// back, counts as a change and goes through the same guard.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionID", DbType="Int NOT NULL")]
		public int ComisionID
		{
			get
			{
				return this._ComisionID;
			}
			set
			{
				if ((this._ComisionID != value))
				{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZoneID", DbType="VarChar(10)")]
		public string TimeZoneID
		{
			get
			{
				return this._TimeZoneID;
			}
			set
			{
				// For this string key, != compares string contents, so assigning an equal string
				// held in another instance does nothing.
				if ((this._TimeZoneID != value))
				{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadVender", DbType="Int NOT NULL")]
		public int CantidadVender
		{
			get
			{
				return this._CantidadVender;
			}
			set
			{
				if ((this._CantidadVender != value))
				{
					this.SendPropertyChanging();
					this._CantidadVender = value;
					this.SendPropertyChanged("CantidadVender");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionWebID", DbType="Int NOT NULL")]
		public int ComisionWebID
		{
			get
			{
				return this._ComisionWebID;
			}
			set
			{
				if ((this._ComisionWebID != value))
				{
					// ComisionWebID is guarded by _Comision1, not _Comision, matching the
					// association declared on Comision1.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(MAX)")]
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
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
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
					this.SendPropertyChanging();
					this._EmpresaID = value;
					this.SendPropertyChanged("EmpresaID");
				}
			}
		}
		
		/// <summary>
		/// The four dates are required DateTime columns and are stored as given; a fresh instance
		/// holds DateTime.MinValue in each.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFinTaquilla", DbType="DateTime NOT NULL")]
		public System.DateTime FechaFinTaquilla
		{
			get
			{
				return this._FechaFinTaquilla;
			}
			set
			{
				if ((this._FechaFinTaquilla != value))
				{
					this.SendPropertyChanging();
					this._FechaFinTaquilla = value;
					this.SendPropertyChanged("FechaFinTaquilla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFinWeb", DbType="DateTime NOT NULL")]
		public System.DateTime FechaFinWeb
		{
			get
			{
				return this._FechaFinWeb;
			}
			set
			{
				if ((this._FechaFinWeb != value))
				{
					this.SendPropertyChanging();
					this._FechaFinWeb = value;
					this.SendPropertyChanged("FechaFinWeb");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaInicioTaquilla", DbType="DateTime NOT NULL")]
		public System.DateTime FechaInicioTaquilla
		{
			get
			{
				return this._FechaInicioTaquilla;
			}
			set
			{
				if ((this._FechaInicioTaquilla != value))
				{
					this.SendPropertyChanging();
					this._FechaInicioTaquilla = value;
					this.SendPropertyChanged("FechaInicioTaquilla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaInicioWeb", DbType="DateTime NOT NULL")]
		public System.DateTime FechaInicioWeb
		{
			get
			{
				return this._FechaInicioWeb;
			}
			set
			{
				if ((this._FechaInicioWeb != value))
				{
					this.SendPropertyChanging();
					this._FechaInicioWeb = value;
					this.SendPropertyChanged("FechaInicioWeb");
				}
			}
		}
		
		/// <summary>
		/// The column is named Membresia, but a C# member cannot share its enclosing class's name,
		/// so the property is Membresia1 and Name maps it back.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Membresia", Storage="_Membresia1", DbType="VarChar(MAX)")]
		public string Membresia1
		{
			get
			{
				return this._Membresia1;
			}
			set
			{
				if ((this._Membresia1 != value))
				{
					this.SendPropertyChanging();
					this._Membresia1 = value;
					this.SendPropertyChanged("Membresia1");
				}
			}
		}
		
		/// <summary>
		/// Precio maps Decimal(18,2): up to 18 digits with 2 after the point, for example 1234.50.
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
		
		/// <summary>
		/// vendidos is stored as written; nothing in this class relates it to CantidadVender or to
		/// the TicketMembresias set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vendidos", DbType="Int NOT NULL")]
		public int vendidos
		{
			get
			{
				return this._vendidos;
			}
			set
			{
				if ((this._vendidos != value))
				{
					this.SendPropertyChanging();
					this._vendidos = value;
					this.SendPropertyChanged("vendidos");
				}
			}
		}
		
		/// <summary>
		/// Holds the children whose MembresiaID equals this row's ID; ThisKey and OtherKey define
		/// that join.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Membresia_DetalleRegistro", Storage="_DetalleRegistros", ThisKey="ID", OtherKey="MembresiaID")]
		public EntitySet<DetalleRegistro> DetalleRegistros
		{
			get
			{
				return this._DetalleRegistros;
			}
			set
			{
				// Assign keeps the same EntitySet instance, so the attach and detach callbacks
				// wired in the constructor run for the replaced contents.
				this._DetalleRegistros.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Membresia_caracteristicas_Membresia", Storage="_caracteristicas_Membresias", ThisKey="ID", OtherKey="MembresiaID")]
		public EntitySet<caracteristicas_Membresia> caracteristicas_Membresias
		{
			get
			{
				return this._caracteristicas_Membresias;
			}
			set
			{
				this._caracteristicas_Membresias.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Membresia_TicketMembresia", Storage="_TicketMembresias", ThisKey="ID", OtherKey="MembresiaID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Membresia_Membresia_MembresiaAgrupacion", Storage="_Membresia_MembresiaAgrupacions", ThisKey="ID", OtherKey="MembresiaID")]
		public EntitySet<Membresia_MembresiaAgrupacion> Membresia_MembresiaAgrupacions
		{
			get
			{
				return this._Membresia_MembresiaAgrupacions;
			}
			set
			{
				this._Membresia_MembresiaAgrupacions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Temporada_Teatro_Membresia", Storage="_Temporada_Teatro", ThisKey="Temporada_TeatroID", OtherKey="ID", IsForeignKey=true)]
		public Temporada_Teatro Temporada_Teatro
		{
			get
			{
				return this._Temporada_Teatro.Entity;
			}
			set
			{
				Temporada_Teatro previousValue = this._Temporada_Teatro.Entity;
				// Same test as the other reference setters: a different parent, or no load or
				// assignment yet, runs the body, while re-assigning the loaded parent is a no-op.
				if (((previousValue != value) 
							|| (this._Temporada_Teatro.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before calling Remove lets a callback from
						// Membresias that sets Temporada_Teatro to null find no change and return.
						this._Temporada_Teatro.Entity = null;
						previousValue.Membresias.Remove(this);
					}
					this._Temporada_Teatro.Entity = value;
					if ((value != null))
					{
						// Example: assigning a Temporada_Teatro whose ID is 7 adds this row to its
						// Membresias and sets Temporada_TeatroID to 7.
						value.Membresias.Add(this);
						this._Temporada_TeatroID = value.ID;
					}
					else
					{
						// The key is non-nullable, so detaching leaves it at 0.
						this._Temporada_TeatroID = default(int);
					}
					this.SendPropertyChanged("Temporada_Teatro");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Membresia", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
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
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.Membresias.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Membresias.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_Membresia", Storage="_Productora", ThisKey="ProductoraID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.Membresias.Remove(this);
					}
					this._Productora.Entity = value;
					if ((value != null))
					{
						value.Membresias.Add(this);
						this._ProductoraID = value.ID;
					}
					else
					{
						// Unlike the int keys, this nullable key returns to null when the
						// Productora is cleared, so the column is stored as NULL rather than 0.
						this._ProductoraID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Productora");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_Membresia", Storage="_Comision", ThisKey="ComisionID", OtherKey="ID", IsForeignKey=true)]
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
						// Within this class, only this setter edits Comision's Membresias, so that
						// collection follows ComisionID and never ComisionWebID.
						previousValue.Membresias.Remove(this);
					}
					this._Comision.Entity = value;
					if ((value != null))
					{
						value.Membresias.Add(this);
						this._ComisionID = value.ID;
					}
					else
					{
						this._ComisionID = default(int);
					}
					this.SendPropertyChanged("Comision");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_Membresia", Storage="_TimeZone", ThisKey="TimeZoneID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.Membresias.Remove(this);
					}
					this._TimeZone.Entity = value;
					if ((value != null))
					{
						value.Membresias.Add(this);
						this._TimeZoneID = value.ID;
					}
					else
					{
						// The string key goes back to null when the TimeZone is cleared.
						this._TimeZoneID = default(string);
					}
					this.SendPropertyChanged("TimeZone");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Comision_Membresia1", Storage="_Comision1", ThisKey="ComisionWebID", OtherKey="ID", IsForeignKey=true)]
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
					// Stores the reference and copies its ID into ComisionWebID; no collection on
					// either Comision is changed here.
					this._Comision1.Entity = value;
					if ((value != null))
					{
						this._ComisionWebID = value.ID;
					}
					else
					{
						// Clearing Comision1 sets ComisionWebID to 0.
						this._ComisionWebID = default(int);
					}
					this.SendPropertyChanged("Comision1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Every PropertyChanging uses the shared empty-name arguments, so listeners learn
				// that this Membresia is about to change but not which property.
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
		
		private void attach_DetalleRegistros(DetalleRegistro entity)
		{
			this.SendPropertyChanging();
			// _DetalleRegistros calls this when a DetalleRegistro is added: it raises
			// PropertyChanging on this parent, then points the child's Membresia at this row.
			entity.Membresia = this;
		}
		
		private void detach_DetalleRegistros(DetalleRegistro entity)
		{
			this.SendPropertyChanging();
			// Called on removal: points the child's Membresia at null; what that does to the
			// child's key depends on the child's own setter.
			entity.Membresia = null;
		}
		
		private void attach_caracteristicas_Membresias(caracteristicas_Membresia entity)
		{
			this.SendPropertyChanging();
			// Same pattern for caracteristicas_Membresia children: the set calls this on Add, and
			// the child receives this Membresia.
			entity.Membresia = this;
		}
		
		private void detach_caracteristicas_Membresias(caracteristicas_Membresia entity)
		{
			this.SendPropertyChanging();
			entity.Membresia = null;
		}
		
		private void attach_TicketMembresias(TicketMembresia entity)
		{
			this.SendPropertyChanging();
			// TicketMembresia children are linked the same way when added to TicketMembresias.
			entity.Membresia = this;
		}
		
		private void detach_TicketMembresias(TicketMembresia entity)
		{
			this.SendPropertyChanging();
			entity.Membresia = null;
		}
		
		private void attach_Membresia_MembresiaAgrupacions(Membresia_MembresiaAgrupacion entity)
		{
			this.SendPropertyChanging();
			// Membresia_MembresiaAgrupacion rows added to their set are pointed at this Membresia
			// in the same order: notify first, then assign.
			entity.Membresia = this;
		}
		
		private void detach_Membresia_MembresiaAgrupacions(Membresia_MembresiaAgrupacion entity)
		{
			this.SendPropertyChanging();
			entity.Membresia = null;
		}
	}
}
