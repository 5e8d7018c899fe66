/*
 * Maps dbo.Reimpresion rows, each tied to one FacturaFuncion through FacturaID and to one Usuario
 * through UsuarioID, with a set of TicketReimpreso children. Each of the two foreign keys pairs an
 * int column with an EntityRef, and the association setters copy the parent's ID into the key. The
 * two pairings behave differently. Assigning FacturaFuncion also moves this object between
 * FacturaFuncion.Reimpresions collections, while assigning Usuario records only the reference and
 * the key. AsignadoUsuarioID is a separate nullable column with no association here.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Reimpresion")]
	public class Reimpresion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FacturaID;
		
		private System.Nullable<int> _AsignadoUsuarioID;
		
		private System.DateTime _Fecha;
		
		private System.Nullable<System.DateTime> _FechaImpresion;
		
		private int _ID;
		
		private string _Observaciones;
		
		private int _UsuarioID;
		
		private EntitySet<TicketReimpreso> _TicketReimpresos;
		
		private EntityRef<FacturaFuncion> _FacturaFuncion;
		
		private EntityRef<Usuario> _Usuario;
		
		public Reimpresion()
		{
			// Created without attach or detach callbacks. Adding or removing a TicketReimpreso
			// here changes only this collection and sets nothing on the ticket itself.
			this._TicketReimpresos = new EntitySet<TicketReimpreso>();
			this._FacturaFuncion = default(EntityRef<FacturaFuncion>);
			this._Usuario = default(EntityRef<Usuario>);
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
					// A loaded or assigned FacturaFuncion makes a differing key throw before any
					// event fires. Set FacturaFuncion instead, so that key and reference stay
					// matched.
					if (this._FacturaFuncion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FacturaID = value;
					this.SendPropertyChanged("FacturaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AsignadoUsuarioID", DbType="Int")]
		public System.Nullable<int> AsignadoUsuarioID
		{
			get
			{
				return this._AsignadoUsuarioID;
			}
			set
			{
				// The lifted comparison treats null to null as no change and null to 5 as a
				// change.
				if ((this._AsignadoUsuarioID != value))
				{
					this.SendPropertyChanging();
					this._AsignadoUsuarioID = value;
					this.SendPropertyChanged("AsignadoUsuarioID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Observaciones", DbType="VarChar(MAX)")]
		public string Observaciones
		{
			get
			{
				return this._Observaciones;
			}
			set
			{
				if ((this._Observaciones != value))
				{
					this.SendPropertyChanging();
					this._Observaciones = value;
					this.SendPropertyChanged("Observaciones");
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
					// Same guard as FacturaID: once Usuario is loaded or assigned, only the
					// Usuario setter may change this key.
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
		/// Children are matched on ReimpresionID. The setter copies the given items into the
		/// existing set through Assign.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Reimpresion_TicketReimpreso", Storage="_TicketReimpresos", ThisKey="ID", OtherKey="ReimpresionID")]
		public EntitySet<TicketReimpreso> TicketReimpresos
		{
			get
			{
				return this._TicketReimpresos;
			}
			set
			{
				this._TicketReimpresos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FacturaFuncion_Reimpresion", Storage="_FacturaFuncion", ThisKey="FacturaID", OtherKey="ID", IsForeignKey=true)]
		public FacturaFuncion FacturaFuncion
		{
			get
			{
				return this._FacturaFuncion.Entity;
			}
			set
			{
				FacturaFuncion previousValue = this._FacturaFuncion.Entity;
				// The body runs when the reference changes or has never been loaded or assigned.
				// On a new object with no loader, assigning null therefore still sets FacturaID to
				// 0 and marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._FacturaFuncion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so any callback that re-enters
						// this setter with null sees no change and stops.
						this._FacturaFuncion.Entity = null;
						previousValue.Reimpresions.Remove(this);
					}
					this._FacturaFuncion.Entity = value;
					if ((value != null))
					{
						// This object joins the new parent's Reimpresions and takes its key. For
						// example, a FacturaFuncion with ID 12 makes FacturaID 12.
						value.Reimpresions.Add(this);
						this._FacturaID = value.ID;
					}
					else
					{
						this._FacturaID = default(int);
					}
					this.SendPropertyChanged("FacturaFuncion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Usuario_Reimpresion", Storage="_Usuario", ThisKey="UsuarioID", OtherKey="ID", IsForeignKey=true)]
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
					// Unlike FacturaFuncion, no collection on Usuario is updated; only the
					// reference and UsuarioID change. Assigning null resets the key to 0.
					this._Usuario.Entity = value;
					if ((value != null))
					{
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
