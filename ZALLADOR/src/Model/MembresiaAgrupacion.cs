/*
 * Maps a row of dbo.MembresiaAgrupacion, with a status, a name and a description, and keeps both
 * sides of its three relations consistent in memory. The two child collections are EntitySets
 * whose attach and detach callbacks set or clear each child's MembresiaAgrupacion as items are
 * added or removed. The Status reference lives in an EntityRef, and its setter also moves this
 * object between the old and new Status's MembresiaAgrupacions and copies the key into StatusID.
 * Every change raises PropertyChanging first so a DataContext can record the original state.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MembresiaAgrupacion")]
	public class MembresiaAgrupacion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _StatusID;
		
		private string _Nombre;
		
		private string _descripcion;
		
		private EntitySet<caracteristicas_Membresia> _caracteristicas_Membresias;
		
		private EntitySet<Membresia_MembresiaAgrupacion> _Membresia_MembresiaAgrupacions;
		
		/// <summary>
		/// Stays empty until a Status is loaded or assigned, and its HasLoadedOrAssignedValue
		/// decides whether StatusID may still be set directly.
		/// </summary>
		private EntityRef<Status> _Status;
		
		public MembresiaAgrupacion()
		{
			this._caracteristicas_Membresias = new EntitySet<caracteristicas_Membresia>(new Action<caracteristicas_Membresia>(this.attach_caracteristicas_Membresias), new Action<caracteristicas_Membresia>(this.detach_caracteristicas_Membresias));
			this._Membresia_MembresiaAgrupacions = new EntitySet<Membresia_MembresiaAgrupacion>(new Action<Membresia_MembresiaAgrupacion>(this.attach_Membresia_MembresiaAgrupacions), new Action<Membresia_MembresiaAgrupacion>(this.detach_Membresia_MembresiaAgrupacions));
			this._Status = default(EntityRef<Status>);
		}
		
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
					// Once a Status object is present, the key must change through the Status
					// property, because setting StatusID alone would leave the key and the loaded
					// reference naming different rows, so the setter throws instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descripcion", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MembresiaAgrupacion_caracteristicas_Membresia", Storage="_caracteristicas_Membresias", ThisKey="ID", OtherKey="MembresiaAgrupacionID")]
		public EntitySet<caracteristicas_Membresia> caracteristicas_Membresias
		{
			get
			{
				return this._caracteristicas_Membresias;
			}
			set
			{
				// Assign replaces the set's contents, and the items going out and coming in pass
				// through the detach and attach callbacks below, which update their back
				// references.
				this._caracteristicas_Membresias.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MembresiaAgrupacion_Membresia_MembresiaAgrupacion", Storage="_Membresia_MembresiaAgrupacions", ThisKey="ID", OtherKey="AgrupacionMembresiaID")]
		public EntitySet<Membresia_MembresiaAgrupacion> Membresia_MembresiaAgrupacions
		{
			get
			{
				return this._Membresia_MembresiaAgrupacions;
			}
			set
			{
				this._Membresia_MembresiaAgrupacions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_MembresiaAgrupacion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Proceeds when the value differs, or when nothing has been loaded or assigned
				// yet, so even assigning null the first time marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before the removal, so if removing this from the old collection
						// leads back into this setter with null, the comparison finds nothing to
						// change and no loop starts.
						this._Status.Entity = null;
						previousValue.MembresiaAgrupacions.Remove(this);
					}
					// Set before the Add for the same reason: if adding leads back here with this
					// same Status, the setter sees no change.
					this._Status.Entity = value;
					if ((value != null))
					{
						value.MembresiaAgrupacions.Add(this);
						// The key follows the object, so for example a Status with ID 5 makes
						// StatusID 5, and null resets it to 0.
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
		/// Raises changing on this parent so the tracker sees it before the child's reference
		/// points here, and the detach counterpart clears that reference when the child leaves the
		/// set.
		/// </summary>
		private void attach_caracteristicas_Membresias(caracteristicas_Membresia entity)
		{
			this.SendPropertyChanging();
			entity.MembresiaAgrupacion = this;
		}
		
		private void detach_caracteristicas_Membresias(caracteristicas_Membresia entity)
		{
			this.SendPropertyChanging();
			entity.MembresiaAgrupacion = null;
		}
		
		private void attach_Membresia_MembresiaAgrupacions(Membresia_MembresiaAgrupacion entity)
		{
			this.SendPropertyChanging();
			entity.MembresiaAgrupacion = this;
		}
		
		private void detach_Membresia_MembresiaAgrupacions(Membresia_MembresiaAgrupacion entity)
		{
			this.SendPropertyChanging();
			entity.MembresiaAgrupacion = null;
		}
	}
}
