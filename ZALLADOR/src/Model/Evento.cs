namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Evento")]
	public class Evento : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging call; its empty name means listeners cannot tell which
		/// property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _StatusID;
		
		private int _Ano;
		
		private int _CategoriaID;
		
		private int _CensuraID;
		
		private string _Descripcion;
		
		private string _DescripcionIngles;
		
		private int _GeneroID;
		
		/// <summary>
		/// Image columns are held as Binary; the setters below compare them with the Binary
		/// operators rather than by reference.
		/// </summary>
		private System.Data.Linq.Binary _Imagen;
		
		private System.Data.Linq.Binary _ImagenOpcional;
		
		private System.Data.Linq.Binary _ImagenSecundaria;
		
		private System.DateTime _LastModified;
		
		private string _Nombre;
		
		private string _NotaImportante;
		
		private bool _PrincipalElrodex;
		
		private int _Rating;
		
		private string _Subtitulo;
		
		private string _SubtituloIngles;
		
		private string _TwitterSearch;
		
		private string _URL;
		
		private bool _VentaPorCanales;
		
		private bool _VentaPorTaquilla;
		
		private string _VideoUrl;
		
		private bool _esCancha;
		
		private bool _esElroDex;
		
		private bool _esTour;
		
		private EntitySet<EventoSuscripcion> _EventoSuscripcions;
		
		/// <summary>
		/// The type name is spelled as it stands in the mapping; renaming it would break every use
		/// elsewhere.
		/// </summary>
		private EntitySet<DisponibliddadSuscripcionEventoConsumidor> _DisponibliddadSuscripcionEventoConsumidors;
		
		private EntitySet<Elrodex> _Elrodexs;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Categoria> _Categoria;
		
		private EntityRef<Genero> _Genero;
		
		private EntityRef<Censura> _Censura;
		
		public Evento()
		{
			// Adding or removing an EventoSuscripcion runs attach_EventoSuscripcions or
			// detach_EventoSuscripcions, which set or clear the child's Evento.
			this._EventoSuscripcions = new EntitySet<EventoSuscripcion>(new Action<EventoSuscripcion>(this.attach_EventoSuscripcions), new Action<EventoSuscripcion>(this.detach_EventoSuscripcions));
			this._DisponibliddadSuscripcionEventoConsumidors = new EntitySet<DisponibliddadSuscripcionEventoConsumidor>(new Action<DisponibliddadSuscripcionEventoConsumidor>(this.attach_DisponibliddadSuscripcionEventoConsumidors), new Action<DisponibliddadSuscripcionEventoConsumidor>(this.detach_DisponibliddadSuscripcionEventoConsumidors));
			// Created without callbacks, so adding an Elrodex here sets nothing on the Elrodex
			// itself; its EventoID must be set separately.
			this._Elrodexs = new EntitySet<Elrodex>();
			this._Status = default(EntityRef<Status>);
			this._Categoria = default(EntityRef<Categoria>);
			this._Genero = default(EntityRef<Genero>);
			this._Censura = default(EntityRef<Censura>);
		}
		
		/// <summary>
		/// Identity column filled by the database and written back into _ID after insert through
		/// AutoSync.OnInsert; 0 until then.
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
				// Equal values return early, so no notification fires and the object is not marked
				// changed.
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
					// With a Status loaded or assigned, StatusID is owned by that reference and
					// writing a different value throws
					// ForeignKeyReferenceAlreadyHasValueException.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ano", DbType="Int NOT NULL")]
		public int Ano
		{
			get
			{
				return this._Ano;
			}
			set
			{
				if ((this._Ano != value))
				{
					this.SendPropertyChanging();
					this._Ano = value;
					this.SendPropertyChanged("Ano");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CategoriaID", DbType="Int NOT NULL")]
		public int CategoriaID
		{
			get
			{
				return this._CategoriaID;
			}
			set
			{
				if ((this._CategoriaID != value))
				{
					// Same rule as StatusID: once Categoria is loaded or assigned, change
					// Categoria rather than this key.
					if (this._Categoria.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CategoriaID = value;
					this.SendPropertyChanged("CategoriaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CensuraID", DbType="Int NOT NULL")]
		public int CensuraID
		{
			get
			{
				return this._CensuraID;
			}
			set
			{
				if ((this._CensuraID != value))
				{
					// Guarded like the other foreign keys; set Censura instead once that reference
					// holds a value.
					if (this._Censura.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CensuraID = value;
					this.SendPropertyChanged("CensuraID");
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
				// String inequality compares contents, so assigning an equal string raises no
				// events.
				if ((this._Descripcion != value))
				{
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionIngles", DbType="VarChar(MAX)")]
		public string DescripcionIngles
		{
			get
			{
				return this._DescripcionIngles;
			}
			set
			{
				if ((this._DescripcionIngles != value))
				{
					this.SendPropertyChanging();
					this._DescripcionIngles = value;
					this.SendPropertyChanged("DescripcionIngles");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GeneroID", DbType="Int NOT NULL")]
		public int GeneroID
		{
			get
			{
				return this._GeneroID;
			}
			set
			{
				if ((this._GeneroID != value))
				{
					// Throws once Genero is loaded or assigned; before that, a bare key can be
					// set, for example when building an Evento from IDs alone.
					if (this._Genero.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._GeneroID = value;
					this.SendPropertyChanged("GeneroID");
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
				// Binary inequality compares byte contents, so assigning an equal image raises no
				// events.
				if ((this._Imagen != value))
				{
					this.SendPropertyChanging();
					this._Imagen = value;
					this.SendPropertyChanged("Imagen");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImagenOpcional", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary ImagenOpcional
		{
			get
			{
				return this._ImagenOpcional;
			}
			set
			{
				if ((this._ImagenOpcional != value))
				{
					this.SendPropertyChanging();
					this._ImagenOpcional = value;
					this.SendPropertyChanged("ImagenOpcional");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImagenSecundaria", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary ImagenSecundaria
		{
			get
			{
				return this._ImagenSecundaria;
			}
			set
			{
				if ((this._ImagenSecundaria != value))
				{
					this.SendPropertyChanging();
					this._ImagenSecundaria = value;
					this.SendPropertyChanged("ImagenSecundaria");
				}
			}
		}
		
		/// <summary>
		/// The column is DateTime NOT NULL, and a new Evento holds default(DateTime) until this is
		/// set; SQL Server datetime columns cannot store that value, so it must be assigned before
		/// insert.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotaImportante", DbType="VarChar(MAX)")]
		public string NotaImportante
		{
			get
			{
				return this._NotaImportante;
			}
			set
			{
				if ((this._NotaImportante != value))
				{
					this.SendPropertyChanging();
					this._NotaImportante = value;
					this.SendPropertyChanged("NotaImportante");
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL columns map to bool, so a new Evento starts with all these flags false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrincipalElrodex", DbType="Bit NOT NULL")]
		public bool PrincipalElrodex
		{
			get
			{
				return this._PrincipalElrodex;
			}
			set
			{
				if ((this._PrincipalElrodex != value))
				{
					this.SendPropertyChanging();
					this._PrincipalElrodex = value;
					this.SendPropertyChanged("PrincipalElrodex");
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL with no default in the mapping, so a new Evento has Rating 0 until set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Rating", DbType="Int NOT NULL")]
		public int Rating
		{
			get
			{
				return this._Rating;
			}
			set
			{
				if ((this._Rating != value))
				{
					this.SendPropertyChanging();
					this._Rating = value;
					this.SendPropertyChanged("Rating");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Subtitulo", DbType="VarChar(MAX)")]
		public string Subtitulo
		{
			get
			{
				return this._Subtitulo;
			}
			set
			{
				if ((this._Subtitulo != value))
				{
					this.SendPropertyChanging();
					this._Subtitulo = value;
					this.SendPropertyChanged("Subtitulo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubtituloIngles", DbType="VarChar(MAX)")]
		public string SubtituloIngles
		{
			get
			{
				return this._SubtituloIngles;
			}
			set
			{
				if ((this._SubtituloIngles != value))
				{
					this.SendPropertyChanging();
					this._SubtituloIngles = value;
					this.SendPropertyChanged("SubtituloIngles");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TwitterSearch", DbType="VarChar(MAX)")]
		public string TwitterSearch
		{
			get
			{
				return this._TwitterSearch;
			}
			set
			{
				if ((this._TwitterSearch != value))
				{
					this.SendPropertyChanging();
					this._TwitterSearch = value;
					this.SendPropertyChanged("TwitterSearch");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_URL", DbType="VarChar(MAX)")]
		public string URL
		{
			get
			{
				return this._URL;
			}
			set
			{
				if ((this._URL != value))
				{
					this.SendPropertyChanging();
					this._URL = value;
					this.SendPropertyChanged("URL");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VideoUrl", DbType="VarChar(MAX)")]
		public string VideoUrl
		{
			get
			{
				return this._VideoUrl;
			}
			set
			{
				if ((this._VideoUrl != value))
				{
					this.SendPropertyChanging();
					this._VideoUrl = value;
					this.SendPropertyChanged("VideoUrl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_esCancha", DbType="Bit NOT NULL")]
		public bool esCancha
		{
			get
			{
				return this._esCancha;
			}
			set
			{
				if ((this._esCancha != value))
				{
					this.SendPropertyChanging();
					this._esCancha = value;
					this.SendPropertyChanged("esCancha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_esElroDex", DbType="Bit NOT NULL")]
		public bool esElroDex
		{
			get
			{
				return this._esElroDex;
			}
			set
			{
				if ((this._esElroDex != value))
				{
					this.SendPropertyChanging();
					this._esElroDex = value;
					this.SendPropertyChanged("esElroDex");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_esTour", DbType="Bit NOT NULL")]
		public bool esTour
		{
			get
			{
				return this._esTour;
			}
			set
			{
				if ((this._esTour != value))
				{
					this.SendPropertyChanging();
					this._esTour = value;
					this.SendPropertyChanged("esTour");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Evento_EventoSuscripcion", Storage="_EventoSuscripcions", ThisKey="ID", OtherKey="EventoID")]
		public EntitySet<EventoSuscripcion> EventoSuscripcions
		{
			get
			{
				return this._EventoSuscripcions;
			}
			set
			{
				// Assign replaces the set's contents, and each entity added or removed passes
				// through the attach or detach callback.
				this._EventoSuscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Evento_DisponibliddadSuscripcionEventoConsumidor", Storage="_DisponibliddadSuscripcionEventoConsumidors", ThisKey="ID", OtherKey="EventoID")]
		public EntitySet<DisponibliddadSuscripcionEventoConsumidor> DisponibliddadSuscripcionEventoConsumidors
		{
			get
			{
				return this._DisponibliddadSuscripcionEventoConsumidors;
			}
			set
			{
				this._DisponibliddadSuscripcionEventoConsumidors.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Evento_Elrodex", Storage="_Elrodexs", ThisKey="ID", OtherKey="EventoID")]
		public EntitySet<Elrodex> Elrodexs
		{
			get
			{
				return this._Elrodexs;
			}
			set
			{
				// Assign here runs no callbacks, because this set was built without any.
				this._Elrodexs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Evento", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Passes also when the reference has not yet been loaded or assigned, so the first
				// assignment always marks it as assigned.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before removing from the old Status's Eventos
						// means any call back into this setter sees no change and returns.
						this._Status.Entity = null;
						previousValue.Eventos.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						// The entity is already stored above, so if Add calls back into this
						// setter it finds nothing to change.
						value.Eventos.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						// Assigning null sets StatusID to 0.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Categoria_Evento", Storage="_Categoria", ThisKey="CategoriaID", OtherKey="ID", IsForeignKey=true)]
		public Categoria Categoria
		{
			get
			{
				return this._Categoria.Entity;
			}
			set
			{
				Categoria previousValue = this._Categoria.Entity;
				if (((previousValue != value) 
							|| (this._Categoria.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Unlike Status, this setter touches no collection on the Categoria object;
					// only the reference and CategoriaID change.
					this._Categoria.Entity = value;
					if ((value != null))
					{
						// Copies the key at assignment time; if the Categoria has not been saved
						// yet its ID is still 0 here.
						this._CategoriaID = value.ID;
					}
					else
					{
						this._CategoriaID = default(int);
					}
					this.SendPropertyChanged("Categoria");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Genero_Evento", Storage="_Genero", ThisKey="GeneroID", OtherKey="ID", IsForeignKey=true)]
		public Genero Genero
		{
			get
			{
				return this._Genero.Entity;
			}
			set
			{
				Genero previousValue = this._Genero.Entity;
				if (((previousValue != value) 
							|| (this._Genero.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Only this side changes: the reference and GeneroID, with GeneroID 0 when
					// value is null.
					this._Genero.Entity = value;
					if ((value != null))
					{
						this._GeneroID = value.ID;
					}
					else
					{
						this._GeneroID = default(int);
					}
					this.SendPropertyChanged("Genero");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Censura_Evento", Storage="_Censura", ThisKey="CensuraID", OtherKey="ID", IsForeignKey=true)]
		public Censura Censura
		{
			get
			{
				return this._Censura.Entity;
			}
			set
			{
				Censura previousValue = this._Censura.Entity;
				if (((previousValue != value) 
							|| (this._Censura.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Only this side changes: the reference and CensuraID, with CensuraID 0 when
					// value is null.
					this._Censura.Entity = value;
					if ((value != null))
					{
						this._CensuraID = value.ID;
					}
					else
					{
						this._CensuraID = default(int);
					}
					this.SendPropertyChanged("Censura");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// Skips the call when nobody is subscribed, which is the case for an object no
			// DataContext tracks.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Unlike the changing event, this one names the property, using a fresh args
				// object each time.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_EventoSuscripcions(EventoSuscripcion entity)
		{
			// Raised on this Evento because adding a child counts as a change to it as well.
			this.SendPropertyChanging();
			// Goes through the EventoSuscripcion's Evento setter, which keeps its own key in step.
			entity.Evento = this;
		}
		
		private void detach_EventoSuscripcions(EventoSuscripcion entity)
		{
			this.SendPropertyChanging();
			entity.Evento = null;
		}
		
		private void attach_DisponibliddadSuscripcionEventoConsumidors(DisponibliddadSuscripcionEventoConsumidor entity)
		{
			this.SendPropertyChanging();
			// Keeps the child's Evento reference in step after an Add to
			// DisponibliddadSuscripcionEventoConsumidors.
			entity.Evento = this;
		}
		
		private void detach_DisponibliddadSuscripcionEventoConsumidors(DisponibliddadSuscripcionEventoConsumidor entity)
		{
			this.SendPropertyChanging();
			// Clearing the reference after a Remove leaves the child with no Evento.
			entity.Evento = null;
		}
	}
}
