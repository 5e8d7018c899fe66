/*
 * Maps rows of dbo.Distribucion, a layout tied to one Sala and one Status. It carries flags for
 * maps and best-seat listing, three nullable map IDs, an image blob and a modification timestamp.
 * Each foreign key, StatusID and SalaID, is paired with an entity reference whose setter copies
 * the key; once that reference is loaded or assigned, writing the raw ID throws. The Status setter
 * also moves this object between Status objects' Distribucions collections, while the Sala setter
 * updates only this side. All setters raise PropertyChanging and PropertyChanged only on an actual
 * change.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Distribucion")]
	public class Distribucion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One empty-name argument shared by all instances for every PropertyChanging notice.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _StatusID;
		
		private bool _ConMapaHTML;
		
		private int _ID;
		
		private System.Data.Linq.Binary _Imagen;
		
		private bool _IsListBestSeat;
		
		private bool _IsMap;
		
		private System.DateTime _LastModified;
		
		private System.Nullable<int> _MapaSVGID;
		
		private System.Nullable<int> _MapaWebID;
		
		private System.Nullable<int> _MapaWebIDNew;
		
		private string _Nombre;
		
		private string _Numerada;
		
		private int _SalaID;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Sala> _Sala;
		
		public Distribucion()
		{
			// Both references start unloaded; until one is loaded or assigned, its raw key
			// (StatusID or SalaID) may be written directly.
			this._Status = default(EntityRef<Status>);
			this._Sala = default(EntityRef<Sala>);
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
					// After Status has been loaded or assigned, the key must change through Status
					// so the two never disagree; writing a different ID directly throws.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConMapaHTML", DbType="Bit NOT NULL")]
		public bool ConMapaHTML
		{
			get
			{
				return this._ConMapaHTML;
			}
			set
			{
				if ((this._ConMapaHTML != value))
				{
					this.SendPropertyChanging();
					this._ConMapaHTML = value;
					this.SendPropertyChanged("ConMapaHTML");
				}
			}
		}
		
		/// <summary>
		/// Identity key generated by the database and refreshed after insert; a new object reads 0
		/// before that.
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
		/// Unbounded binary column; the whole value is held in memory with the entity.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsListBestSeat", DbType="Bit NOT NULL")]
		public bool IsListBestSeat
		{
			get
			{
				return this._IsListBestSeat;
			}
			set
			{
				if ((this._IsListBestSeat != value))
				{
					this.SendPropertyChanging();
					this._IsListBestSeat = value;
					this.SendPropertyChanged("IsListBestSeat");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsMap", DbType="Bit NOT NULL")]
		public bool IsMap
		{
			get
			{
				return this._IsMap;
			}
			set
			{
				if ((this._IsMap != value))
				{
					this.SendPropertyChanging();
					this._IsMap = value;
					this.SendPropertyChanged("IsMap");
				}
			}
		}
		
		/// <summary>
		/// Not stamped anywhere in this class; the column stores whatever the caller assigns.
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
		
		/// <summary>
		/// The three map IDs are nullable and have no entity reference here, so they can be set
		/// freely; null is stored as database NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MapaSVGID", DbType="Int")]
		public System.Nullable<int> MapaSVGID
		{
			get
			{
				return this._MapaSVGID;
			}
			set
			{
				if ((this._MapaSVGID != value))
				{
					this.SendPropertyChanging();
					this._MapaSVGID = value;
					this.SendPropertyChanged("MapaSVGID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MapaWebID", DbType="Int")]
		public System.Nullable<int> MapaWebID
		{
			get
			{
				return this._MapaWebID;
			}
			set
			{
				if ((this._MapaWebID != value))
				{
					this.SendPropertyChanging();
					this._MapaWebID = value;
					this.SendPropertyChanged("MapaWebID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MapaWebIDNew", DbType="Int")]
		public System.Nullable<int> MapaWebIDNew
		{
			get
			{
				return this._MapaWebIDNew;
			}
			set
			{
				if ((this._MapaWebIDNew != value))
				{
					this.SendPropertyChanging();
					this._MapaWebIDNew = value;
					this.SendPropertyChanged("MapaWebIDNew");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Numerada", DbType="VarChar(MAX)")]
		public string Numerada
		{
			get
			{
				return this._Numerada;
			}
			set
			{
				if ((this._Numerada != value))
				{
					this.SendPropertyChanging();
					this._Numerada = value;
					this.SendPropertyChanged("Numerada");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SalaID", DbType="Int NOT NULL")]
		public int SalaID
		{
			get
			{
				return this._SalaID;
			}
			set
			{
				if ((this._SalaID != value))
				{
					// Same rule as StatusID: once Sala is loaded or assigned, the raw key is
					// locked.
					if (this._Sala.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SalaID = value;
					this.SendPropertyChanged("SalaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Distribucion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// The HasLoadedOrAssignedValue test lets a first assignment go through even when
				// it equals the current value, so assigning null still marks Status as assigned
				// and sets StatusID to 0.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before leaving the old collection means a call
						// back into this setter with null finds no change and stops.
						this._Status.Entity = null;
						previousValue.Distribucions.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						// Joins the new Status's Distribucions and copies its key: a Status with
						// ID 3 leaves StatusID at 3, and null resets it to 0.
						value.Distribucions.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Sala_Distribucion", Storage="_Sala", ThisKey="SalaID", OtherKey="ID", IsForeignKey=true)]
		public Sala Sala
		{
			get
			{
				return this._Sala.Entity;
			}
			set
			{
				Sala previousValue = this._Sala.Entity;
				if (((previousValue != value) 
							|| (this._Sala.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Unlike Status, only this side is updated and no collection on the Sala is
					// touched; SalaID becomes the Sala's ID, or 0 for null.
					this._Sala.Entity = value;
					if ((value != null))
					{
						this._SalaID = value.ID;
					}
					else
					{
						this._SalaID = default(int);
					}
					this.SendPropertyChanged("Sala");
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
		
		/// <summary>
		/// Builds a new argument for each change so listeners learn which property changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
