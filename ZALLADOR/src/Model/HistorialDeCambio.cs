/*
 * Maps dbo.HistorialDeCambios rows for LINQ to SQL. Each row has four required VarChar(50) texts,
 * a TablaRegistrioID, a Fecha, and two required foreign keys, UsuarioID and StatusID, each paired
 * with an EntityRef. The reference setters move the row between the parents' HistorialDeCambios
 * sets and write the key fields directly. The key setters refuse changes once their reference is
 * loaded or assigned. Every setter raises PropertyChanging and PropertyChanged around the write
 * and skips unchanged values.
 */
#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.HistorialDeCambios")]
	public class HistorialDeCambio : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _UsuarioID;
		
		private string _Tabla;
		
		private string _Campo;
		
		private string _DatoAnterior;
		
		private string _DatoNuevo;
		
		private int _TablaRegistrioID;
		
		private System.DateTime _Fecha;
		
		private int _StatusID;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Usuario> _Usuario;
		
		/// <summary>
		/// Both references start empty, so UsuarioID and StatusID can be set directly until a
		/// Usuario or Status is loaded or assigned.
		/// </summary>
		public HistorialDeCambio()
		{
			this._Status = default(EntityRef<Status>);
			this._Usuario = default(EntityRef<Usuario>);
		}
		
		/// <summary>
		/// Identity key: the database assigns it on insert, and AutoSync.OnInsert reads it back
		/// into _ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int NOT NULL")]
		[DebuggerNonUserCode()]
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
					// After the Usuario reference has been loaded or assigned, a different
					// UsuarioID throws ForeignKeyReferenceAlreadyHasValueException; the row must
					// be moved by setting Usuario instead.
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
		
		/// <summary>
		/// CanBeNull=false and the VarChar(50) size are mapping rules only; this setter checks
		/// neither and stores whatever string it receives, null included.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tabla", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[DebuggerNonUserCode()]
		public string Tabla
		{
			get
			{
				return this._Tabla;
			}
			set
			{
				if ((this._Tabla != value))
				{
					this.SendPropertyChanging();
					this._Tabla = value;
					this.SendPropertyChanged("Tabla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Campo", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[DebuggerNonUserCode()]
		public string Campo
		{
			get
			{
				return this._Campo;
			}
			set
			{
				if ((this._Campo != value))
				{
					this.SendPropertyChanging();
					this._Campo = value;
					this.SendPropertyChanged("Campo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatoAnterior", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[DebuggerNonUserCode()]
		public string DatoAnterior
		{
			get
			{
				return this._DatoAnterior;
			}
			set
			{
				if ((this._DatoAnterior != value))
				{
					this.SendPropertyChanging();
					this._DatoAnterior = value;
					this.SendPropertyChanged("DatoAnterior");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatoNuevo", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[DebuggerNonUserCode()]
		public string DatoNuevo
		{
			get
			{
				return this._DatoNuevo;
			}
			set
			{
				if ((this._DatoNuevo != value))
				{
					this.SendPropertyChanging();
					this._DatoNuevo = value;
					this.SendPropertyChanged("DatoNuevo");
				}
			}
		}
		
		/// <summary>
		/// TablaRegistrioID has no association, so unlike UsuarioID and StatusID its setter has no
		/// reference check and accepts any int.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TablaRegistrioID", DbType="Int NOT NULL")]
		[DebuggerNonUserCode()]
		public int TablaRegistrioID
		{
			get
			{
				return this._TablaRegistrioID;
			}
			set
			{
				if ((this._TablaRegistrioID != value))
				{
					this.SendPropertyChanging();
					this._TablaRegistrioID = value;
					this.SendPropertyChanged("TablaRegistrioID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int NOT NULL")]
		[DebuggerNonUserCode()]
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
					// Same rule as UsuarioID: once Status is loaded or assigned, the key changes
					// only through the Status property.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_HistorialDeCambio", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Proceeds when the Status differs or the reference was never loaded or assigned,
				// so the first assignment always runs, even if it repeats the current value.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The old reference is cleared before Remove and the new one stored before
						// Add. Any callback on the Status side that assigns this property back
						// therefore sees no change and stops.
						this._Status.Entity = null;
						previousValue.HistorialDeCambios.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.HistorialDeCambios.Add(this);
						// Written to the field rather than through StatusID, whose setter would
						// throw now that the reference is assigned. For example, a Status with ID
						// 3 leaves StatusID at 3, and assigning null leaves 0.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_HistorialDeCambio", Storage="_Usuario", ThisKey="UsuarioID", OtherKey="ID", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public Usuario Usuario
		{
			get
			{
				return this._Usuario.Entity;
			}
			set
			{
				Usuario previousValue = this._Usuario.Entity;
				// Same order as Status: detach from the previous Usuario's HistorialDeCambios,
				// store, attach to the new one, then copy its ID into _UsuarioID, or 0 when
				// cleared. No separate UsuarioID change event is raised.
				if (((previousValue != value) 
							|| (this._Usuario.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Usuario.Entity = null;
						previousValue.HistorialDeCambios.Remove(this);
					}
					this._Usuario.Entity = value;
					if ((value != null))
					{
						value.HistorialDeCambios.Add(this);
						this._UsuarioID = value.ID;
					}
					else
					{
						this._UsuarioID = default(int);
					}
					this.SendPropertyChanged("Usuario");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		#pragma warning disable 1591

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected virtual void SendPropertyChanged(String propertyName)
		{
			// Unlike the changing event, each call allocates fresh arguments that name the
			// property that changed.
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
