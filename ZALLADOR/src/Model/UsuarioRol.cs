/*
 * Maps dbo.UsuarioRol rows, which tie a UsuarioID to a Rol and carry a RolEditable flag. The class
 * keeps the RolID foreign key and the Rol reference consistent. The Rol setter is the path that
 * moves a row between roles: it updates its own key and the UsuarioRols collections on both the
 * old and the new Rol. Once the reference is loaded or assigned, RolID can no longer be set
 * directly.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UsuarioRol")]
	public class UsuarioRol : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _RolID;
		
		private bool _RolEditable;
		
		private int _UsuarioID;
		
		/// <summary>
		/// Deferred reference to the Rol row; its HasLoadedOrAssignedValue decides whether RolID
		/// may still be written directly.
		/// </summary>
		private EntityRef<Rol> _Rol;
		
		public UsuarioRol()
		{
			this._Rol = default(EntityRef<Rol>);
		}
		
		/// <summary>
		/// The database assigns ID on insert and AutoSync.OnInsert reads it back, so a new
		/// UsuarioRol reads 0 until it is submitted.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RolID", DbType="Int NOT NULL")]
		public int RolID
		{
			get
			{
				return this._RolID;
			}
			set
			{
				if ((this._RolID != value))
				{
					// Changing the key under an already resolved Rol would let the two disagree,
					// so the setter throws instead; assign Rol to switch roles.
					if (this._Rol.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RolID = value;
					this.SendPropertyChanged("RolID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RolEditable", DbType="Bit NOT NULL")]
		public bool RolEditable
		{
			get
			{
				return this._RolEditable;
			}
			set
			{
				if ((this._RolEditable != value))
				{
					this.SendPropertyChanging();
					this._RolEditable = value;
					this.SendPropertyChanged("RolEditable");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Rol_UsuarioRol", Storage="_Rol", ThisKey="RolID", OtherKey="ID", IsForeignKey=true)]
		public Rol Rol
		{
			get
			{
				return this._Rol.Entity;
			}
			set
			{
				Rol previousValue = this._Rol.Entity;
				// Proceeds for a different reference, or for the first assignment, even of null,
				// which then marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Rol.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference first means this row already points nowhere while
						// the old Rol's UsuarioRols removes it.
						this._Rol.Entity = null;
						previousValue.UsuarioRols.Remove(this);
					}
					this._Rol.Entity = value;
					if ((value != null))
					{
						value.UsuarioRols.Add(this);
						// Writes the backing field directly because the RolID setter would now
						// throw; e.g. moving to a Rol with ID 7 sets RolID to 7, yet only a "Rol"
						// change is raised.
						this._RolID = value.ID;
					}
					else
					{
						this._RolID = default(int);
					}
					this.SendPropertyChanged("Rol");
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
