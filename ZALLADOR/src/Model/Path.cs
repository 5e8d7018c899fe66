/*
 * Maps the dbo.Path table to a tracked entity with an identity key, a Path text column exposed as
 * Path1, and a foreign key MapaID that points to a mapa row. Each setter raises PropertyChanging
 * before the write and PropertyChanged after it, so a LINQ to SQL DataContext can keep the
 * original values and mark the row for update. The mapa property and MapaID are kept in step.
 * Assigning mapa rewrites MapaID and updates the Paths collection on both the old parent and the
 * new one.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Path")]
	public class Path : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed for every PropertyChanging
		/// event, which avoids an allocation per call. Listeners learn only that some property is
		/// about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _MapaID;
		
		private string _Path1;
		
		/// <summary>
		/// Starts with no loaded or assigned value. Once mapa is loaded or set, MapaID can no
		/// longer be changed directly.
		/// </summary>
		private EntityRef<mapa> _mapa;
		
		public Path()
		{
			this._mapa = default(EntityRef<mapa>);
		}
		
		/// <summary>
		/// IsDbGenerated together with AutoSync.OnInsert means the database assigns ID on insert
		/// and the new value is read back into _ID after SubmitChanges.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MapaID", DbType="Int NOT NULL")]
		public int MapaID
		{
			get
			{
				return this._MapaID;
			}
			set
			{
				if ((this._MapaID != value))
				{
					// Changing the key while the related mapa is loaded or assigned would leave
					// the key and the reference disagreeing, so the setter throws. Change the mapa
					// property instead.
					if (this._mapa.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MapaID = value;
					this.SendPropertyChanged("MapaID");
				}
			}
		}
		
		/// <summary>
		/// Name="Path" binds the database column Path to the property Path1, because a C# member
		/// cannot share its enclosing class's name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Path", Storage="_Path1", DbType="VarChar(MAX)")]
		public string Path1
		{
			get
			{
				return this._Path1;
			}
			set
			{
				if ((this._Path1 != value))
				{
					this.SendPropertyChanging();
					this._Path1 = value;
					this.SendPropertyChanged("Path1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="mapa_Path", Storage="_mapa", ThisKey="MapaID", OtherKey="ID", IsForeignKey=true)]
		public mapa mapa
		{
			get
			{
				return this._mapa.Entity;
			}
			set
			{
				mapa previousValue = this._mapa.Entity;
				// The second condition lets the first assignment through even when the value
				// equals the current Entity. For example, setting null on a fresh Path still
				// enters this block, records null as assigned and sets MapaID to 0.
				if (((previousValue != value) 
							|| (this._mapa.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared first, so this entity already reports no mapa
						// by the time previousValue.Paths.Remove(this) runs.
						this._mapa.Entity = null;
						previousValue.Paths.Remove(this);
					}
					this._mapa.Entity = value;
					if ((value != null))
					{
						value.Paths.Add(this);
						// Writes the field rather than the MapaID property, because that setter
						// would throw now that the reference is assigned.
						this._MapaID = value.ID;
					}
					else
					{
						// Detaching resets the key to 0, the default for this NOT NULL int column.
						this._MapaID = default(int);
					}
					this.SendPropertyChanged("mapa");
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
