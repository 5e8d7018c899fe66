/*
 * Maps dbo.TipoPago rows: an identity key, a required status, two text names, and two child
 * collections, Pagos and TipoPagoPais, both joined on TipoPagoID. Each child set has attach and
 * detach callbacks that point the child's TipoPago reference at this instance or clear it. Adding
 * to or removing from a set therefore also updates the child. The Status setter does the same for
 * the status's TipoPagos collection. StatusID may be written directly only while no Status
 * reference is loaded or assigned.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TipoPago")]
	public class TipoPago : INotifyPropertyChanging, INotifyPropertyChanged
	{
		// Pago con tarjeta de crédito: el pago total (TipoPagoID 1) que registran las pasarelas.
		public const int CreditCard = 1;
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _StatusID;
		
		private int _ID;
		
		private string _Nombre;
		
		private string _NombreEspanol;
		
		private EntitySet<Pago> _Pagos;
		
		private EntitySet<TipoPagoPai> _TipoPagoPais;
		
		private EntityRef<Status> _Status;
		
		public TipoPago()
		{
			// Both sets are created up front, so Pagos and TipoPagoPais are never null, even
			// before anything has been loaded into them.
			this._Pagos = new EntitySet<Pago>(new Action<Pago>(this.attach_Pagos), new Action<Pago>(this.detach_Pagos));
			this._TipoPagoPais = new EntitySet<TipoPagoPai>(new Action<TipoPagoPai>(this.attach_TipoPagoPais), new Action<TipoPagoPai>(this.detach_TipoPagoPais));
			this._Status = default(EntityRef<Status>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(MAX)")]
		public string Nombre
		{
			get
			{
				return this._Nombre;
			}
			set
			{
				// String inequality compares by value, so assigning equal text raises no events
				// and marks nothing as changed.
				if ((this._Nombre != value))
				{
					this.SendPropertyChanging();
					this._Nombre = value;
					this.SendPropertyChanged("Nombre");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreEspanol", DbType="VarChar(MAX)")]
		public string NombreEspanol
		{
			get
			{
				return this._NombreEspanol;
			}
			set
			{
				if ((this._NombreEspanol != value))
				{
					this.SendPropertyChanging();
					this._NombreEspanol = value;
					this.SendPropertyChanged("NombreEspanol");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoPago_Pago", Storage="_Pagos", ThisKey="ID", OtherKey="TipoPagoID")]
		public EntitySet<Pago> Pagos
		{
			get
			{
				return this._Pagos;
			}
			set
			{
				this._Pagos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoPago_TipoPagoPai", Storage="_TipoPagoPais", ThisKey="ID", OtherKey="TipoPagoID")]
		public EntitySet<TipoPagoPai> TipoPagoPais
		{
			get
			{
				return this._TipoPagoPais;
			}
			set
			{
				this._TipoPagoPais.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_TipoPago", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Proceeds when the status differs or the reference was never set. Reassigning the
				// current, already-set status does nothing.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the object leaves the old status's
						// collection. The detach callback's re-entrant null assignment then finds
						// nothing to do.
						this._Status.Entity = null;
						previousValue.TipoPagos.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.TipoPagos.Add(this);
						// Example: moving to a Status with ID 3 writes StatusID 3 through the
						// field. This bypasses the guarded StatusID setter, which would throw at
						// this point.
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
		/// Each callback raises PropertyChanging on this instance before touching the child, so
		/// this side is also reported as changing.
		/// </summary>
		private void attach_Pagos(Pago entity)
		{
			this.SendPropertyChanging();
			entity.TipoPago = this;
		}
		
		private void detach_Pagos(Pago entity)
		{
			this.SendPropertyChanging();
			entity.TipoPago = null;
		}
		
		private void attach_TipoPagoPais(TipoPagoPai entity)
		{
			this.SendPropertyChanging();
			entity.TipoPago = this;
		}
		
		private void detach_TipoPagoPais(TipoPagoPai entity)
		{
			this.SendPropertyChanging();
			entity.TipoPago = null;
		}
	}
}
