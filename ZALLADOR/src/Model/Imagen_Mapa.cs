/*
 * Represents one row of the dbo.Imagen_Mapa link table, pairing an imagen with a mapa, and the two
 * ids together form the primary key. Setting the imagen or mapa reference stores the other entity,
 * copies its ID into the matching key field and moves this row between the other side's
 * Imagen_Mapas collections. The raw id setters throw once their reference has been loaded or
 * assigned. Change notifications go out before and after each write.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Imagen_Mapa")]
	public class Imagen_Mapa : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ImagenID;
		
		private int _MapaID;
		
		private EntityRef<imagen> _imagen;
		
		private EntityRef<mapa> _mapa;
		
		public Imagen_Mapa()
		{
			this._imagen = default(EntityRef<imagen>);
			this._mapa = default(EntityRef<mapa>);
		}
		
		/// <summary>
		/// This is one half of a two-column key: the pair (ImagenID 7, MapaID 2) names a single
		/// row, and the same imagen may be paired with many mapas.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImagenID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ImagenID
		{
			get
			{
				return this._ImagenID;
			}
			set
			{
				if ((this._ImagenID != value))
				{
					// Once the imagen reference is in use, only the imagen setter may change this
					// id.
					if (this._imagen.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ImagenID = value;
					this.SendPropertyChanged("ImagenID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MapaID", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="imagen_Imagen_Mapa", Storage="_imagen", ThisKey="ImagenID", OtherKey="ID", IsForeignKey=true)]
		public imagen imagen
		{
			get
			{
				return this._imagen.Entity;
			}
			set
			{
				imagen previousValue = this._imagen.Entity;
				// The body runs for a different imagen, or for the first assignment even of null,
				// which marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._imagen.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Traced with imagen's own callback: Remove calls
						// imagen.detach_Imagen_Mapas, which sets this.imagen = null. Because
						// _imagen.Entity is already null and the reference counts as assigned,
						// that nested call skips its body instead of recursing.
						this._imagen.Entity = null;
						previousValue.Imagen_Mapas.Remove(this);
					}
					// Stored before the Add, so imagen.attach_Imagen_Mapas, which assigns
					// this.imagen = value, finds value already in place and does nothing.
					this._imagen.Entity = value;
					if ((value != null))
					{
						value.Imagen_Mapas.Add(this);
						this._ImagenID = value.ID;
					}
					else
					{
						// Clearing the imagen leaves its half of the key at 0.
						this._ImagenID = default(int);
					}
					this.SendPropertyChanged("imagen");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="mapa_Imagen_Mapa", Storage="_mapa", ThisKey="MapaID", OtherKey="ID", IsForeignKey=true)]
		public mapa mapa
		{
			get
			{
				return this._mapa.Entity;
			}
			set
			{
				mapa previousValue = this._mapa.Entity;
				if (((previousValue != value) 
							|| (this._mapa.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The mapa link is cleared the same way, before the old mapa removes this
						// row from its Imagen_Mapas.
						this._mapa.Entity = null;
						previousValue.Imagen_Mapas.Remove(this);
					}
					this._mapa.Entity = value;
					if ((value != null))
					{
						value.Imagen_Mapas.Add(this);
						this._MapaID = value.ID;
					}
					else
					{
						this._MapaID = default(int);
					}
					this.SendPropertyChanged("mapa");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised with the shared empty args before any field is written.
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
	}
}
