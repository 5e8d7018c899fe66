/*
 * Maps dbo.ReimpresionSolicitud rows holding FacturaID, UsuarioID, an optional
 * AutorizadoUsuarioID, an Observacion text, a Fecha and a Status. Only StatusID is backed by an
 * association. The Status setter keeps StatusID and the reference together and moves this object
 * between Status.ReimpresionSolicituds collections. FacturaID, UsuarioID and AutorizadoUsuarioID
 * are plain columns that can be set at any time. Every setter raises PropertyChanging before and
 * PropertyChanged after each real change, so a DataContext can track edits.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ReimpresionSolicitud")]
	public class ReimpresionSolicitud : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _StatusID;
		
		private int _FacturaID;
		
		private System.DateTime _Fecha;
		
		private int _ID;
		
		private string _Observacion;
		
		private int _UsuarioID;
		
		private System.Nullable<int> _AutorizadoUsuarioID;
		
		/// <summary>
		/// Starts empty. It is filled either by LINQ to SQL loading the Status row for StatusID or
		/// by assignment through Status.
		/// </summary>
		private EntityRef<Status> _Status;
		
		public ReimpresionSolicitud()
		{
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
					// Throws once Status is loaded or assigned, even for a new value that would
					// match a real Status. Change Status instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaID", DbType="Int NOT NULL")]
		public int FacturaID
		{
			get
			{
				return this._FacturaID;
			}
			set
			{
				// No association guards this key, so it can change at any time without an
				// exception.
				if ((this._FacturaID != value))
				{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Observacion", DbType="VarChar(MAX)")]
		public string Observacion
		{
			get
			{
				return this._Observacion;
			}
			set
			{
				if ((this._Observacion != value))
				{
					this.SendPropertyChanging();
					this._Observacion = value;
					this.SendPropertyChanged("Observacion");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutorizadoUsuarioID", DbType="Int")]
		public System.Nullable<int> AutorizadoUsuarioID
		{
			get
			{
				return this._AutorizadoUsuarioID;
			}
			set
			{
				// Null and null compare equal here, so clearing an already empty value raises
				// nothing.
				if ((this._AutorizadoUsuarioID != value))
				{
					this.SendPropertyChanging();
					this._AutorizadoUsuarioID = value;
					this.SendPropertyChanged("AutorizadoUsuarioID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ReimpresionSolicitud", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// The second test lets a first assignment run even when it matches the current
				// value, which marks the reference as assigned and syncs StatusID.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old parent's Remove, so a callback
						// that re-enters this setter finds no change left to make.
						this._Status.Entity = null;
						previousValue.ReimpresionSolicituds.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.ReimpresionSolicituds.Add(this);
						// For example, a Status with ID 4 makes StatusID 4. Assigning null resets
						// it to 0 rather than leaving the old key.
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
	}
}
