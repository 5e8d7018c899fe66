/*
 * Maps one dbo.imagen row, an image record with url, Nombre and descripcion. Each imagen is tied
 * to one TipoImagen and listed in the Imagen_Mapa link rows that join it to mapas. The TipoImagen
 * setter and TipoImagen's own imagens callbacks keep both ends of the type link consistent, and
 * TipoID is copied from the assigned TipoImagen rather than set by hand once the reference is in
 * use. The Imagen_Mapas set calls back into attach_Imagen_Mapas and detach_Imagen_Mapas, so each
 * link row's imagen reference, and through it its ImagenID, follows membership.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.imagen")]
	public class imagen : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared args with an empty property name are reused for every PropertyChanging raise.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _url;
		
		private int _TipoID;
		
		private string _Nombre;
		
		private string _descripcion;
		
		private EntitySet<Imagen_Mapa> _Imagen_Mapas;
		
		private EntityRef<TipoImagen> _TipoImagen;
		
		public imagen()
		{
			// The callbacks make each Imagen_Mapa added to or removed from this set point its
			// imagen reference here or at nothing.
			this._Imagen_Mapas = new EntitySet<Imagen_Mapa>(new Action<Imagen_Mapa>(this.attach_Imagen_Mapas), new Action<Imagen_Mapa>(this.detach_Imagen_Mapas));
			this._TipoImagen = default(EntityRef<TipoImagen>);
		}
		
		/// <summary>
		/// The database fills this identity on insert, and AutoSync.OnInsert copies it back. Before
		/// that it is 0.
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
		
		/// <summary>
		/// The url column is NOT NULL with up to 100 characters. The setter checks neither.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_url", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string url
		{
			get
			{
				return this._url;
			}
			set
			{
				if ((this._url != value))
				{
					this.SendPropertyChanging();
					this._url = value;
					this.SendPropertyChanged("url");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoID", DbType="Int NOT NULL")]
		public int TipoID
		{
			get
			{
				return this._TipoID;
			}
			set
			{
				if ((this._TipoID != value))
				{
					// Example: after TipoImagen is set to a type with ID 2, TipoID reads 2, and
					// assigning TipoID = 5 throws. Before the reference is used, the same
					// assignment just stores 5.
					if (this._TipoImagen.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TipoID = value;
					this.SendPropertyChanged("TipoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcion", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string descripcion
		{
			get
			{
				return this._descripcion;
			}
			set
			{
				if ((this._descripcion != value))
				{
					this.SendPropertyChanging();
					this._descripcion = value;
					this.SendPropertyChanged("descripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="imagen_Imagen_Mapa", Storage="_Imagen_Mapas", ThisKey="ID", OtherKey="ImagenID")]
		public EntitySet<Imagen_Mapa> Imagen_Mapas
		{
			get
			{
				return this._Imagen_Mapas;
			}
			set
			{
				this._Imagen_Mapas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoImagen_imagen", Storage="_TipoImagen", ThisKey="TipoID", OtherKey="ID", IsForeignKey=true)]
		public TipoImagen TipoImagen
		{
			get
			{
				return this._TipoImagen.Entity;
			}
			set
			{
				TipoImagen previousValue = this._TipoImagen.Entity;
				// The body runs for a different type, or for the first assignment even of null.
				if (((previousValue != value) 
							|| (this._TipoImagen.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Traced with TipoImagen.detach_imagens: Remove calls it, and it sets
						// this.TipoImagen = null. Since _TipoImagen.Entity is already null and the
						// reference is marked assigned, that nested call skips its body.
						this._TipoImagen.Entity = null;
						previousValue.imagens.Remove(this);
					}
					// Stored before the Add, so TipoImagen.attach_imagens, which assigns this same
					// type back, finds it already in place and returns.
					this._TipoImagen.Entity = value;
					if ((value != null))
					{
						value.imagens.Add(this);
						// The id is written to the field directly, because the TipoID setter would
						// throw now that the reference is assigned.
						this._TipoID = value.ID;
					}
					else
					{
						// TipoID is not nullable, so removing the type leaves it at 0.
						this._TipoID = default(int);
					}
					this.SendPropertyChanged("TipoImagen");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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
		/// Setting entity.imagen runs Imagen_Mapa's setter, which copies this ID into the link's
		/// ImagenID. A link added before this imagen is saved therefore gets 0.
		/// </summary>
		private void attach_Imagen_Mapas(Imagen_Mapa entity)
		{
			this.SendPropertyChanging();
			entity.imagen = this;
		}
		
		/// <summary>
		/// Clearing entity.imagen through Imagen_Mapa's setter resets that link's ImagenID to 0.
		/// </summary>
		private void detach_Imagen_Mapas(Imagen_Mapa entity)
		{
			this.SendPropertyChanging();
			entity.imagen = null;
		}
	}
}
