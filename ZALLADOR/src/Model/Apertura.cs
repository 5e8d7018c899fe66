/*
 * Maps one row of the dbo.Apertura table to an object whose properties hold the column values and
 * keep the row's links to Pais, Usuario and its Cierre rows in step. Each setter that sees a new
 * value raises PropertyChanging before it writes and PropertyChanged after, so a listening change
 * tracker can read the old value first. Each of the two parent links is held twice, as an id and
 * as an entity reference. Setting the reference rewrites the id, while setting the id directly
 * throws once the reference has been loaded or assigned. The Cierres collection calls back into
 * attach_Cierres and detach_Cierres, so each Cierre that is added or removed points its Apertura
 * at this row or at nothing.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Apertura")]
	public class Apertura : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance with an empty property name serves every PropertyChanging
		/// raise, so no object is allocated per change and listeners are not told which property is
		/// about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private System.DateTime _Fecha;
		
		private decimal _MontoEfectivo;
		
		private int _UsuarioID;
		
		private System.Nullable<int> _PaisID;
		
		private EntitySet<Cierre> _Cierres;
		
		private EntityRef<Pais> _Pai;
		
		private EntityRef<Usuario> _Usuario;
		
		public Apertura()
		{
			// The two callbacks run when a Cierre is added to or removed from Cierres, which keeps
			// each Cierre's own Apertura reference in step with this collection.
			this._Cierres = new EntitySet<Cierre>(new Action<Cierre>(this.attach_Cierres), new Action<Cierre>(this.detach_Cierres));
			this._Pai = default(EntityRef<Pais>);
			this._Usuario = default(EntityRef<Usuario>);
		}
		
		/// <summary>
		/// The database assigns the identity value, and AutoSync.OnInsert reads it back into ID
		/// after the insert, so a new object holds 0 here until it is saved.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		public System.DateTime Fecha
		{
			get
			{
				return this._Fecha;
			}
			set
			{
				if ((this._Fecha != value))
				{
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
				}
			}
		}
		
		/// <summary>
		/// Money column mapped to decimal. Decimal equality ignores trailing zeros, so changing
		/// 10.0m to 10.00m counts as no change and raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MontoEfectivo", DbType="Money NOT NULL")]
		public decimal MontoEfectivo
		{
			get
			{
				return this._MontoEfectivo;
			}
			set
			{
				if ((this._MontoEfectivo != value))
				{
					this.SendPropertyChanging();
					this._MontoEfectivo = value;
					this.SendPropertyChanged("MontoEfectivo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int NOT NULL")]
		public int UsuarioID
		{
			get
			{
				return this._UsuarioID;
			}
			set
			{
				if ((this._UsuarioID != value))
				{
					// Once Usuario has been loaded or assigned, this id can only change through
					// the Usuario property. Changing it here would leave the id and the reference
					// disagreeing, so the setter throws instead.
					if (this._Usuario.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._UsuarioID = value;
					this.SendPropertyChanged("UsuarioID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int")]
		public System.Nullable<int> PaisID
		{
			get
			{
				return this._PaisID;
			}
			set
			{
				// This is a nullable comparison: null to null counts as unchanged, and null to 5
				// counts as a change.
				if ((this._PaisID != value))
				{
					if (this._Pai.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PaisID = value;
					this.SendPropertyChanged("PaisID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Apertura_Cierre", Storage="_Cierres", ThisKey="ID", OtherKey="AperturaID")]
		public EntitySet<Cierre> Cierres
		{
			get
			{
				return this._Cierres;
			}
			set
			{
				// Assign replaces the contents of the existing EntitySet instead of swapping in
				// another instance, so the attach and detach callbacks wired in the constructor
				// stay in place.
				this._Cierres.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_Apertura", Storage="_Pai", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
		public Pais Pais
		{
			get
			{
				return this._Pai.Entity;
			}
			set
			{
				Pais previousValue = this._Pai.Entity;
				// The body also runs when the reference has never been loaded or assigned.
				// Assigning null to a fresh object therefore still marks the reference as assigned
				// and clears PaisID.
				if (((previousValue != value) 
							|| (this._Pai.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old Pais drops this row from its
						// Aperturas. A callback that sets this property back to null then finds
						// nothing to change, so the setters do not call each other in a loop.
						this._Pai.Entity = null;
						previousValue.Aperturas.Remove(this);
					}
					// The new reference is stored before the Add below, so a callback that assigns
					// this same Pais back here finds it already in place.
					this._Pai.Entity = value;
					if ((value != null))
					{
						value.Aperturas.Add(this);
						// The id is written to the field directly, because the PaisID setter would
						// throw now that the reference is assigned.
						this._PaisID = value.ID;
					}
					else
					{
						this._PaisID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Pais");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_Apertura", Storage="_Usuario", ThisKey="UsuarioID", OtherKey="ID", IsForeignKey=true)]
		public Usuario Usuario
		{
			get
			{
				return this._Usuario.Entity;
			}
			set
			{
				Usuario previousValue = this._Usuario.Entity;
				if (((previousValue != value) 
							|| (this._Usuario.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Usuario.Entity = null;
						previousValue.Aperturas.Remove(this);
					}
					this._Usuario.Entity = value;
					if ((value != null))
					{
						value.Aperturas.Add(this);
						this._UsuarioID = value.ID;
					}
					else
					{
						// With no Usuario, the non-nullable id falls back to 0.
						this._UsuarioID = default(int);
					}
					this.SendPropertyChanged("Usuario");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// This also runs from attach_Cierres and detach_Cierres, so adding or removing a Cierre
		/// notifies listeners on this row as well.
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
		/// The Cierres EntitySet calls this when a Cierre is added. It points that Cierre's
		/// Apertura at this row so both sides of the link agree.
		/// </summary>
		private void attach_Cierres(Cierre entity)
		{
			this.SendPropertyChanging();
			entity.Apertura = this;
		}
		
		/// <summary>
		/// The Cierres EntitySet calls this when a Cierre is removed, and it clears that Cierre's
		/// Apertura.
		/// </summary>
		private void detach_Cierres(Cierre entity)
		{
			this.SendPropertyChanging();
			entity.Apertura = null;
		}
	}
}
