#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EventoSuscripcion")]
	public class EventoSuscripcion : INotifyPropertyChanging, INotifyPropertyChanged
	{		
		/// <summary>
		/// One shared instance serves every change on every object, so no event args are allocated
		/// per edit. Its empty name means PropertyChanging never says which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _EventoID;
		
		private int _SuscripcionID;
		
		private int _StatusID;

		private EntitySet<FuncionSuscripcion> _FuncionSuscripcions;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<suscripcion> _suscripcion;
		
		private EntityRef<Evento> _Evento;

		public EventoSuscripcion()
		{
			// The attach and detach callbacks are wired here. Adding a child to the set then
			// points the child back at this object, and removing it clears that link.
			this._FuncionSuscripcions = new EntitySet<FuncionSuscripcion>(new Action<FuncionSuscripcion>(this.attach_FuncionSuscripcions), new Action<FuncionSuscripcion>(this.detach_FuncionSuscripcions));
			this._Status = default(EntityRef<Status>);
			this._suscripcion = default(EntityRef<suscripcion>);
			this._Evento = default(EntityRef<Evento>);
		}
		
		/// <summary>
		/// The database assigns this value on insert, and AutoSync.OnInsert copies it back into
		/// _ID, so a new object reads 0 here until it has been inserted.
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
					// Once the Evento reference is loaded or assigned, the key can change only
					// through that reference. For example, after Evento is set to an entity with
					// ID 7, EventoID = 9 throws, while EventoID = 7 passes because the equality
					// test above skips it.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuscripcionID", DbType="Int NOT NULL")]
		public int SuscripcionID
		{
			get
			{
				return this._SuscripcionID;
			}
			set
			{
				if ((this._SuscripcionID != value))
				{
					if (this._suscripcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SuscripcionID = value;
					this.SendPropertyChanged("SuscripcionID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="EventoSuscripcion_FuncionSuscripcion", Storage="_FuncionSuscripcions", ThisKey="ID", OtherKey="EventoSuscripcionID")]
		public EntitySet<FuncionSuscripcion> FuncionSuscripcions
		{
			get
			{
				return this._FuncionSuscripcions;
			}
			set
			{
				// Assign replaces the contents rather than the set object, so the callbacks from
				// the constructor stay attached.
				this._FuncionSuscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_EventoSuscripcion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// The second test lets a first assignment through even when the old and new values
				// are both null. The reference is then marked as assigned, and StatusID is locked
				// from then on.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. If the removal calls back into
						// this setter, previousValue is already null and the old Status is not
						// removed from again.
						this._Status.Entity = null;
						previousValue.EventoSuscripcions.Remove(this);
					}
					// The new entity is stored before Add. A callback that sets Status to the same
					// value then finds it unchanged and already assigned, and skips the block.
					this._Status.Entity = value;
					if ((value != null))
					{
						value.EventoSuscripcions.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="suscripcion_EventoSuscripcion", Storage="_suscripcion", ThisKey="SuscripcionID", OtherKey="ID", IsForeignKey=true)]
		public suscripcion suscripcion
		{
			get
			{
				return this._suscripcion.Entity;
			}
			set
			{
				suscripcion previousValue = this._suscripcion.Entity;
				if (((previousValue != value) 
							|| (this._suscripcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._suscripcion.Entity = null;
						previousValue.EventoSuscripcions.Remove(this);
					}
					this._suscripcion.Entity = value;
					if ((value != null))
					{
						value.EventoSuscripcions.Add(this);
						this._SuscripcionID = value.ID;
					}
					else
					{
						this._SuscripcionID = default(int);
					}
					this.SendPropertyChanged("suscripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Evento_EventoSuscripcion", Storage="_Evento", ThisKey="EventoID", OtherKey="ID", IsForeignKey=true)]
		public Evento Evento
		{
			get
			{
				return this._Evento.Entity;
			}
			set
			{
				Evento previousValue = this._Evento.Entity;
				// Follows the same clear, store, add and copy-key order as Status, using
				// Evento.EventoSuscripcions.
				if (((previousValue != value) 
							|| (this._Evento.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Evento.Entity = null;
						previousValue.EventoSuscripcions.Remove(this);
					}
					this._Evento.Entity = value;
					if ((value != null))
					{
						value.EventoSuscripcions.Add(this);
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before any field is written, so a listener such as the DataContext change tracker
		/// can record the original values first.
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
		/// Runs when a FuncionSuscripcion enters the set. PropertyChanging is raised on this object
		/// before the child's EventoSuscripcion is pointed back here.
		/// </summary>
		private void attach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.EventoSuscripcion = this;
		}
		
		private void detach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.EventoSuscripcion = null;
		}
	}
}
#pragma warning restore 1591
