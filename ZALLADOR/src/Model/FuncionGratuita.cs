/*
 * Maps the dbo.FuncionGratuita table through LINQ to SQL and links each row to one Recinto and one
 * TimeZone. Each link is held twice: as a key column (RecintoID, TimeZoneID) and as an EntityRef
 * holding the related object. The association setters keep the two in step and also add or remove
 * this row in the other side's FuncionGratuitas collection. Once a related object has been loaded
 * or assigned, its key can only change by assigning a new object, because the key setters throw.
 * Plain columns just raise PropertyChanging and PropertyChanged when their value differs.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FuncionGratuita")]
	public class FuncionGratuita : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _RecintoID;
		
		private string _TimeZoneID;
		
		private int _CantidadDeTickets;
		
		private int _EventoGratuitoID;
		
		private System.DateTime _Fecha;
		
		private int _ID;
		
		private EntityRef<Recinto> _Recinto;
		
		private EntityRef<TimeZone> _TimeZone;
		
		public FuncionGratuita()
		{
			// A default EntityRef has no loaded or assigned value, which is what lets the key
			// setters accept changes until an object is attached.
			this._Recinto = default(EntityRef<Recinto>);
			this._TimeZone = default(EntityRef<TimeZone>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecintoID", DbType="Int NOT NULL")]
		public int RecintoID
		{
			get
			{
				return this._RecintoID;
			}
			set
			{
				if ((this._RecintoID != value))
				{
					// Once Recinto has been loaded or assigned, changing only the key would make
					// the key and the object disagree, so this throws. Assign Recinto instead.
					if (this._Recinto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RecintoID = value;
					this.SendPropertyChanged("RecintoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeZoneID", DbType="VarChar(10)")]
		public string TimeZoneID
		{
			get
			{
				return this._TimeZoneID;
			}
			set
			{
				// TimeZoneID is a nullable varchar(10) key under the same rule: after TimeZone is
				// loaded or assigned, only assigning TimeZone can change it.
				if ((this._TimeZoneID != value))
				{
					if (this._TimeZone.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TimeZoneID = value;
					this.SendPropertyChanged("TimeZoneID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadDeTickets", DbType="Int NOT NULL")]
		public int CantidadDeTickets
		{
			get
			{
				return this._CantidadDeTickets;
			}
			set
			{
				if ((this._CantidadDeTickets != value))
				{
					this.SendPropertyChanging();
					this._CantidadDeTickets = value;
					this.SendPropertyChanged("CantidadDeTickets");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventoGratuitoID", DbType="Int NOT NULL")]
		public int EventoGratuitoID
		{
			get
			{
				return this._EventoGratuitoID;
			}
			set
			{
				if ((this._EventoGratuitoID != value))
				{
					this.SendPropertyChanging();
					this._EventoGratuitoID = value;
					this.SendPropertyChanged("EventoGratuitoID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Recinto_FuncionGratuita", Storage="_Recinto", ThisKey="RecintoID", OtherKey="ID", IsForeignKey=true)]
		public Recinto Recinto
		{
			get
			{
				return this._Recinto.Entity;
			}
			set
			{
				Recinto previousValue = this._Recinto.Entity;
				// The second condition lets the setter run even when the value equals the current
				// one, as long as nothing was loaded or assigned yet. This means the first
				// assignment always records the link.
				if (((previousValue != value) 
							|| (this._Recinto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this row is taken out of the old
						// Recinto's list. If that removal calls back into this setter with null,
						// the check above finds no change and does not recurse.
						this._Recinto.Entity = null;
						previousValue.FuncionGratuitas.Remove(this);
					}
					this._Recinto.Entity = value;
					if ((value != null))
					{
						value.FuncionGratuitas.Add(this);
						// The key is copied from the object straight into the field, skipping the
						// RecintoID setter and its check. For example, assigning a Recinto whose
						// ID is 7 sets RecintoID to 7.
						this._RecintoID = value.ID;
					}
					else
					{
						// Clearing Recinto sets RecintoID to 0, a value the NOT NULL column still
						// accepts.
						this._RecintoID = default(int);
					}
					this.SendPropertyChanged("Recinto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TimeZone_FuncionGratuita", Storage="_TimeZone", ThisKey="TimeZoneID", OtherKey="ID", IsForeignKey=true)]
		public TimeZone TimeZone
		{
			get
			{
				return this._TimeZone.Entity;
			}
			set
			{
				TimeZone previousValue = this._TimeZone.Entity;
				if (((previousValue != value) 
							|| (this._TimeZone.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TimeZone.Entity = null;
						previousValue.FuncionGratuitas.Remove(this);
					}
					this._TimeZone.Entity = value;
					if ((value != null))
					{
						value.FuncionGratuitas.Add(this);
						this._TimeZoneID = value.ID;
					}
					else
					{
						// Clearing TimeZone sets TimeZoneID to null, the string default, which the
						// nullable column allows.
						this._TimeZoneID = default(string);
					}
					this.SendPropertyChanged("TimeZone");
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
