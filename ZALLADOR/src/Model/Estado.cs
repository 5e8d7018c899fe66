/*
 * Maps rows of dbo.Estado to objects that LINQ to SQL can query, track and save. Each column
 * property keeps its value in the private field named by its Column attribute. It raises
 * PropertyChanging before a write and PropertyChanged after it, which is how a DataContext learns
 * the object is dirty. The Pais reference and the PaisID column are kept in step, and the
 * CiudadRecintos set calls back on every add and remove so each child's Estado1 follows this
 * object.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Estado")]
	public class Estado : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging call, so
		/// nothing is allocated per change and listeners are not told which member is about to
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _PaisID;
		
		private string _Abreviacion;
		
		private string _Nombre;
		
		private EntitySet<CiudadRecinto> _CiudadRecintos;
		
		private EntityRef<Pais> _Pais;
		
		public Estado()
		{
			// The attach and detach callbacks run whenever a CiudadRecinto enters or leaves the
			// set, including through Assign.
			this._CiudadRecintos = new EntitySet<CiudadRecinto>(new Action<CiudadRecinto>(this.attach_CiudadRecintos), new Action<CiudadRecinto>(this.detach_CiudadRecintos));
			this._Pais = default(EntityRef<Pais>);
		}
		
		/// <summary>
		/// The database fills this identity column, and AutoSync.OnInsert copies the new value back
		/// into _ID after an insert, so an unsaved Estado reports 0.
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
					// PropertyChanging fires before the write, so a tracking listener can still
					// read the old value.
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int NOT NULL")]
		public int PaisID
		{
			get
			{
				return this._PaisID;
			}
			set
			{
				if ((this._PaisID != value))
				{
					// Once a Pais is loaded or assigned, the key belongs to that reference;
					// writing a different PaisID throws, and Pais must be set instead.
					if (this._Pais.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PaisID = value;
					this.SendPropertyChanged("PaisID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Abreviacion", DbType="VarChar(MAX)")]
		public string Abreviacion
		{
			get
			{
				return this._Abreviacion;
			}
			set
			{
				if ((this._Abreviacion != value))
				{
					this.SendPropertyChanging();
					this._Abreviacion = value;
					this.SendPropertyChanged("Abreviacion");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Estado_CiudadRecinto", Storage="_CiudadRecintos", ThisKey="ID", OtherKey="EstadoID")]
		public EntitySet<CiudadRecinto> CiudadRecintos
		{
			get
			{
				return this._CiudadRecintos;
			}
			set
			{
				this._CiudadRecintos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_Estado", Storage="_Pais", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
		public Pais Pais
		{
			get
			{
				return this._Pais.Entity;
			}
			set
			{
				Pais previousValue = this._Pais.Entity;
				// The second test lets the first assignment through even when old and new are both
				// null, so the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._Pais.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before removing this object from the old Pais
						// means any call back into this setter sees no change and returns.
						this._Pais.Entity = null;
						previousValue.Estados.Remove(this);
					}
					this._Pais.Entity = value;
					if ((value != null))
					{
						value.Estados.Add(this);
						this._PaisID = value.ID;
					}
					else
					{
						// Assigning null leaves PaisID at 0.
						this._PaisID = default(int);
					}
					this.SendPropertyChanged("Pais");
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
		
		private void attach_CiudadRecintos(CiudadRecinto entity)
		{
			this.SendPropertyChanging();
			// Sets the child's reference so both sides agree after an Add.
			entity.Estado1 = this;
		}
		
		private void detach_CiudadRecintos(CiudadRecinto entity)
		{
			this.SendPropertyChanging();
			entity.Estado1 = null;
		}
	}
}
