/*
 * Maps rows of dbo.Direccion to tracked objects whose setters raise PropertyChanging before a real
 * change and PropertyChanged after it, so a listener can record the old state. The address owns
 * three child collections, EnvioTickets, Recintos and Productoras. Their attach and detach
 * callbacks keep each child's Direccion reference pointing back here. It also holds one parent
 * reference, CiudadRecinto, whose setter keeps the CiudadRecintoID key column and that parent's
 * Direccions collection in step. Once the parent has been loaded or assigned, change it through
 * CiudadRecinto rather than through the raw ID.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Direccion")]
	public class Direccion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name, so PropertyChanging says only that the
		/// object is about to change, never which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _CiudadRecintoID;
		
		private string _Calle1;
		
		private string _Calle2;
		
		private string _Zipcode;
		
		private EntitySet<EnvioTicket> _EnvioTickets;
		
		private EntitySet<Recinto> _Recintos;
		
		private EntitySet<Productora> _Productoras;
		
		private EntityRef<CiudadRecinto> _CiudadRecinto;
		
		/// <summary>
		/// Each child collection gets this object's attach and detach callbacks, so adding or
		/// removing an item rewrites that item's back-reference; the parent reference starts
		/// unloaded.
		/// </summary>
		public Direccion()
		{
			this._EnvioTickets = new EntitySet<EnvioTicket>(new Action<EnvioTicket>(this.attach_EnvioTickets), new Action<EnvioTicket>(this.detach_EnvioTickets));
			this._Recintos = new EntitySet<Recinto>(new Action<Recinto>(this.attach_Recintos), new Action<Recinto>(this.detach_Recintos));
			this._Productoras = new EntitySet<Productora>(new Action<Productora>(this.attach_Productoras), new Action<Productora>(this.detach_Productoras));
			this._CiudadRecinto = default(EntityRef<CiudadRecinto>);
		}
		
		/// <summary>
		/// Identity column filled by the database; with AutoSync.OnInsert the value is read back
		/// after insert, so a new object holds 0 until then.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CiudadRecintoID", DbType="Int NOT NULL")]
		public int CiudadRecintoID
		{
			get
			{
				return this._CiudadRecintoID;
			}
			set
			{
				if ((this._CiudadRecintoID != value))
				{
					// Once CiudadRecinto is loaded or assigned, the raw key can no longer be
					// changed directly; the exception keeps the ID from disagreeing with the
					// referenced object.
					if (this._CiudadRecinto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CiudadRecintoID = value;
					this.SendPropertyChanged("CiudadRecintoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Calle1", DbType="VarChar(MAX)")]
		public string Calle1
		{
			get
			{
				return this._Calle1;
			}
			set
			{
				if ((this._Calle1 != value))
				{
					this.SendPropertyChanging();
					this._Calle1 = value;
					this.SendPropertyChanged("Calle1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Calle2", DbType="VarChar(MAX)")]
		public string Calle2
		{
			get
			{
				return this._Calle2;
			}
			set
			{
				if ((this._Calle2 != value))
				{
					this.SendPropertyChanging();
					this._Calle2 = value;
					this.SendPropertyChanged("Calle2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Zipcode", DbType="VarChar(MAX)")]
		public string Zipcode
		{
			get
			{
				return this._Zipcode;
			}
			set
			{
				if ((this._Zipcode != value))
				{
					this.SendPropertyChanging();
					this._Zipcode = value;
					this.SendPropertyChanged("Zipcode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Direccion_EnvioTicket", Storage="_EnvioTickets", ThisKey="ID", OtherKey="DireccionID")]
		public EntitySet<EnvioTicket> EnvioTickets
		{
			get
			{
				return this._EnvioTickets;
			}
			set
			{
				// Assign replaces the contents of the existing EntitySet instead of swapping the
				// instance, so the callbacks wired in the constructor stay in place.
				this._EnvioTickets.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Direccion_Recinto", Storage="_Recintos", ThisKey="ID", OtherKey="DireccionID")]
		public EntitySet<Recinto> Recintos
		{
			get
			{
				return this._Recintos;
			}
			set
			{
				this._Recintos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Direccion_Productora", Storage="_Productoras", ThisKey="ID", OtherKey="DireccionID")]
		public EntitySet<Productora> Productoras
		{
			get
			{
				return this._Productoras;
			}
			set
			{
				this._Productoras.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CiudadRecinto_Direccion", Storage="_CiudadRecinto", ThisKey="CiudadRecintoID", OtherKey="ID", IsForeignKey=true)]
		public CiudadRecinto CiudadRecinto
		{
			get
			{
				return this._CiudadRecinto.Entity;
			}
			set
			{
				CiudadRecinto previousValue = this._CiudadRecinto.Entity;
				// The second test lets the first assignment run even when it equals the current
				// value; for example, assigning null to an unloaded reference still marks it
				// assigned and resets the key.
				if (((previousValue != value) 
							|| (this._CiudadRecinto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this object leaves the old parent's
						// collection, so if that removal comes back into this setter with null,
						// the guard above finds nothing to change.
						this._CiudadRecinto.Entity = null;
						previousValue.Direccions.Remove(this);
					}
					this._CiudadRecinto.Entity = value;
					if ((value != null))
					{
						// Joins the new parent's collection, then copies its key: a parent with ID
						// 7 leaves CiudadRecintoID at 7, and null resets it to 0.
						value.Direccions.Add(this);
						this._CiudadRecintoID = value.ID;
					}
					else
					{
						this._CiudadRecintoID = default(int);
					}
					this.SendPropertyChanged("CiudadRecinto");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises the event only when someone has subscribed; with no subscribers, changes go
		/// unreported.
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
		
		/// <summary>
		/// Called by EnvioTickets when a ticket is added; the change is announced on this address
		/// before the ticket's Direccion is pointed here.
		/// </summary>
		private void attach_EnvioTickets(EnvioTicket entity)
		{
			this.SendPropertyChanging();
			entity.Direccion = this;
		}
		
		/// <summary>
		/// Called when a ticket is removed; clears its Direccion so it no longer refers to this
		/// address.
		/// </summary>
		private void detach_EnvioTickets(EnvioTicket entity)
		{
			this.SendPropertyChanging();
			entity.Direccion = null;
		}
		
		/// <summary>
		/// Same pairing for Recintos: adding sets the item's Direccion to this address, and
		/// removing sets it to null.
		/// </summary>
		private void attach_Recintos(Recinto entity)
		{
			this.SendPropertyChanging();
			entity.Direccion = this;
		}
		
		private void detach_Recintos(Recinto entity)
		{
			this.SendPropertyChanging();
			entity.Direccion = null;
		}
		
		/// <summary>
		/// Same pairing for Productoras, with the same order: announce first, then rewrite the
		/// back-reference.
		/// </summary>
		private void attach_Productoras(Productora entity)
		{
			this.SendPropertyChanging();
			entity.Direccion = this;
		}
		
		private void detach_Productoras(Productora entity)
		{
			this.SendPropertyChanging();
			entity.Direccion = null;
		}
	}
}
