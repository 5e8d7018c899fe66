/*
 * Maps a row of dbo.Devolucion for LINQ to SQL: an amount, dates, flags and a user, tied to one
 * Factura and one Status. Every scalar column follows one pattern. Its setter does nothing when
 * the value is unchanged; otherwise it raises PropertyChanging, writes the field, then raises
 * PropertyChanged. The foreign keys StatusID and FacturaID are kept consistent with the Status and
 * Factura references. Once a reference is loaded or assigned, its key may only change through the
 * reference, whose setter writes the key field directly.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Devolucion")]
	public class Devolucion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Reused for every changing notification, and its empty property name means listeners are
		/// not told which member is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _StatusID;
		
		private bool _AutorizacionTaquilla;
		
		private System.Nullable<int> _CierreID;
		
		private string _Descripcion;
		
		private int _FacturaID;
		
		private System.DateTime _Fecha;
		
		private System.Nullable<System.DateTime> _FechaImpresion;
		
		private int _ID;
		
		private bool _Impresa;
		
		private decimal _Monto;
		
		private int _UsuarioID;
		
		/// <summary>
		/// Deferred references to the related rows; until one is loaded or assigned, only its key
		/// field holds the link.
		/// </summary>
		private EntityRef<Status> _Status;
		
		private EntityRef<Factura> _Factura;
		
		public Devolucion()
		{
			// Both references start with nothing loaded or assigned, so the key setters accept
			// changes until a reference is touched.
			this._Status = default(EntityRef<Status>);
			this._Factura = default(EntityRef<Factura>);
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
					// Once the Status reference is loaded or assigned, changing the key alone
					// would point it at a different row than the reference, so the change is
					// refused with an exception; set Status instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutorizacionTaquilla", DbType="Bit NOT NULL")]
		public bool AutorizacionTaquilla
		{
			get
			{
				return this._AutorizacionTaquilla;
			}
			set
			{
				if ((this._AutorizacionTaquilla != value))
				{
					this.SendPropertyChanging();
					this._AutorizacionTaquilla = value;
					this.SendPropertyChanged("AutorizacionTaquilla");
				}
			}
		}
		
		/// <summary>
		/// Nullable column: going from a value to null, or the reverse, counts as a change and
		/// raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CierreID", DbType="Int")]
		public System.Nullable<int> CierreID
		{
			get
			{
				return this._CierreID;
			}
			set
			{
				if ((this._CierreID != value))
				{
					this.SendPropertyChanging();
					this._CierreID = value;
					this.SendPropertyChanged("CierreID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(MAX)")]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				if ((this._Descripcion != value))
				{
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaID", DbType="Int NOT NULL")]
		public int FacturaID
		{
			get
			{
				return this._FacturaID;
			}
			set
			{
				if ((this._FacturaID != value))
				{
					if (this._Factura.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FacturaID = value;
					this.SendPropertyChanged("FacturaID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaImpresion", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaImpresion
		{
			get
			{
				return this._FechaImpresion;
			}
			set
			{
				if ((this._FechaImpresion != value))
				{
					this.SendPropertyChanging();
					this._FechaImpresion = value;
					this.SendPropertyChanged("FechaImpresion");
				}
			}
		}
		
		/// <summary>
		/// The database fills this identity value on insert, and AutoSync.OnInsert copies it back
		/// into the field afterwards, so a new object shows zero here until it is submitted.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Impresa", DbType="Bit NOT NULL")]
		public bool Impresa
		{
			get
			{
				return this._Impresa;
			}
			set
			{
				if ((this._Impresa != value))
				{
					this.SendPropertyChanging();
					this._Impresa = value;
					this.SendPropertyChanged("Impresa");
				}
			}
		}
		
		/// <summary>
		/// Stored as Decimal(18,2), so the column keeps two places after the point.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Decimal(18,2) NOT NULL")]
		public decimal Monto
		{
			get
			{
				return this._Monto;
			}
			set
			{
				if ((this._Monto != value))
				{
					this.SendPropertyChanging();
					this._Monto = value;
					this.SendPropertyChanged("Monto");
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
					this.SendPropertyChanging();
					this._UsuarioID = value;
					this.SendPropertyChanged("UsuarioID");
				}
			}
		}
		
		/// <summary>
		/// Keeps both sides in step. The old Status loses this object from its Devolucions and the
		/// new one gains it. The StatusID field is written directly, which skips the guard in the
		/// StatusID setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Devolucion", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// The second test lets an assignment through when the reference was never loaded
				// or assigned, so even setting the current value marks it as assigned.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if Remove calls back into
						// this setter with null it finds no change and stops instead of looping.
						this._Status.Entity = null;
						previousValue.Devolucions.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Devolucions.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						// Clearing the reference resets the key to zero rather than leaving the
						// old row's ID.
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_Devolucion", Storage="_Factura", ThisKey="FacturaID", OtherKey="ID", IsForeignKey=true)]
		public Factura Factura
		{
			get
			{
				return this._Factura.Entity;
			}
			set
			{
				Factura previousValue = this._Factura.Entity;
				if (((previousValue != value) 
							|| (this._Factura.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Unlike Status, no collection on the Factura side is touched; only the
					// reference and the FacturaID field change.
					this._Factura.Entity = value;
					if ((value != null))
					{
						this._FacturaID = value.ID;
					}
					else
					{
						this._FacturaID = default(int);
					}
					this.SendPropertyChanged("Factura");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before the field is written, so a listening change tracker can record the
		/// original values first.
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
