/*
 * Maps a row of dbo.GrupoSuscripcion for LINQ to SQL. The row holds a name, English and Spanish
 * titles and descriptions, and keys to a Productora, a Categoria and a Status, each paired with an
 * EntityRef. It also holds an EntitySet of the suscripcion rows that point at this group.
 * Reference setters keep the parent's GrupoSuscripcions set and the key field in step, and the
 * set's callbacks keep each child's GrupoSuscripcion in step with membership. Every setter
 * compares first and raises the change events only for a different value.
 */
#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.GrupoSuscripcion")]
	public class GrupoSuscripcion : INotifyPropertyChanging, INotifyPropertyChanged
	{		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		/// <summary>
		/// Mapped to the ProductorID column and tied to the Productora reference by ThisKey in the
		/// association below.
		/// </summary>
		private int _ProductorID;
		
		private string _Nombre;
		
		private string _DescripcionIngles;
		
		private int _CategoriaID;
		
		private string _DescripcionEspañol;
		
		private string _TituloIngles;
		
		private string _TituloEspañol;
		
		private int _StatusID;

		/// <summary>
		/// Holds the children whose GrupoSuscripcionID equals this ID. The constructor's callbacks
		/// keep each child's GrupoSuscripcion pointing here while it is in the set.
		/// </summary>
		private EntitySet<suscripcion> _suscripcions;
		
		private EntityRef<Categoria> _Categoria;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Productora> _Productora;

		public GrupoSuscripcion()
		{
			this._suscripcions = new EntitySet<suscripcion>(new Action<suscripcion>(this.attach_suscripcions), new Action<suscripcion>(this.detach_suscripcions));
			this._Categoria = default(EntityRef<Categoria>);
			this._Status = default(EntityRef<Status>);
			this._Productora = default(EntityRef<Productora>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductorID", DbType="Int NOT NULL")]
		public int ProductorID
		{
			get
			{
				return this._ProductorID;
			}
			set
			{
				if ((this._ProductorID != value))
				{
					// A direct key change is refused once Productora has been loaded or assigned.
					// To move the group to another Productora, assign the Productora property,
					// which rewrites this key itself.
					if (this._Productora.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProductorID = value;
					this.SendPropertyChanged("ProductorID");
				}
			}
		}
		
		/// <summary>
		/// VarChar(50) and CanBeNull=false are declared only in the mapping, so the setter accepts
		/// null or a longer string without complaint. String != compares by value and case, so
		/// replacing 'abc' with 'ABC' counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
		
		/// <summary>
		/// VarChar(MAX) sets no length limit in the mapping. Like the other text columns, it is
		/// declared NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionIngles", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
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
					// Same lock as ProductorID: after Categoria is loaded or assigned, CategoriaID
					// can only change by assigning a different Categoria.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescripcionEspañol", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string DescripcionEspañol
		{
			get
			{
				return this._DescripcionEspañol;
			}
			set
			{
				if ((this._DescripcionEspañol != value))
				{
					this.SendPropertyChanging();
					this._DescripcionEspañol = value;
					this.SendPropertyChanged("DescripcionEspañol");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TituloIngles", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string TituloIngles
		{
			get
			{
				return this._TituloIngles;
			}
			set
			{
				if ((this._TituloIngles != value))
				{
					this.SendPropertyChanging();
					this._TituloIngles = value;
					this.SendPropertyChanged("TituloIngles");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TituloEspañol", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string TituloEspañol
		{
			get
			{
				return this._TituloEspañol;
			}
			set
			{
				if ((this._TituloEspañol != value))
				{
					this.SendPropertyChanging();
					this._TituloEspañol = value;
					this.SendPropertyChanged("TituloEspañol");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="GrupoSuscripcion_suscripcion", Storage="_suscripcions", ThisKey="ID", OtherKey="GrupoSuscripcionID")]
		public EntitySet<suscripcion> suscripcions
		{
			get
			{
				return this._suscripcions;
			}
			set
			{
				// Assign swaps the contents, not the EntitySet object, so the attach and detach
				// callbacks remain in force.
				this._suscripcions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Categoria_GrupoSuscripcion", Storage="_Categoria", ThisKey="CategoriaID", OtherKey="ID", IsForeignKey=true)]
		public Categoria Categoria
		{
			get
			{
				return this._Categoria.Entity;
			}
			set
			{
				Categoria previousValue = this._Categoria.Entity;
				// Passing null on a fresh object still enters the block, because the reference is
				// not yet assigned. This marks the reference as assigned and sets CategoriaID to
				// 0.
				if (((previousValue != value) 
							|| (this._Categoria.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing before Remove leaves previousValue null for any callback that
						// reenters this setter from the old Categoria's collection.
						this._Categoria.Entity = null;
						previousValue.GrupoSuscripcions.Remove(this);
					}
					// Set before Add, so a reentrant assignment of the same Categoria meets an
					// equal, already assigned value and skips the block.
					this._Categoria.Entity = value;
					if ((value != null))
					{
						value.GrupoSuscripcions.Add(this);
						// The key is copied straight into the field, bypassing the CategoriaID
						// setter, whose check would throw now that the reference is assigned.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_GrupoSuscripcion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Status and Productora below repeat the Categoria sequence against their own
				// GrupoSuscripcions sets.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.GrupoSuscripcions.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.GrupoSuscripcions.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_GrupoSuscripcion", Storage="_Productora", ThisKey="ProductorID", OtherKey="ID", IsForeignKey=true)]
		public Productora Productora
		{
			get
			{
				return this._Productora.Entity;
			}
			set
			{
				Productora previousValue = this._Productora.Entity;
				if (((previousValue != value) 
							|| (this._Productora.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Productora.Entity = null;
						previousValue.GrupoSuscripcions.Remove(this);
					}
					this._Productora.Entity = value;
					if ((value != null))
					{
						value.GrupoSuscripcions.Add(this);
						this._ProductorID = value.ID;
					}
					else
					{
						this._ProductorID = default(int);
					}
					this.SendPropertyChanged("Productora");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Sent before each field write, and from the collection callbacks below, so a change
		/// tracker sees the object before it changes.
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
		/// Runs when a suscripcion is added to suscripcions. Setting its GrupoSuscripcion to this
		/// object runs that entity's own setter to finish the link.
		/// </summary>
		private void attach_suscripcions(suscripcion entity)
		{
			this.SendPropertyChanging();
			entity.GrupoSuscripcion = this;
		}
		
		/// <summary>
		/// Runs on removal from the set and clears the child's GrupoSuscripcion to null.
		/// </summary>
		private void detach_suscripcions(suscripcion entity)
		{
			this.SendPropertyChanging();
			entity.GrupoSuscripcion = null;
		}
	}
}
#pragma warning restore 1591
