/*
 * Maps one row of dbo.Seccion as a LINQ to SQL entity with change notification: setters raise
 * PropertyChanging, write the field, then raise PropertyChanged with the property's name. It owns
 * three child collections, Puestos, FuncionSuscripcions and Disponibilidads, built as EntitySets
 * whose attach and detach callbacks set each child's Seccion reference when it is added or
 * removed. Two foreign keys, StatusID and ZonaID, pair with EntityRef references; the Status
 * setter also moves this Seccion between Seccions collections, while the Zona setter only updates
 * the reference and ZonaID.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Seccion")]
	public class Seccion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging call; its empty name never identifies the property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _StatusID;
		
		private int _Capacidad;
		
		private string _Color;
		
		private string _Coordenadas;
		
		private System.Data.Linq.Binary _Flash;
		
		private System.Data.Linq.Binary _Foto;
		
		private string _Generado;
		
		private System.Data.Linq.Binary _Imagen;
		
		/// <summary>
		/// Non-nullable and NOT NULL: a new Seccion holds DateTime.MinValue, which falls below the
		/// SQL datetime range, so it must be set before the row is inserted.
		/// </summary>
		private System.DateTime _LastModified;
		
		/// <summary>
		/// Maps to a Bit column; false on a new instance.
		/// </summary>
		private bool _MostrarInvertido;
		
		private string _Nombre;
		
		private int _Peso;
		
		private string _Puerta;
		
		private string _SeccionWebID;
		
		private int _ZonaID;
		
		/// <summary>
		/// Child sets keyed by this Seccion's ID; they load on first use and report additions and
		/// removals through the attach_ and detach_ callbacks.
		/// </summary>
		private EntitySet<Puesto> _Puestos;
		
		private EntitySet<FuncionSuscripcion> _FuncionSuscripcions;
		
		private EntitySet<Disponibilidad> _Disponibilidads;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Zona> _Zona;
		
		public Seccion()
		{
			// Each EntitySet gets its callbacks here, so adding a Puesto to Puestos runs
			// attach_Puestos and removing one runs detach_Puestos.
			this._Puestos = new EntitySet<Puesto>(new Action<Puesto>(this.attach_Puestos), new Action<Puesto>(this.detach_Puestos));
			this._FuncionSuscripcions = new EntitySet<FuncionSuscripcion>(new Action<FuncionSuscripcion>(this.attach_FuncionSuscripcions), new Action<FuncionSuscripcion>(this.detach_FuncionSuscripcions));
			this._Disponibilidads = new EntitySet<Disponibilidad>(new Action<Disponibilidad>(this.attach_Disponibilidads), new Action<Disponibilidad>(this.detach_Disponibilidads));
			// Both references start empty and unloaded, which leaves StatusID and ZonaID writable
			// until Status or Zona is touched.
			this._Status = default(EntityRef<Status>);
			this._Zona = default(EntityRef<Zona>);
		}
		
		/// <summary>
		/// Generated by the database; AutoSync.OnInsert reads the new value back after insert, so
		/// ID is 0 on a new Seccion until SubmitChanges.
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
					// A loaded or assigned Status fixes the key; changing it here throws
					// ForeignKeyReferenceAlreadyHasValueException, so assign Status instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Capacidad", DbType="Int NOT NULL")]
		public int Capacidad
		{
			get
			{
				return this._Capacidad;
			}
			set
			{
				if ((this._Capacidad != value))
				{
					this.SendPropertyChanging();
					this._Capacidad = value;
					this.SendPropertyChanged("Capacidad");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Color", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Coordenadas", DbType="VarChar(MAX)")]
		public string Coordenadas
		{
			get
			{
				return this._Coordenadas;
			}
			set
			{
				if ((this._Coordenadas != value))
				{
					this.SendPropertyChanging();
					this._Coordenadas = value;
					this.SendPropertyChanged("Coordenadas");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Flash", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary Flash
		{
			get
			{
				return this._Flash;
			}
			set
			{
				// Binary comparison is by content, so an identical byte image leaves the property
				// unchanged and raises no events; Foto and Imagen behave the same.
				if ((this._Flash != value))
				{
					this.SendPropertyChanging();
					this._Flash = value;
					this.SendPropertyChanged("Flash");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Foto", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary Foto
		{
			get
			{
				return this._Foto;
			}
			set
			{
				if ((this._Foto != value))
				{
					this.SendPropertyChanging();
					this._Foto = value;
					this.SendPropertyChanged("Foto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Generado", DbType="VarChar(MAX)")]
		public string Generado
		{
			get
			{
				return this._Generado;
			}
			set
			{
				if ((this._Generado != value))
				{
					this.SendPropertyChanging();
					this._Generado = value;
					this.SendPropertyChanged("Generado");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Imagen", DbType="VarBinary(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MostrarInvertido", DbType="Bit NOT NULL")]
		public bool MostrarInvertido
		{
			get
			{
				return this._MostrarInvertido;
			}
			set
			{
				if ((this._MostrarInvertido != value))
				{
					this.SendPropertyChanging();
					this._MostrarInvertido = value;
					this.SendPropertyChanged("MostrarInvertido");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Puerta", DbType="VarChar(MAX)")]
		public string Puerta
		{
			get
			{
				return this._Puerta;
			}
			set
			{
				if ((this._Puerta != value))
				{
					this.SendPropertyChanging();
					this._Puerta = value;
					this.SendPropertyChanged("Puerta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeccionWebID", DbType="VarChar(MAX)")]
		public string SeccionWebID
		{
			get
			{
				return this._SeccionWebID;
			}
			set
			{
				if ((this._SeccionWebID != value))
				{
					this.SendPropertyChanging();
					this._SeccionWebID = value;
					this.SendPropertyChanged("SeccionWebID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZonaID", DbType="Int NOT NULL")]
		public int ZonaID
		{
			get
			{
				return this._ZonaID;
			}
			set
			{
				if ((this._ZonaID != value))
				{
					// Same guard as StatusID, tied to the Zona reference.
					if (this._Zona.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ZonaID = value;
					this.SendPropertyChanged("ZonaID");
				}
			}
		}
		
		/// <summary>
		/// The child rows hold this Seccion's ID in their SeccionID column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Seccion_Puesto", Storage="_Puestos", ThisKey="ID", OtherKey="SeccionID")]
		public EntitySet<Puesto> Puestos
		{
			get
			{
				return this._Puestos;
			}
			set
			{
				// Assign swaps the set's contents for the given items rather than replacing the
				// EntitySet object, so the callbacks wired in the constructor stay in place.
				this._Puestos.Assign(value);
			}
		}
		
		/// <summary>
		/// Keyed differently from the other sets: FuncionSuscripcion rows point here through
		/// DescuentoSeccionID, not SeccionID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Seccion_FuncionSuscripcion", Storage="_FuncionSuscripcions", ThisKey="ID", OtherKey="DescuentoSeccionID")]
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
		/// Disponibilidad rows point here through SeccionID, like Puestos.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Seccion_Disponibilidad", Storage="_Disponibilidads", ThisKey="ID", OtherKey="SeccionID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Seccion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Also runs when the reference was never loaded, so the first assignment, even of
				// null, marks it assigned and syncs StatusID.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared first so that a call back into this setter with null during
						// Remove sees no previous Status and returns without doing anything.
						this._Status.Entity = null;
						previousValue.Seccions.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Seccions.Add(this);
						// Goes to the field directly, skipping the guard in StatusID and its
						// events; a Status with ID 2 leaves StatusID at 2.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Zona_Seccion", Storage="_Zona", ThisKey="ZonaID", OtherKey="ID", IsForeignKey=true)]
		public Zona Zona
		{
			get
			{
				return this._Zona.Entity;
			}
			set
			{
				Zona previousValue = this._Zona.Entity;
				if (((previousValue != value) 
							|| (this._Zona.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Only the reference and ZonaID change here; no collection on the Zona side is
					// touched.
					this._Zona.Entity = value;
					if ((value != null))
					{
						this._ZonaID = value.ID;
					}
					else
					{
						this._ZonaID = default(int);
					}
					this.SendPropertyChanged("Zona");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before any field write, so the tracker can record the original values first.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raised after the write with the property's name; listeners then read the new value.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a Puesto is added to Puestos; after raising changing, it sets the child's
		/// Seccion to this, which links the child back to this Seccion.
		/// </summary>
		private void attach_Puestos(Puesto entity)
		{
			this.SendPropertyChanging();
			entity.Seccion = this;
		}
		
		/// <summary>
		/// Runs when a Puesto leaves Puestos; it clears the child's Seccion reference.
		/// </summary>
		private void detach_Puestos(Puesto entity)
		{
			this.SendPropertyChanging();
			entity.Seccion = null;
		}
		
		/// <summary>
		/// Called for FuncionSuscripcions additions; the child's Seccion property is pointed here,
		/// although that association is keyed by DescuentoSeccionID.
		/// </summary>
		private void attach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Seccion = this;
		}
		
		/// <summary>
		/// Clears the child's Seccion when it leaves FuncionSuscripcions.
		/// </summary>
		private void detach_FuncionSuscripcions(FuncionSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Seccion = null;
		}
		
		/// <summary>
		/// Same pattern for Disponibilidads: the child's Seccion is pointed at this Seccion on add.
		/// </summary>
		private void attach_Disponibilidads(Disponibilidad entity)
		{
			this.SendPropertyChanging();
			entity.Seccion = this;
		}
		
		/// <summary>
		/// On removal from Disponibilidads, the child's Seccion is set to null.
		/// </summary>
		private void detach_Disponibilidads(Disponibilidad entity)
		{
			this.SendPropertyChanging();
			entity.Seccion = null;
		}
	}
}
