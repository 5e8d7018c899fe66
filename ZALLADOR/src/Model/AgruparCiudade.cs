/*
 * Maps rows of dbo.AgruparCiudades for LINQ to SQL and links each row to a CiudadRecinto. Every
 * setter raises PropertyChanging before a real change and PropertyChanged after it, which lets the
 * DataContext track edits. The association setter keeps the parent's collection, the reference and
 * the AgrupaciondeCiudad key in step.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgruparCiudades")]
	public class AgruparCiudade : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared empty-name argument object is reused for every PropertyChanging event,
		/// avoiding an allocation on each change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _AgrupaciondeCiudad;
		
		private int _CiudadRecintoID;
		
		/// <summary>
		/// Holds the related CiudadRecinto. LINQ to SQL can load it on first access when loading is
		/// deferred.
		/// </summary>
		private EntityRef<CiudadRecinto> _CiudadRecinto;
		
		public AgruparCiudade()
		{
			this._CiudadRecinto = default(EntityRef<CiudadRecinto>);
		}
		
		/// <summary>
		/// The database generates the identity value, and AutoSync.OnInsert reads it back into ID
		/// after the insert.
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
				// Assigning an equal value raises no events, so the context is not told of a
				// change.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgrupaciondeCiudad", DbType="Int NOT NULL")]
		public int AgrupaciondeCiudad
		{
			get
			{
				return this._AgrupaciondeCiudad;
			}
			set
			{
				if ((this._AgrupaciondeCiudad != value))
				{
					// Once CiudadRecinto has been loaded or assigned, this key can change only
					// through that property. Setting the key directly then throws, so the key and
					// the entity never disagree.
					if (this._CiudadRecinto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgrupaciondeCiudad = value;
					this.SendPropertyChanged("AgrupaciondeCiudad");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CiudadRecintoID", DbType="Int NOT NULL")]
		public int CiudadRecintoID
		{
			get
			{
				return this._CiudadRecintoID;
			}
			set
			{
				if ((this._CiudadRecintoID != value))
				{
					this.SendPropertyChanging();
					this._CiudadRecintoID = value;
					this.SendPropertyChanged("CiudadRecintoID");
				}
			}
		}
		
		/// <summary>
		/// The link uses AgrupaciondeCiudad as its key. CiudadRecintoID is a plain column with no
		/// association here.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CiudadRecinto_AgruparCiudade", Storage="_CiudadRecinto", ThisKey="AgrupaciondeCiudad", OtherKey="ID", IsForeignKey=true)]
		public CiudadRecinto CiudadRecinto
		{
			get
			{
				return this._CiudadRecinto.Entity;
			}
			set
			{
				CiudadRecinto previousValue = this._CiudadRecinto.Entity;
				// The body also runs when nothing has been loaded or assigned yet, so the first
				// assignment is always recorded, even of null.
				if (((previousValue != value) 
							|| (this._CiudadRecinto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. If the parent's collection sets
						// this property back to null in response, the setter then sees no change
						// and does not run again.
						this._CiudadRecinto.Entity = null;
						previousValue.AgruparCiudades.Remove(this);
					}
					this._CiudadRecinto.Entity = value;
					if ((value != null))
					{
						value.AgruparCiudades.Add(this);
						// The key is copied from the new parent; assigning null resets it to 0.
						this._AgrupaciondeCiudad = value.ID;
					}
					else
					{
						this._AgrupaciondeCiudad = default(int);
					}
					this.SendPropertyChanged("CiudadRecinto");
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
