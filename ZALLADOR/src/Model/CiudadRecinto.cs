/*
 * Maps each row of dbo.CiudadRecinto to an object that LINQ to SQL can load, track and save.
 * Scalar properties raise PropertyChanging before a write and PropertyChanged after it, and only
 * when the value actually differs. Four child collections are EntitySets whose attach and detach
 * callbacks point the child back at this city. Two parent references are EntityRefs whose setters
 * keep the raw key field and the parent's CiudadRecintos collection in step. Once a parent
 * reference is loaded or assigned, its key can no longer be written directly.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CiudadRecinto")]
	public class CiudadRecinto : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name is used for every PropertyChanging
		/// notification, so a listener cannot tell from it which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Ciudad;
		
		private string _Estado;
		
		private int _PaisID;
		
		/// <summary>
		/// Nullable to match the Int column that allows null; null means no Estado is linked.
		/// </summary>
		private System.Nullable<int> _EstadoID;
		
		private bool _ContieneImagen;
		
		private bool _PorDefecto;
		
		private EntitySet<AgruparCiudade> _AgruparCiudades;
		
		private EntitySet<Direccion> _Direccions;
		
		private EntitySet<EventosGratuito> _EventosGratuitos;
		
		private EntitySet<Carrusel> _Carrusels;
		
		/// <summary>
		/// Holds the related Estado row that EstadoID points to; it is separate from the string
		/// column kept in _Estado.
		/// </summary>
		private EntityRef<Estado> _Estado1;
		
		private EntityRef<Pais> _Pais;

		/// <summary>
		/// Passing attach/detach callbacks into each EntitySet means that adding a child to a
		/// collection sets the child's CiudadRecinto to this object, and removing a child clears
		/// it. The EntityRefs start out neither loaded nor assigned.
		/// </summary>
		public CiudadRecinto()
		{
			this._AgruparCiudades = new EntitySet<AgruparCiudade>(new Action<AgruparCiudade>(this.attach_AgruparCiudades), new Action<AgruparCiudade>(this.detach_AgruparCiudades));
			this._Direccions = new EntitySet<Direccion>(new Action<Direccion>(this.attach_Direccions), new Action<Direccion>(this.detach_Direccions));
			this._EventosGratuitos = new EntitySet<EventosGratuito>(new Action<EventosGratuito>(this.attach_EventosGratuitos), new Action<EventosGratuito>(this.detach_EventosGratuitos));
			this._Carrusels = new EntitySet<Carrusel>(new Action<Carrusel>(this.attach_Carrusels), new Action<Carrusel>(this.detach_Carrusels));
			this._Estado1 = default(EntityRef<Estado>);
			this._Pais = default(EntityRef<Pais>);
		}
		
		/// <summary>
		/// The database generates this identity value, and AutoSync.OnInsert copies it back after
		/// the insert, so a new object reads 0 until it has been submitted.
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
				// The equality test means that assigning the current value raises no events.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ciudad", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Ciudad
		{
			get
			{
				return this._Ciudad;
			}
			set
			{
				if ((this._Ciudad != value))
				{
					this.SendPropertyChanging();
					this._Ciudad = value;
					this.SendPropertyChanged("Ciudad");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Estado", DbType="VarChar(25)")]
		public string Estado
		{
			get
			{
				return this._Estado;
			}
			set
			{
				if ((this._Estado != value))
				{
					this.SendPropertyChanging();
					this._Estado = value;
					this.SendPropertyChanged("Estado");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int NOT NULL")]
		public int PaisID
		{
			get
			{
				return this._PaisID;
			}
			set
			{
				if ((this._PaisID != value))
				{
					// When Pais is already loaded or assigned, a new raw key would disagree with
					// that object, so the setter throws
					// ForeignKeyReferenceAlreadyHasValueException. In that case assign Pais
					// instead.
					if (this._Pais.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PaisID = value;
					this.SendPropertyChanged("PaisID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EstadoID", DbType="Int")]
		public System.Nullable<int> EstadoID
		{
			get
			{
				return this._EstadoID;
			}
			set
			{
				if ((this._EstadoID != value))
				{
					// This is the same guard as for PaisID: once Estado1 is loaded or assigned,
					// change the link through Estado1.
					if (this._Estado1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EstadoID = value;
					this.SendPropertyChanged("EstadoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContieneImagen", DbType="Bit NOT NULL")]
		public bool ContieneImagen
		{
			get
			{
				return this._ContieneImagen;
			}
			set
			{
				if ((this._ContieneImagen != value))
				{
					this.SendPropertyChanging();
					this._ContieneImagen = value;
					this.SendPropertyChanged("ContieneImagen");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PorDefecto", DbType="Bit NOT NULL")]
		public bool PorDefecto
		{
			get
			{
				return this._PorDefecto;
			}
			set
			{
				if ((this._PorDefecto != value))
				{
					this.SendPropertyChanging();
					this._PorDefecto = value;
					this.SendPropertyChanged("PorDefecto");
				}
			}
		}
		
		/// <summary>
		/// A child belongs here when its AgrupaciondeCiudad column equals this ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CiudadRecinto_AgruparCiudade", Storage="_AgruparCiudades", ThisKey="ID", OtherKey="AgrupaciondeCiudad")]
		public EntitySet<AgruparCiudade> AgruparCiudades
		{
			get
			{
				return this._AgruparCiudades;
			}
			set
			{
				// Assign replaces the contents of the existing set instead of the set itself, so
				// the attach/detach callbacks wired in the constructor stay in place.
				this._AgruparCiudades.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CiudadRecinto_Direccion", Storage="_Direccions", ThisKey="ID", OtherKey="CiudadRecintoID")]
		public EntitySet<Direccion> Direccions
		{
			get
			{
				return this._Direccions;
			}
			set
			{
				this._Direccions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CiudadRecinto_EventosGratuito", Storage="_EventosGratuitos", ThisKey="ID", OtherKey="CiudadRecintoID")]
		public EntitySet<EventosGratuito> EventosGratuitos
		{
			get
			{
				return this._EventosGratuitos;
			}
			set
			{
				this._EventosGratuitos.Assign(value);
			}
		}
		
		/// <summary>
		/// Unlike the other child tables, Carrusel links back through a column named CiudadID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CiudadRecinto_Carrusel", Storage="_Carrusels", ThisKey="ID", OtherKey="CiudadID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Estado_CiudadRecinto", Storage="_Estado1", ThisKey="EstadoID", OtherKey="ID", IsForeignKey=true)]
		public Estado Estado1
		{
			get
			{
				return this._Estado1.Entity;
			}
			set
			{
				Estado previousValue = this._Estado1.Entity;
				// The setter still runs when the reference has not been loaded yet, even if the
				// value is the same, for example null over null. That marks the reference as
				// assigned.
				if (((previousValue != value) 
							|| (this._Estado1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The reference is cleared before the old parent's collection is updated, so
					// this object no longer points at that parent while it is removed from it.
					if ((previousValue != null))
					{
						this._Estado1.Entity = null;
						previousValue.CiudadRecintos.Remove(this);
					}
					this._Estado1.Entity = value;
					if ((value != null))
					{
						value.CiudadRecintos.Add(this);
						// The key is written to the field directly because the EstadoID setter
						// would now throw, since the reference has just been assigned.
						this._EstadoID = value.ID;
					}
					else
					{
						// Clearing the reference sets the nullable key to null.
						this._EstadoID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Estado1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_CiudadRecinto", Storage="_Pais", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
		public Pais Pais
		{
			get
			{
				return this._Pais.Entity;
			}
			set
			{
				Pais previousValue = this._Pais.Entity;
				if (((previousValue != value) 
							|| (this._Pais.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Pais.Entity = null;
						previousValue.CiudadRecintos.Remove(this);
					}
					this._Pais.Entity = value;
					if ((value != null))
					{
						value.CiudadRecintos.Add(this);
						this._PaisID = value.ID;
					}
					else
					{
						// PaisID cannot hold null, so removing the Pais leaves the key at 0.
						this._PaisID = default(int);
					}
					this.SendPropertyChanged("Pais");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before each change, always with the shared empty-name arguments.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new arguments on each call so that they can carry the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The EntitySet calls this when a child is added. PropertyChanging is raised on this
		/// object first, then the child's reference is pointed here.
		/// </summary>
		private void attach_AgruparCiudades(AgruparCiudade entity)
		{
			this.SendPropertyChanging();
			entity.CiudadRecinto = this;
		}
		
		/// <summary>
		/// The EntitySet calls this when a child is removed, and it clears the child's reference to
		/// this city.
		/// </summary>
		private void detach_AgruparCiudades(AgruparCiudade entity)
		{
			this.SendPropertyChanging();
			entity.CiudadRecinto = null;
		}
		
		/// <summary>
		/// Same pattern as for AgruparCiudades, applied to Direccions.
		/// </summary>
		private void attach_Direccions(Direccion entity)
		{
			this.SendPropertyChanging();
			entity.CiudadRecinto = this;
		}
		
		private void detach_Direccions(Direccion entity)
		{
			this.SendPropertyChanging();
			entity.CiudadRecinto = null;
		}
		
		private void attach_EventosGratuitos(EventosGratuito entity)
		{
			this.SendPropertyChanging();
			entity.CiudadRecinto = this;
		}
		
		private void detach_EventosGratuitos(EventosGratuito entity)
		{
			this.SendPropertyChanging();
			entity.CiudadRecinto = null;
		}
		
		/// <summary>
		/// Carrusel children are linked through their CiudadRecinto reference, even though the
		/// column is CiudadID.
		/// </summary>
		private void attach_Carrusels(Carrusel entity)
		{
			this.SendPropertyChanging();
			entity.CiudadRecinto = this;
		}
		
		private void detach_Carrusels(Carrusel entity)
		{
			this.SendPropertyChanging();
			entity.CiudadRecinto = null;
		}
	}
}
