/*
 * Maps one row of the dbo.Puesto table to an object through LINQ to SQL attributes, and keeps that
 * object and its related entities consistent in memory. Each column property writes its private
 * field and raises PropertyChanging and PropertyChanged, but only when the new value differs, so a
 * DataContext tracking changes sees only real edits. Four foreign-key ID properties refuse direct
 * changes once their matching parent reference is loaded or assigned; the parent reference
 * properties (Handicap, MapaElemento, Status, Seccion) set both the reference and the ID instead.
 * Six child EntitySets are built with attach and detach callbacks that point each added child back
 * at this Puesto, or clear that link when the child is removed.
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

	/// <summary>
	/// Each ColumnAttribute names a private field as Storage, so LINQ to SQL reads and writes that
	/// field directly when it loads rows, and the setters run only for assignments made in code.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Puesto")]
	public class Puesto : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging raise, so
		/// no arguments object is allocated per change; listeners learn that something will change
		/// but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Fila;
		
		private string _Numero;
		
		private int _Peso;
		
		private System.Data.Linq.Binary _Imagen;
		
		private string _Color;
		
		private System.Nullable<System.DateTime> _LastModified;
		
		private int _SeccionID;
		
		private int _StatusID;
		
		private string _IDPuestoWeb;
		
		private int _Ponderacion;

		private int _Numeracion;

		private System.Nullable<int> _HandicapID;
		
		private System.Nullable<int> _PuestoWebIDSVG;
		
		/// <summary>
		/// Child collections whose rows point back at this row's ID through their own key columns,
		/// as set out in the association attributes below.
		/// </summary>
		private EntitySet<Bloqueado> _Bloqueados;
		
		private EntitySet<PuestoMudanza> _PuestoMudanzas;
		
		private EntitySet<PuestosCandado> _PuestosCandados;
		
		private EntitySet<TipoEntradaPorPuesto> _TipoEntradaPorPuestos;
		
		private EntitySet<LockedPorFuncion> _LockedPorFuncions;
		
		private EntitySet<Ticket> _Tickets;
		
		/// <summary>
		/// Single parent references, each matched to one foreign-key ID field;
		/// HasLoadedOrAssignedValue stays false until the parent is loaded or assigned, and the ID
		/// setters depend on that flag.
		/// </summary>
		private EntityRef<Handicap> _Handicap;
		
		private EntityRef<MapaElemento> _MapaElemento;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Seccion> _Seccion;
		
    #region Constructors and Destructors

		/// <summary>
		/// The callbacks make any Add to or Remove from a child set run the attach_ or detach_
		/// method below. The EntityRefs start at their default state, with nothing loaded or
		/// assigned, so the ID setters can still be used on a new object.
		/// </summary>
		public Puesto()
		{
			this._Bloqueados = new EntitySet<Bloqueado>(this.attach_Bloqueados, this.detach_Bloqueados);
			this._PuestoMudanzas = new EntitySet<PuestoMudanza>(this.attach_PuestoMudanzas, this.detach_PuestoMudanzas);
			this._PuestosCandados = new EntitySet<PuestosCandado>(this.attach_PuestosCandados, this.detach_PuestosCandados);
			this._TipoEntradaPorPuestos = new EntitySet<TipoEntradaPorPuesto>(this.attach_TipoEntradaPorPuestos, this.detach_TipoEntradaPorPuestos);
			this._LockedPorFuncions = new EntitySet<LockedPorFuncion>(this.attach_LockedPorFuncions, this.detach_LockedPorFuncions);
			this._Tickets = new EntitySet<Ticket>(this.attach_Tickets, this.detach_Tickets);
			this._Handicap = default(EntityRef<Handicap>);
			this._MapaElemento = default(EntityRef<MapaElemento>);
			this._Status = default(EntityRef<Status>);
			this._Seccion = default(EntityRef<Seccion>);
		}
		
    #endregion

		
		/// <summary>
		/// Identity primary key filled by the database; AutoSync.OnInsert copies the generated
		/// value back into _ID after an insert.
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
				// The equality check means that assigning the current value raises no events, so
				// the entity is not reported as changed.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// The column is VarChar(20) and not nullable, but this setter checks neither length nor
		/// null; those limits are enforced only by the database when changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fila", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Fila
		{
			get
			{
				return this._Fila;
			}
			set
			{
				if ((this._Fila != value))
				{
					this.SendPropertyChanging();
					this._Fila = value;
					this.SendPropertyChanged("Fila");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Numero", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Numero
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Peso", DbType="Int NOT NULL")]
		public int Peso
		{
			get
			{
				return this._Peso;
			}
			set
			{
				if ((this._Peso != value))
				{
					this.SendPropertyChanging();
					this._Peso = value;
					this.SendPropertyChanged("Peso");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves the image out of the optimistic concurrency comparison that
		/// LINQ to SQL makes when it writes an update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Imagen", DbType="VarBinary(MAX)", UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary Imagen
		{
			get
			{
				return this._Imagen;
			}
			set
			{
				if ((this._Imagen != value))
				{
					this.SendPropertyChanging();
					this._Imagen = value;
					this.SendPropertyChanged("Imagen");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Color", DbType="VarChar(8) NOT NULL", CanBeNull=false)]
		public string Color
		{
			get
			{
				return this._Color;
			}
			set
			{
				if ((this._Color != value))
				{
					this.SendPropertyChanging();
					this._Color = value;
					this.SendPropertyChanged("Color");
				}
			}
		}
		
		/// <summary>
		/// The comparison is lifted over Nullable: null against null counts as equal, and null
		/// against a date counts as a change.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionID", DbType="Int NOT NULL")]
		public int SeccionID
		{
			get
			{
				return this._SeccionID;
			}
			set
			{
				if ((this._SeccionID != value))
				{
					// The ID can be changed directly only while the Seccion reference is
					// untouched. For example, after Seccion is loaded, setting SeccionID to
					// another number throws; assigning the Seccion property instead updates both
					// the reference and the ID.
					if (this._Seccion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SeccionID = value;
					this.SendPropertyChanged("SeccionID");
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
		
		/// <summary>
		/// NChar(10) is fixed length in SQL Server, so shorter values can come back from the
		/// database padded with spaces to ten characters and then compare unequal to the unpadded
		/// string.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDPuestoWeb", DbType="NChar(10)")]
		public string IDPuestoWeb
		{
			get
			{
				return this._IDPuestoWeb;
			}
			set
			{
				if ((this._IDPuestoWeb != value))
				{
					this.SendPropertyChanging();
					this._IDPuestoWeb = value;
					this.SendPropertyChanged("IDPuestoWeb");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ponderacion", DbType="Int NOT NULL")]
		public int Ponderacion
		{
			get
			{
				return this._Ponderacion;
			}
			set
			{
				if ((this._Ponderacion != value))
				{
					this.SendPropertyChanging();
					this._Ponderacion = value;
					this.SendPropertyChanged("Ponderacion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Numeracion", DbType="Int NOT NULL")]
		public int Numeracion
		{
			get
			{
				return this._Numeracion;
			}
			set
			{
				if ((this._Numeracion != value))
				{
					this.SendPropertyChanging();
					this._Numeracion = value;
					this.SendPropertyChanged("Numeracion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HandicapID", DbType="Int")]
		public System.Nullable<int> HandicapID
		{
			get
			{
				return this._HandicapID;
			}
			set
			{
				if ((this._HandicapID != value))
				{
					if (this._Handicap.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._HandicapID = value;
					this.SendPropertyChanged("HandicapID");
				}
			}
		}
		
		/// <summary>
		/// This nullable ID is the foreign key for the MapaElemento reference declared further
		/// down.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuestoWebIDSVG", DbType="Int")]
		public System.Nullable<int> PuestoWebIDSVG
		{
			get
			{
				return this._PuestoWebIDSVG;
			}
			set
			{
				if ((this._PuestoWebIDSVG != value))
				{
					if (this._MapaElemento.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PuestoWebIDSVG = value;
					this.SendPropertyChanged("PuestoWebIDSVG");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_Bloqueado", Storage="_Bloqueados", ThisKey="ID", OtherKey="PuestoID")]
		public EntitySet<Bloqueado> Bloqueados
		{
			get
			{
				return this._Bloqueados;
			}
			set
			{
				// Assign replaces the set's contents, so the detach callback runs for every child
				// removed and the attach callback for every child added.
				this._Bloqueados.Assign(value);
			}
		}
		
		/// <summary>
		/// Unlike the other child sets, this one matches children through their PuestoNuevoID
		/// column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_PuestoMudanza", Storage="_PuestoMudanzas", ThisKey="ID", OtherKey="PuestoNuevoID")]
		public EntitySet<PuestoMudanza> PuestoMudanzas
		{
			get
			{
				return this._PuestoMudanzas;
			}
			set
			{
				this._PuestoMudanzas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_PuestosCandado", Storage="_PuestosCandados", ThisKey="ID", OtherKey="PuestoID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_TipoEntradaPorPuesto", Storage="_TipoEntradaPorPuestos", ThisKey="ID", OtherKey="PuestoID")]
		public EntitySet<TipoEntradaPorPuesto> TipoEntradaPorPuestos
		{
			get
			{
				return this._TipoEntradaPorPuestos;
			}
			set
			{
				this._TipoEntradaPorPuestos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_LockedPorFuncion", Storage="_LockedPorFuncions", ThisKey="ID", OtherKey="PuestoID")]
		public EntitySet<LockedPorFuncion> LockedPorFuncions
		{
			get
			{
				return this._LockedPorFuncions;
			}
			set
			{
				this._LockedPorFuncions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_Ticket", Storage="_Tickets", ThisKey="ID", OtherKey="PuestoID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Handicap_Puesto", Storage="_Handicap", ThisKey="HandicapID", OtherKey="ID", IsForeignKey=true)]
		public Handicap Handicap
		{
			get
			{
				return this._Handicap.Entity;
			}
			set
			{
				Handicap previousValue = this._Handicap.Entity;
				// The block also runs when the reference has never been loaded or assigned, so
				// even a first assignment of null or of the same object counts as assigned. After
				// that, direct changes to HandicapID throw.
				if (((previousValue != value) 
							|| (this._Handicap.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the parent's Remove runs. If Remove
						// calls back into this setter with null, previousValue is already null and
						// the flag is set, so that call does nothing.
						this._Handicap.Entity = null;
						previousValue.Puestos.Remove(this);
					}
					this._Handicap.Entity = value;
					if ((value != null))
					{
						// The new reference is stored before Add, so if Add calls back into this
						// setter with the same object, the equality check ends that call without
						// recursing.
						value.Puestos.Add(this);
						// The ID goes straight into the field: the HandicapID setter would throw
						// here, because the reference now holds an assigned value.
						this._HandicapID = value.ID;
					}
					else
					{
						this._HandicapID = default(Nullable<int>);
					}
					// Only "Handicap" is announced; listeners bound to HandicapID are not told
					// that the ID changed.
					this.SendPropertyChanged("Handicap");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MapaElemento_Puesto", Storage="_MapaElemento", ThisKey="PuestoWebIDSVG", OtherKey="ID", IsForeignKey=true)]
		public MapaElemento MapaElemento
		{
			get
			{
				return this._MapaElemento.Entity;
			}
			set
			{
				MapaElemento previousValue = this._MapaElemento.Entity;
				if (((previousValue != value) 
							|| (this._MapaElemento.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._MapaElemento.Entity = null;
						previousValue.Puestos.Remove(this);
					}
					this._MapaElemento.Entity = value;
					if ((value != null))
					{
						value.Puestos.Add(this);
						// The key copied is MapaElemento.ID, which this association stores in
						// PuestoWebIDSVG.
						this._PuestoWebIDSVG = value.ID;
					}
					else
					{
						this._PuestoWebIDSVG = default(Nullable<int>);
					}
					this.SendPropertyChanged("MapaElemento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Puesto", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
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
						previousValue.Puestos.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Puestos.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						// StatusID is a non-nullable int, so clearing Status sets it to 0. For
						// example, Status = null on a row with StatusID 3 leaves StatusID 0, a
						// value a NOT NULL foreign-key column may reject when the changes are
						// submitted.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Seccion_Puesto", Storage="_Seccion", ThisKey="SeccionID", OtherKey="ID", IsForeignKey=true)]
		public Seccion Seccion
		{
			get
			{
				return this._Seccion.Entity;
			}
			set
			{
				Seccion previousValue = this._Seccion.Entity;
				if (((previousValue != value) 
							|| (this._Seccion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Seccion.Entity = null;
						previousValue.Puestos.Remove(this);
					}
					this._Seccion.Entity = value;
					if ((value != null))
					{
						value.Puestos.Add(this);
						this._SeccionID = value.ID;
					}
					else
					{
						// Clearing Seccion likewise leaves SeccionID at 0.
						this._SeccionID = default(int);
					}
					this.SendPropertyChanged("Seccion");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

#region Members

    /// <summary>
    /// The handler is checked for null because no one may have subscribed, as for an object never
    /// attached to a DataContext. The method is virtual, so subclasses can change how notifications
    /// are sent.
    /// </summary>
    protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
    /// <summary>
    /// Unlike the changing event, a new arguments object carrying the property name is created for
    /// each raise.
    /// </summary>
    protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}


		/// <summary>
		/// Called when a Bloqueado is added to Bloqueados. PropertyChanging is raised on this
		/// Puesto first, then the child's Puesto reference is pointed here so both sides agree.
		/// </summary>
		private void attach_Bloqueados(Bloqueado entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = this;
		}
		
		/// <summary>
		/// Called on removal; setting the child's Puesto to null breaks the child's side of the
		/// link as well.
		/// </summary>
		private void detach_Bloqueados(Bloqueado entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = null;
		}
		
		/// <summary>
		/// Follows the same pattern as the Bloqueados callbacks, setting the child's Puesto
		/// property.
		/// </summary>
		private void attach_PuestoMudanzas(PuestoMudanza entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = this;
		}
		
		private void detach_PuestoMudanzas(PuestoMudanza entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = null;
		}
		
		private void attach_PuestosCandados(PuestosCandado entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = this;
		}
		
		private void detach_PuestosCandados(PuestosCandado entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = null;
		}
		
		private void attach_TipoEntradaPorPuestos(TipoEntradaPorPuesto entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = this;
		}
		
		private void detach_TipoEntradaPorPuestos(TipoEntradaPorPuesto entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = null;
		}
		
		private void attach_LockedPorFuncions(LockedPorFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = this;
		}
		
		private void detach_LockedPorFuncions(LockedPorFuncion entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = null;
		}
		
		/// <summary>
		/// The Ticket callbacks follow the same pattern: notify this Puesto, then set or clear the
		/// ticket's Puesto back-reference.
		/// </summary>
		private void attach_Tickets(Ticket entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = this;
		}
		
		private void detach_Tickets(Ticket entity)
		{
			this.SendPropertyChanging();
			entity.Puesto = null;
		}

    #endregion   
	}
}
