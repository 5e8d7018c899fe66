/*
 * Maps dbo.ReporteIntranet rows with Carpeta, Nombre and Descripcion text, a Fecha timestamp and a
 * Status. The key column is spelled Statusid, and the association's ThisKey uses the same
 * spelling, so the two stay bound. The Status setter copies the parent's ID into Statusid and
 * moves this object between Status.ReporteIntranets collections. Once the reference is loaded or
 * assigned, Statusid can no longer be changed directly.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ReporteIntranet")]
	public class ReporteIntranet : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// This key is mirrored by _Status. The Status setter writes it directly, which bypasses
		/// the guard in Statusid.
		/// </summary>
		private int _Statusid;
		
		private string _Carpeta;
		
		private string _Descripcion;
		
		private System.DateTime _Fecha;
		
		private int _ID;
		
		private string _Nombre;
		
		private EntityRef<Status> _Status;
		
		public ReporteIntranet()
		{
			this._Status = default(EntityRef<Status>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Statusid", DbType="Int NOT NULL")]
		public int Statusid
		{
			get
			{
				return this._Statusid;
			}
			set
			{
				if ((this._Statusid != value))
				{
					// A loaded or assigned Status makes a differing key throw
					// ForeignKeyReferenceAlreadyHasValueException before any event fires.
					if (this._Status.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._Statusid = value;
					this.SendPropertyChanged("Statusid");
				}
			}
		}
		
		/// <summary>
		/// The text columns map to VarChar(MAX) and may be null. Their setters accept null and
		/// compare by content.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Carpeta", DbType="VarChar(MAX)")]
		public string Carpeta
		{
			get
			{
				return this._Carpeta;
			}
			set
			{
				if ((this._Carpeta != value))
				{
					this.SendPropertyChanging();
					this._Carpeta = value;
					this.SendPropertyChanged("Carpeta");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		public System.DateTime Fecha
		{
			get
			{
				return this._Fecha;
			}
			set
			{
				// Compared by ticks, so differences in Kind alone do not count as a change.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ReporteIntranet", Storage="_Status", ThisKey="Statusid", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				// Runs on a real change or on a first assignment. After that, reassigning the same
				// Status does nothing.
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared first, so a re-entrant call triggered by the
						// old parent's Remove sees null and stops.
						this._Status.Entity = null;
						previousValue.ReporteIntranets.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.ReporteIntranets.Add(this);
						// For example, a Status with ID 2 makes Statusid 2, while null makes it 0.
						this._Statusid = value.ID;
					}
					else
					{
						this._Statusid = default(int);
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
		
		/// <summary>
		/// Allocates named args per call, while the changing event reuses one unnamed instance.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
