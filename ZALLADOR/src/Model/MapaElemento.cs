/*
 * Maps one row of the dbo.MapaElementos table to an object that LINQ to SQL can track, load and
 * save. Each column property changes its field only when the new value differs, and it raises
 * PropertyChanging before the write and PropertyChanged after it, so a DataContext sees every
 * change as it happens. MapaID and MapaSeccionID hold the keys for the mapa and MapaSeccion
 * references, and those keys cannot be set directly once the reference has been loaded or
 * assigned. The mapa and MapaSeccion setters keep both sides in step: they move this element
 * between the parents' MapaElementos collections and copy the parent's ID into the key field.
 * Adding or removing a Puesto in Puestos runs callbacks that set or clear that Puesto's
 * back-reference to this element.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace ZALLADOR.Model
{
	/// <summary>
	/// The two notification interfaces let a DataContext learn of edits through events instead of
	/// comparing every field at submit time, so every setter must raise both events around its
	/// write.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MapaElementos")]
	public class MapaElemento : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared instance with an empty property name is passed on every PropertyChanging
		/// call, so a handler cannot tell from that event which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _BD_ID;
		
		private string _Remove;
		
		private string _Section;
		
		private string _Traslacion;
		
		private string _Curva;
		
		private string _Fila;
		
		private string _IsContainer;
		
		private string _Container;
		
		private string _Asigned_Label;
		
		private string _EsPuesto;
		
		private string _Puesto;
		
		private string _Color;
		
		private string _Discapacitado;
		
		/// <summary>
		/// The four image keys are nullable, so a null here is stored as SQL NULL rather than as
		/// zero.
		/// </summary>
		private System.Nullable<int> _ImagenID;
		
		private System.Nullable<int> _Imagen_SeleccionadoID;
		
		private System.Nullable<int> _Imagen_DisponibleID;
		
		private System.Nullable<int> _Imagen_DiscapacitadoID;
		
		private string _X;
		
		private string _Y;
		
		private string _R;
		
		private string _Tipo;
		
		private string _LabelID;
		
		private string _Last;
		
		private string _First;
		
		private string _Text;
		
		private string _Foco_Distancia;
		
		private string _Tamano;
		
		private string _Distancia_x;
		
		private string _Width;
		
		private string _Height;
		
		private string _Fill;
		
		/// <summary>
		/// MapaID is not nullable and falls back to 0 when the mapa reference is cleared.
		/// _MapaSeccionID falls back to null instead.
		/// </summary>
		private int _MapaID;
		
		private System.Nullable<int> _MapaSeccionID;
		
		private string _matrix;
		
		/// <summary>
		/// Holds the Puesto rows whose PuestoWebIDSVG equals this element's ID, as declared on the
		/// Puestos property.
		/// </summary>
		private EntitySet<Puesto> _Puestos;
		
		private EntityRef<mapa> _mapa;
		
		private EntityRef<MapaSeccion> _MapaSeccion;
		
		public MapaElemento()
		{
			// The two callbacks run whenever a Puesto enters or leaves this set, whether the
			// caller adds it or the set is being loaded. They keep each Puesto's MapaElemento
			// pointing back at this element.
			this._Puestos = new EntitySet<Puesto>(new Action<Puesto>(this.attach_Puestos), new Action<Puesto>(this.detach_Puestos));
			// A default EntityRef has no loaded or assigned value, so the key setters below accept
			// changes until a reference is assigned or loaded.
			this._mapa = default(EntityRef<mapa>);
			this._MapaSeccion = default(EntityRef<MapaSeccion>);
		}
		
		/// <summary>
		/// The key is an identity column. IsDbGenerated with AutoSync.OnInsert makes LINQ to SQL
		/// read the new value back into _ID after the insert, so a new element shows 0 until it is
		/// submitted.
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
				// Assigning the value the property already holds raises no events, so the entity
				// is not marked as changed.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// BD_ID and matrix are VarChar(MAX), while most other text columns are VarChar(20). None
		/// of the setters checks a string's length against its column size.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BD_ID", DbType="VarChar(MAX)")]
		public string BD_ID
		{
			get
			{
				return this._BD_ID;
			}
			set
			{
				// String != compares contents, so assigning an equal string held in a different
				// instance is a no-op. Null and the empty string count as different values.
				if ((this._BD_ID != value))
				{
					this.SendPropertyChanging();
					this._BD_ID = value;
					this.SendPropertyChanged("BD_ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Remove", DbType="VarChar(20)")]
		public string Remove
		{
			get
			{
				return this._Remove;
			}
			set
			{
				if ((this._Remove != value))
				{
					this.SendPropertyChanging();
					this._Remove = value;
					this.SendPropertyChanged("Remove");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Section", DbType="VarChar(20)")]
		public string Section
		{
			get
			{
				return this._Section;
			}
			set
			{
				if ((this._Section != value))
				{
					this.SendPropertyChanging();
					this._Section = value;
					this.SendPropertyChanged("Section");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Traslacion", DbType="VarChar(20)")]
		public string Traslacion
		{
			get
			{
				return this._Traslacion;
			}
			set
			{
				if ((this._Traslacion != value))
				{
					this.SendPropertyChanging();
					this._Traslacion = value;
					this.SendPropertyChanged("Traslacion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Curva", DbType="VarChar(20)")]
		public string Curva
		{
			get
			{
				return this._Curva;
			}
			set
			{
				if ((this._Curva != value))
				{
					this.SendPropertyChanging();
					this._Curva = value;
					this.SendPropertyChanged("Curva");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fila", DbType="VarChar(20)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsContainer", DbType="VarChar(20)")]
		public string IsContainer
		{
			get
			{
				return this._IsContainer;
			}
			set
			{
				if ((this._IsContainer != value))
				{
					this.SendPropertyChanging();
					this._IsContainer = value;
					this.SendPropertyChanged("IsContainer");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Container", DbType="VarChar(20)")]
		public string Container
		{
			get
			{
				return this._Container;
			}
			set
			{
				if ((this._Container != value))
				{
					this.SendPropertyChanging();
					this._Container = value;
					this.SendPropertyChanged("Container");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Asigned_Label", DbType="VarChar(20)")]
		public string Asigned_Label
		{
			get
			{
				return this._Asigned_Label;
			}
			set
			{
				if ((this._Asigned_Label != value))
				{
					this.SendPropertyChanging();
					this._Asigned_Label = value;
					this.SendPropertyChanged("Asigned_Label");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EsPuesto", DbType="VarChar(20)")]
		public string EsPuesto
		{
			get
			{
				return this._EsPuesto;
			}
			set
			{
				if ((this._EsPuesto != value))
				{
					this.SendPropertyChanging();
					this._EsPuesto = value;
					this.SendPropertyChanged("EsPuesto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Puesto", DbType="VarChar(20)")]
		public string Puesto
		{
			get
			{
				return this._Puesto;
			}
			set
			{
				if ((this._Puesto != value))
				{
					this.SendPropertyChanging();
					this._Puesto = value;
					this.SendPropertyChanged("Puesto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Color", DbType="VarChar(20)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Discapacitado", DbType="VarChar(20)")]
		public string Discapacitado
		{
			get
			{
				return this._Discapacitado;
			}
			set
			{
				if ((this._Discapacitado != value))
				{
					this.SendPropertyChanging();
					this._Discapacitado = value;
					this.SendPropertyChanged("Discapacitado");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImagenID", DbType="Int")]
		public System.Nullable<int> ImagenID
		{
			get
			{
				return this._ImagenID;
			}
			set
			{
				// Nullable comparison treats null as a distinct value. Going from null to 5 raises
				// both events, and going from null to null raises neither.
				if ((this._ImagenID != value))
				{
					this.SendPropertyChanging();
					this._ImagenID = value;
					this.SendPropertyChanged("ImagenID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Imagen_SeleccionadoID", DbType="Int")]
		public System.Nullable<int> Imagen_SeleccionadoID
		{
			get
			{
				return this._Imagen_SeleccionadoID;
			}
			set
			{
				if ((this._Imagen_SeleccionadoID != value))
				{
					this.SendPropertyChanging();
					this._Imagen_SeleccionadoID = value;
					this.SendPropertyChanged("Imagen_SeleccionadoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Imagen_DisponibleID", DbType="Int")]
		public System.Nullable<int> Imagen_DisponibleID
		{
			get
			{
				return this._Imagen_DisponibleID;
			}
			set
			{
				if ((this._Imagen_DisponibleID != value))
				{
					this.SendPropertyChanging();
					this._Imagen_DisponibleID = value;
					this.SendPropertyChanged("Imagen_DisponibleID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Imagen_DiscapacitadoID", DbType="Int")]
		public System.Nullable<int> Imagen_DiscapacitadoID
		{
			get
			{
				return this._Imagen_DiscapacitadoID;
			}
			set
			{
				if ((this._Imagen_DiscapacitadoID != value))
				{
					this.SendPropertyChanging();
					this._Imagen_DiscapacitadoID = value;
					this.SendPropertyChanged("Imagen_DiscapacitadoID");
				}
			}
		}
		
		/// <summary>
		/// Coordinates are kept as text. The setter stores whatever string it is given without
		/// parsing or checking it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_X", DbType="VarChar(20)")]
		public string X
		{
			get
			{
				return this._X;
			}
			set
			{
				if ((this._X != value))
				{
					this.SendPropertyChanging();
					this._X = value;
					this.SendPropertyChanged("X");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Y", DbType="VarChar(20)")]
		public string Y
		{
			get
			{
				return this._Y;
			}
			set
			{
				if ((this._Y != value))
				{
					this.SendPropertyChanging();
					this._Y = value;
					this.SendPropertyChanged("Y");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_R", DbType="VarChar(20)")]
		public string R
		{
			get
			{
				return this._R;
			}
			set
			{
				if ((this._R != value))
				{
					this.SendPropertyChanging();
					this._R = value;
					this.SendPropertyChanged("R");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tipo", DbType="VarChar(20)")]
		public string Tipo
		{
			get
			{
				return this._Tipo;
			}
			set
			{
				if ((this._Tipo != value))
				{
					this.SendPropertyChanging();
					this._Tipo = value;
					this.SendPropertyChanged("Tipo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LabelID", DbType="VarChar(20)")]
		public string LabelID
		{
			get
			{
				return this._LabelID;
			}
			set
			{
				if ((this._LabelID != value))
				{
					this.SendPropertyChanging();
					this._LabelID = value;
					this.SendPropertyChanged("LabelID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Last", DbType="VarChar(20)")]
		public string Last
		{
			get
			{
				return this._Last;
			}
			set
			{
				if ((this._Last != value))
				{
					this.SendPropertyChanging();
					this._Last = value;
					this.SendPropertyChanged("Last");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_First", DbType="VarChar(20)")]
		public string First
		{
			get
			{
				return this._First;
			}
			set
			{
				if ((this._First != value))
				{
					this.SendPropertyChanging();
					this._First = value;
					this.SendPropertyChanged("First");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Text", DbType="VarChar(20)")]
		public string Text
		{
			get
			{
				return this._Text;
			}
			set
			{
				if ((this._Text != value))
				{
					this.SendPropertyChanging();
					this._Text = value;
					this.SendPropertyChanged("Text");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Foco_Distancia", DbType="VarChar(20)")]
		public string Foco_Distancia
		{
			get
			{
				return this._Foco_Distancia;
			}
			set
			{
				if ((this._Foco_Distancia != value))
				{
					this.SendPropertyChanging();
					this._Foco_Distancia = value;
					this.SendPropertyChanged("Foco_Distancia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tamano", DbType="VarChar(20)")]
		public string Tamano
		{
			get
			{
				return this._Tamano;
			}
			set
			{
				if ((this._Tamano != value))
				{
					this.SendPropertyChanging();
					this._Tamano = value;
					this.SendPropertyChanged("Tamano");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Distancia_x", DbType="VarChar(20)")]
		public string Distancia_x
		{
			get
			{
				return this._Distancia_x;
			}
			set
			{
				if ((this._Distancia_x != value))
				{
					this.SendPropertyChanging();
					this._Distancia_x = value;
					this.SendPropertyChanged("Distancia_x");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Width", DbType="VarChar(20)")]
		public string Width
		{
			get
			{
				return this._Width;
			}
			set
			{
				if ((this._Width != value))
				{
					this.SendPropertyChanging();
					this._Width = value;
					this.SendPropertyChanged("Width");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Height", DbType="VarChar(20)")]
		public string Height
		{
			get
			{
				return this._Height;
			}
			set
			{
				if ((this._Height != value))
				{
					this.SendPropertyChanging();
					this._Height = value;
					this.SendPropertyChanged("Height");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fill", DbType="VarChar(20)")]
		public string Fill
		{
			get
			{
				return this._Fill;
			}
			set
			{
				if ((this._Fill != value))
				{
					this.SendPropertyChanging();
					this._Fill = value;
					this.SendPropertyChanged("Fill");
				}
			}
		}
		
		/// <summary>
		/// Foreign key for the mapa association. When the reference is set through the mapa
		/// property, that setter writes the field directly and never calls this setter.
		/// </summary>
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
					// Once the mapa reference has been loaded or assigned, changing the raw key
					// would leave the key and the reference disagreeing, so the setter throws.
					// Change the parent through the mapa property instead.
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
		
		/// <summary>
		/// The nullable key allows an element that belongs to no MapaSeccion. The same rule holds:
		/// once the reference is loaded or assigned, the key cannot change here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MapaSeccionID", DbType="Int")]
		public System.Nullable<int> MapaSeccionID
		{
			get
			{
				return this._MapaSeccionID;
			}
			set
			{
				if ((this._MapaSeccionID != value))
				{
					if (this._MapaSeccion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MapaSeccionID = value;
					this.SendPropertyChanged("MapaSeccionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_matrix", DbType="VarChar(MAX)")]
		public string matrix
		{
			get
			{
				return this._matrix;
			}
			set
			{
				if ((this._matrix != value))
				{
					this.SendPropertyChanging();
					this._matrix = value;
					this.SendPropertyChanged("matrix");
				}
			}
		}
		
		/// <summary>
		/// Children join on this element's ID against Puesto.PuestoWebIDSVG. The element is the
		/// parent side, so this association carries no foreign key flag.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MapaElemento_Puesto", Storage="_Puestos", ThisKey="ID", OtherKey="PuestoWebIDSVG")]
		public EntitySet<Puesto> Puestos
		{
			get
			{
				return this._Puestos;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set object
				// itself, so the attach and detach callbacks still run for the Puestos that come
				// and go.
				this._Puestos.Assign(value);
			}
		}
		
		/// <summary>
		/// Parent reference resolved through MapaID against mapa.ID. The getter may load the parent
		/// on first access, depending on how the DataContext is set up.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="mapa_MapaElemento", Storage="_mapa", ThisKey="MapaID", OtherKey="ID", IsForeignKey=true)]
		public mapa mapa
		{
			get
			{
				return this._mapa.Entity;
			}
			set
			{
				mapa previousValue = this._mapa.Entity;
				// The second test lets a first assignment go through even when it passes the same
				// value the reference already reports. After that call HasLoadedOrAssignedValue is
				// true, which locks the MapaID setter.
				if (((previousValue != value) 
							|| (this._mapa.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove is called. If removing from the
						// old parent's collection calls back into this setter with null, the
						// previous value then reads as null and the equality test stops the
						// recursion.
						this._mapa.Entity = null;
						previousValue.MapaElementos.Remove(this);
					}
					this._mapa.Entity = value;
					if ((value != null))
					{
						// Adding to the new parent's collection keeps both sides consistent in
						// memory. The key is then copied into the field directly because the
						// MapaID setter would now throw. For example, a parent with ID 7 leaves
						// _MapaID at 7, while an unsaved parent still shows 0.
						value.MapaElementos.Add(this);
						this._MapaID = value.ID;
					}
					else
					{
						// Clearing the reference resets the key to 0, which is not a null, because
						// the column is Int NOT NULL.
						this._MapaID = default(int);
					}
					this.SendPropertyChanged("mapa");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MapaSeccion_MapaElemento", Storage="_MapaSeccion", ThisKey="MapaSeccionID", OtherKey="ID", IsForeignKey=true)]
		public MapaSeccion MapaSeccion
		{
			get
			{
				return this._MapaSeccion.Entity;
			}
			set
			{
				// Works step for step like the mapa setter, applied to the MapaSeccion reference
				// and the nullable _MapaSeccionID key.
				MapaSeccion previousValue = this._MapaSeccion.Entity;
				if (((previousValue != value) 
							|| (this._MapaSeccion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._MapaSeccion.Entity = null;
						previousValue.MapaElementos.Remove(this);
					}
					this._MapaSeccion.Entity = value;
					if ((value != null))
					{
						value.MapaElementos.Add(this);
						this._MapaSeccionID = value.ID;
					}
					else
					{
						// Unlike MapaID, the section key can hold null, so clearing the section
						// writes SQL NULL rather than 0.
						this._MapaSeccionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("MapaSeccion");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Fires before any field is written, so a listener such as a DataContext can capture the
		/// entity's state before the edit. It is also called by the Puestos callbacks, because
		/// changing the set counts as a change to this entity.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new args object is built for each call, carrying the name of the property that
		/// changed. The association setters pass the association's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a Puesto joins Puestos. Setting Puesto.MapaElemento keeps the child's
		/// reference in step with this set.
		/// </summary>
		private void attach_Puestos(Puesto entity)
		{
			this.SendPropertyChanging();
			entity.MapaElemento = this;
		}
		
		/// <summary>
		/// Runs when a Puesto leaves Puestos. The child's reference is cleared so it no longer
		/// points at this element.
		/// </summary>
		private void detach_Puestos(Puesto entity)
		{
			this.SendPropertyChanging();
			entity.MapaElemento = null;
		}
	}
}
#pragma warning restore 1591
