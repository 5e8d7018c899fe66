/*
 * Maps a row of dbo.SkinOrganizacionDonacion for LINQ to SQL and links it to one
 * OrganizacionDonacion, one Status, and the DetalleRegistro and Donacion rows that refer back to
 * it. Every real change is wrapped in PropertyChanging and PropertyChanged, so a DataContext can
 * snapshot original values and track edits. When a navigation reference is assigned, its ID is
 * copied into the matching key field. Once such a reference is loaded or assigned, changing that
 * key directly is refused. The child collections call attach and detach handlers that set or clear
 * each child's back-reference.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SkinOrganizacionDonacion")]
	public class SkinOrganizacionDonacion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance serves every PropertyChanging event; the empty name tells
		/// listeners only that some property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _OrganizacionDonacionID;
		
		private int _StatudID;
		
		private int _SubdominioID;
		
		private EntitySet<DetalleRegistro> _DetalleRegistros;
		
		private EntitySet<Donacion> _Donacions;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<OrganizacionDonacion> _OrganizacionDonacion;
		
		public SkinOrganizacionDonacion()
		{
			// Each EntitySet is wired to this object's attach and detach handlers, so Add and
			// Remove on the collection also set or clear the child's reference to this row.
			this._DetalleRegistros = new EntitySet<DetalleRegistro>(new Action<DetalleRegistro>(this.attach_DetalleRegistros), new Action<DetalleRegistro>(this.detach_DetalleRegistros));
			this._Donacions = new EntitySet<Donacion>(new Action<Donacion>(this.attach_Donacions), new Action<Donacion>(this.detach_Donacions));
			this._Status = default(EntityRef<Status>);
			this._OrganizacionDonacion = default(EntityRef<OrganizacionDonacion>);
		}
		
		/// <summary>
		/// Database-generated identity, read back after insert. The Status association below uses
		/// ID as its key, so assigning a Status overwrites this value. This setter throws once a
		/// Status has been loaded or assigned, but assigning the current value returns before that
		/// check.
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
					if (this._Status.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// Raw key of the owning OrganizacionDonacion. After that reference is loaded or assigned,
		/// change it through OrganizacionDonacion instead, or this setter throws.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OrganizacionDonacionID", DbType="Int NOT NULL")]
		public int OrganizacionDonacionID
		{
			get
			{
				return this._OrganizacionDonacionID;
			}
			set
			{
				if ((this._OrganizacionDonacionID != value))
				{
					if (this._OrganizacionDonacion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OrganizacionDonacionID = value;
					this.SendPropertyChanged("OrganizacionDonacionID");
				}
			}
		}
		
		/// <summary>
		/// Not tied to any association in this class, so it can change freely; only change
		/// notifications are raised.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatudID", DbType="Int NOT NULL")]
		public int StatudID
		{
			get
			{
				return this._StatudID;
			}
			set
			{
				if ((this._StatudID != value))
				{
					this.SendPropertyChanging();
					this._StatudID = value;
					this.SendPropertyChanged("StatudID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubdominioID", DbType="Int NOT NULL")]
		public int SubdominioID
		{
			get
			{
				return this._SubdominioID;
			}
			set
			{
				if ((this._SubdominioID != value))
				{
					this.SendPropertyChanging();
					this._SubdominioID = value;
					this.SendPropertyChanged("SubdominioID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SkinOrganizacionDonacion_DetalleRegistro", Storage="_DetalleRegistros", ThisKey="ID", OtherKey="SkinOrganizacionDonacionID")]
		public EntitySet<DetalleRegistro> DetalleRegistros
		{
			get
			{
				return this._DetalleRegistros;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set itself, so
				// the attach and detach handlers stay wired.
				this._DetalleRegistros.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SkinOrganizacionDonacion_Donacion", Storage="_Donacions", ThisKey="ID", OtherKey="SkinOrganizacionDonacion")]
		public EntitySet<Donacion> Donacions
		{
			get
			{
				return this._Donacions;
			}
			set
			{
				this._Donacions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_SkinOrganizacionDonacion", Storage="_Status", ThisKey="ID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Reading Entity may load the reference. The second test lets the first assignment
				// through even when it equals the current value, which marks the reference as
				// assigned.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.SkinOrganizacionDonacion = null;
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.SkinOrganizacionDonacion = this;
						// Written to the field, not the ID property, because that setter throws
						// now that a Status is assigned; a null Status resets _ID to 0.
						this._ID = value.ID;
					}
					else
					{
						this._ID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="OrganizacionDonacion_SkinOrganizacionDonacion", Storage="_OrganizacionDonacion", ThisKey="OrganizacionDonacionID", OtherKey="ID", IsForeignKey=true)]
		public OrganizacionDonacion OrganizacionDonacion
		{
			get
			{
				return this._OrganizacionDonacion.Entity;
			}
			set
			{
				OrganizacionDonacion previousValue = this._OrganizacionDonacion.Entity;
				if (((previousValue != value) 
							|| (this._OrganizacionDonacion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove, so if the previous owner's removal sets
						// this property back to null, the check above finds no change and returns
						// instead of recursing.
						this._OrganizacionDonacion.Entity = null;
						previousValue.SkinOrganizacionDonacions.Remove(this);
					}
					this._OrganizacionDonacion.Entity = value;
					if ((value != null))
					{
						// Adding happens after Entity is set, so a re-entrant assignment of the
						// same owner is a no-op. Example: assigning an owner with ID 7 leaves
						// OrganizacionDonacionID at 7, and assigning null sets it to 0.
						value.SkinOrganizacionDonacions.Add(this);
						this._OrganizacionDonacionID = value.ID;
					}
					else
					{
						this._OrganizacionDonacionID = default(int);
					}
					this.SendPropertyChanged("OrganizacionDonacion");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Fires before any field is written, so a listening tracker can record the old state
		/// first.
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
		
		private void attach_DetalleRegistros(DetalleRegistro entity)
		{
			this.SendPropertyChanging();
			entity.SkinOrganizacionDonacion = this;
		}
		
		private void detach_DetalleRegistros(DetalleRegistro entity)
		{
			this.SendPropertyChanging();
			entity.SkinOrganizacionDonacion = null;
		}
		
		private void attach_Donacions(Donacion entity)
		{
			this.SendPropertyChanging();
			// Donacion exposes its reference to this type as SkinOrganizacionDonacion1, and that
			// is the property that attaching and detaching set.
			entity.SkinOrganizacionDonacion1 = this;
		}
		
		private void detach_Donacions(Donacion entity)
		{
			this.SendPropertyChanging();
			entity.SkinOrganizacionDonacion1 = null;
		}
	}
}
