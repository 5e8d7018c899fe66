/*
 * Maps a row of dbo.PuestoMudanza. The row belongs to one DetalleMudanza and pairs an original and
 * a new Puesto, an old and a new TipoEntrada ID, and an original and a new ticket ID. Only some of
 * these IDs have object references: DetalleMudanzaID, PuestoNuevoID through Puesto,
 * PuestoOriginalID through Puesto1, and TipoEntradaNuevoID through TipoEntrada.
 * TipoEntradaViejoID, TicketOriginalID and TicketNuevoID are plain integers. Every setter skips
 * unchanged values and otherwise runs the Changing hook, PropertyChanging, the write,
 * PropertyChanged and the Changed hook. An ID tied to a reference cannot be set directly once that
 * reference is loaded or assigned.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PuestoMudanza")]
	public partial class PuestoMudanza : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single empty-name argument is reused for every PropertyChanging event, so listeners
		/// are not told which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _DetalleMudanzaID;
		
		private System.Nullable<int> _PuestoOriginalID;
		
		private System.Nullable<int> _PuestoNuevoID;
		
		private int _TipoEntradaNuevoID;
		
		private int _TipoEntradaViejoID;
		
		private int _TicketOriginalID;
		
		private int _TicketNuevoID;
		
		private EntityRef<DetalleMudanza> _DetalleMudanza;
		
		/// <summary>
		/// _Puesto backs the Puesto property and is tied to PuestoNuevoID. _Puesto1 backs Puesto1
		/// and is tied to PuestoOriginalID, so the numeric suffix does not mark the original.
		/// </summary>
		private EntityRef<Puesto> _Puesto;
		
		private EntityRef<Puesto> _Puesto1;
		
		private EntityRef<TipoEntrada> _TipoEntrada;
		
		#region Constructors
		public PuestoMudanza()
		{
			this._DetalleMudanza = default(EntityRef<DetalleMudanza>);
			this._Puesto = default(EntityRef<Puesto>);
			this._Puesto1 = default(EntityRef<Puesto>);
			this._TipoEntrada = default(EntityRef<TipoEntrada>);
			OnCreated();
		}
		#endregion
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnDetalleMudanzaIDChanging(int value);
		partial void OnDetalleMudanzaIDChanged();
		partial void OnPuestoOriginalIDChanging(System.Nullable<int> value);
		partial void OnPuestoOriginalIDChanged();
		partial void OnPuestoNuevoIDChanging(System.Nullable<int> value);
		partial void OnPuestoNuevoIDChanged();
		partial void OnTipoEntradaNuevoIDChanging(int value);
		partial void OnTipoEntradaNuevoIDChanged();
		partial void OnTipoEntradaViejoIDChanging(int value);
		partial void OnTipoEntradaViejoIDChanged();
		partial void OnTicketOriginalIDChanging(int value);
		partial void OnTicketOriginalIDChanged();
		partial void OnTicketNuevoIDChanging(int value);
		partial void OnTicketNuevoIDChanged();
		#endregion
		
		/// <summary>
		/// Identity key: the database assigns it on insert and it is read back into this property.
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
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DetalleMudanzaID", DbType="Int NOT NULL")]
		public int DetalleMudanzaID
		{
			get
			{
				return this._DetalleMudanzaID;
			}
			set
			{
				if ((this._DetalleMudanzaID != value))
				{
					// Once a DetalleMudanza object is loaded or assigned, the key can change only
					// through the DetalleMudanza setter, so this throws.
					if (this._DetalleMudanza.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDetalleMudanzaIDChanging(value);
					this.SendPropertyChanging();
					this._DetalleMudanzaID = value;
					this.SendPropertyChanged("DetalleMudanzaID");
					this.OnDetalleMudanzaIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuestoOriginalID", DbType="Int")]
		public System.Nullable<int> PuestoOriginalID
		{
			get
			{
				return this._PuestoOriginalID;
			}
			set
			{
				if ((this._PuestoOriginalID != value))
				{
					// Guarded by _Puesto1, not _Puesto, because Puesto1 is the reference whose key
					// is PuestoOriginalID.
					if (this._Puesto1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnPuestoOriginalIDChanging(value);
					this.SendPropertyChanging();
					this._PuestoOriginalID = value;
					this.SendPropertyChanged("PuestoOriginalID");
					this.OnPuestoOriginalIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuestoNuevoID", DbType="Int")]
		public System.Nullable<int> PuestoNuevoID
		{
			get
			{
				return this._PuestoNuevoID;
			}
			set
			{
				if ((this._PuestoNuevoID != value))
				{
					// Guarded by _Puesto, the reference whose key is PuestoNuevoID.
					if (this._Puesto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnPuestoNuevoIDChanging(value);
					this.SendPropertyChanging();
					this._PuestoNuevoID = value;
					this.SendPropertyChanged("PuestoNuevoID");
					this.OnPuestoNuevoIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoEntradaNuevoID", DbType="Int NOT NULL")]
		public int TipoEntradaNuevoID
		{
			get
			{
				return this._TipoEntradaNuevoID;
			}
			set
			{
				if ((this._TipoEntradaNuevoID != value))
				{
					if (this._TipoEntrada.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTipoEntradaNuevoIDChanging(value);
					this.SendPropertyChanging();
					this._TipoEntradaNuevoID = value;
					this.SendPropertyChanged("TipoEntradaNuevoID");
					this.OnTipoEntradaNuevoIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoEntradaViejoID", DbType="Int NOT NULL")]
		public int TipoEntradaViejoID
		{
			get
			{
				return this._TipoEntradaViejoID;
			}
			set
			{
				// No reference is mapped to this column, so there is no loaded-reference check and
				// any int can be written.
				if ((this._TipoEntradaViejoID != value))
				{
					this.OnTipoEntradaViejoIDChanging(value);
					this.SendPropertyChanging();
					this._TipoEntradaViejoID = value;
					this.SendPropertyChanged("TipoEntradaViejoID");
					this.OnTipoEntradaViejoIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketOriginalID", DbType="Int NOT NULL")]
		public int TicketOriginalID
		{
			get
			{
				return this._TicketOriginalID;
			}
			set
			{
				// A plain column with no mapped reference. Nothing here links it to a ticket row
				// or checks that the ID exists.
				if ((this._TicketOriginalID != value))
				{
					this.OnTicketOriginalIDChanging(value);
					this.SendPropertyChanging();
					this._TicketOriginalID = value;
					this.SendPropertyChanged("TicketOriginalID");
					this.OnTicketOriginalIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TicketNuevoID", DbType="Int NOT NULL")]
		public int TicketNuevoID
		{
			get
			{
				return this._TicketNuevoID;
			}
			set
			{
				if ((this._TicketNuevoID != value))
				{
					this.OnTicketNuevoIDChanging(value);
					this.SendPropertyChanging();
					this._TicketNuevoID = value;
					this.SendPropertyChanged("TicketNuevoID");
					this.OnTicketNuevoIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DetalleMudanza_PuestoMudanza", Storage="_DetalleMudanza", ThisKey="DetalleMudanzaID", OtherKey="ID", IsForeignKey=true)]
		public DetalleMudanza DetalleMudanza
		{
			get
			{
				return this._DetalleMudanza.Entity;
			}
			set
			{
				// Example: moving from DetalleMudanza D1 to D2 clears the reference, removes this
				// row from D1.PuestoMudanzas, stores D2, adds this row to D2.PuestoMudanzas and
				// writes D2.ID straight into the key field. Because the write skips the
				// DetalleMudanzaID setter, it raises no DetalleMudanzaID event and never throws.
				DetalleMudanza previousValue = this._DetalleMudanza.Entity;
				if (((previousValue != value) 
							|| (this._DetalleMudanza.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._DetalleMudanza.Entity = null;
						previousValue.PuestoMudanzas.Remove(this);
					}
					this._DetalleMudanza.Entity = value;
					if ((value != null))
					{
						value.PuestoMudanzas.Add(this);
						this._DetalleMudanzaID = value.ID;
					}
					else
					{
						this._DetalleMudanzaID = default(int);
					}
					this.SendPropertyChanged("DetalleMudanza");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_PuestoMudanza", Storage="_Puesto", ThisKey="PuestoNuevoID", OtherKey="ID", IsForeignKey=true)]
		public Puesto Puesto
		{
			get
			{
				return this._Puesto.Entity;
			}
			set
			{
				Puesto previousValue = this._Puesto.Entity;
				if (((previousValue != value) 
							|| (this._Puesto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Puesto.Entity = null;
						previousValue.PuestoMudanzas.Remove(this);
					}
					this._Puesto.Entity = value;
					if ((value != null))
					{
						value.PuestoMudanzas.Add(this);
						// Copies the new Puesto's ID into the nullable key. Clearing sets it to
						// null rather than 0, since both Puesto key columns allow NULL.
						this._PuestoNuevoID = value.ID;
					}
					else
					{
						this._PuestoNuevoID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Puesto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_PuestoMudanza1", Storage="_Puesto1", ThisKey="PuestoOriginalID", OtherKey="ID", IsForeignKey=true)]
		public Puesto Puesto1
		{
			get
			{
				return this._Puesto1.Entity;
			}
			set
			{
				// Unlike the other reference setters, this one compares only the stored entity and
				// touches no collection on the Puesto side. It also does nothing when an
				// unassigned reference is set to null. Otherwise it swaps the reference and copies
				// the ID into PuestoOriginalID, or null when cleared.
				if ((this._Puesto1.Entity != value))
				{
					this.SendPropertyChanging();
					this._Puesto1.Entity = value;
					if ((value != null))
					{
						this._PuestoOriginalID = value.ID;
					}
					else
					{
						this._PuestoOriginalID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Puesto1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoEntrada_PuestoMudanza", Storage="_TipoEntrada", ThisKey="TipoEntradaNuevoID", OtherKey="ID", IsForeignKey=true)]
		public TipoEntrada TipoEntrada
		{
			get
			{
				return this._TipoEntrada.Entity;
			}
			set
			{
				// Same sequence as DetalleMudanza, moving this row between the PuestoMudanzas
				// collections of the old and new TipoEntrada. Only the new type has a reference;
				// the old type exists here only as TipoEntradaViejoID.
				TipoEntrada previousValue = this._TipoEntrada.Entity;
				if (((previousValue != value) 
							|| (this._TipoEntrada.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TipoEntrada.Entity = null;
						previousValue.PuestoMudanzas.Remove(this);
					}
					this._TipoEntrada.Entity = value;
					if ((value != null))
					{
						value.PuestoMudanzas.Add(this);
						this._TipoEntradaNuevoID = value.ID;
					}
					else
					{
						// TipoEntradaNuevoID is not nullable, so clearing the reference falls back
						// to 0.
						this._TipoEntradaNuevoID = default(int);
					}
					this.SendPropertyChanged("TipoEntrada");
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
	}
}
#pragma warning restore 1591
