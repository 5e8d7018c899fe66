/*
 * Maps one dbo.MapaSeccion row, a named section that belongs to one mapa. It owns two child
 * collections: MapaElemento rows whose MapaSeccionID equals this ID, and Zona rows whose
 * ZonaWebIDSVG equals this ID. The constructor wires each EntitySet to attach and detach callbacks
 * that point the child's MapaSeccion reference at this section or clear it. The mapa setter keeps
 * the mapa reference and MapaID in step, and MapaID cannot be set directly once mapa has been
 * loaded or assigned.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MapaSeccion")]
	public class MapaSeccion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared args with an empty property name are reused for every PropertyChanging raise.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private int _MapaID;
		
		private EntitySet<MapaElemento> _MapaElementos;
		
		private EntitySet<Zona> _Zonas;
		
		private EntityRef<mapa> _mapa;
		
		public MapaSeccion()
		{
			// Adding or removing a child in either set runs the matching callback below, so the
			// child's own MapaSeccion follows its membership.
			this._MapaElementos = new EntitySet<MapaElemento>(new Action<MapaElemento>(this.attach_MapaElementos), new Action<MapaElemento>(this.detach_MapaElementos));
			this._Zonas = new EntitySet<Zona>(new Action<Zona>(this.attach_Zonas), new Action<Zona>(this.detach_Zonas));
			this._mapa = default(EntityRef<mapa>);
		}
		
		/// <summary>
		/// The database fills this identity on insert, and it is 0 before then.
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
		/// Unlike the other text columns in this model, Nombre is nullable here, with up to 100
		/// characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(100)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MapaID", DbType="Int NOT NULL")]
		public int MapaID
		{
			get
			{
				return this._MapaID;
			}
			set
			{
				if ((this._MapaID != value))
				{
					// Once mapa is loaded or assigned, MapaID changes only through the mapa
					// property, and a direct change throws.
					if (this._mapa.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MapaID = value;
					this.SendPropertyChanged("MapaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MapaSeccion_MapaElemento", Storage="_MapaElementos", ThisKey="ID", OtherKey="MapaSeccionID")]
		public EntitySet<MapaElemento> MapaElementos
		{
			get
			{
				return this._MapaElementos;
			}
			set
			{
				this._MapaElementos.Assign(value);
			}
		}
		
		/// <summary>
		/// The join uses ZonaWebIDSVG on the Zona side: a Zona whose ZonaWebIDSVG is 12 belongs to
		/// the section whose ID is 12.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MapaSeccion_Zona", Storage="_Zonas", ThisKey="ID", OtherKey="ZonaWebIDSVG")]
		public EntitySet<Zona> Zonas
		{
			get
			{
				return this._Zonas;
			}
			set
			{
				this._Zonas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="mapa_MapaSeccion", Storage="_mapa", ThisKey="MapaID", OtherKey="ID", IsForeignKey=true)]
		public mapa mapa
		{
			get
			{
				return this._mapa.Entity;
			}
			set
			{
				mapa previousValue = this._mapa.Entity;
				// The body runs for a different mapa, or for the first assignment even of null.
				if (((previousValue != value) 
							|| (this._mapa.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old mapa drops this section from
						// MapaSeccions, so a callback that sets this property to null sees no
						// change.
						this._mapa.Entity = null;
						previousValue.MapaSeccions.Remove(this);
					}
					this._mapa.Entity = value;
					if ((value != null))
					{
						value.MapaSeccions.Add(this);
						// The id is written to the field directly, because the MapaID setter would
						// throw now that the reference is assigned.
						this._MapaID = value.ID;
					}
					else
					{
						// With no mapa, the non-nullable MapaID becomes 0.
						this._MapaID = default(int);
					}
					this.SendPropertyChanged("mapa");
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
		/// The MapaElementos set calls this on add, and it points that element's MapaSeccion at
		/// this section.
		/// </summary>
		private void attach_MapaElementos(MapaElemento entity)
		{
			this.SendPropertyChanging();
			entity.MapaSeccion = this;
		}
		
		/// <summary>
		/// The MapaElementos set calls this on removal, and it clears that element's MapaSeccion.
		/// </summary>
		private void detach_MapaElementos(MapaElemento entity)
		{
			this.SendPropertyChanging();
			entity.MapaSeccion = null;
		}
		
		/// <summary>
		/// Zonas follow the same pattern: adding a Zona points its MapaSeccion at this section.
		/// </summary>
		private void attach_Zonas(Zona entity)
		{
			this.SendPropertyChanging();
			entity.MapaSeccion = this;
		}
		
		/// <summary>
		/// Removing a Zona from Zonas clears its MapaSeccion.
		/// </summary>
		private void detach_Zonas(Zona entity)
		{
			this.SendPropertyChanging();
			entity.MapaSeccion = null;
		}
	}
}
