/*
 * Maps one dbo.TipoImagen row, with a required Nombre and Description, and holds the imagen rows
 * whose TipoID equals its ID. Adding an imagen to imagens runs attach_imagens, which sets that
 * imagen's TipoImagen to this row, and the imagen's setter then copies this ID into its TipoID.
 * Removing one runs detach_imagens, which clears the reference and leaves that imagen's TipoID at
 * 0.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TipoImagen")]
	public class TipoImagen : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared args with an empty property name are reused for every PropertyChanging raise.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private string _Description;
		
		private EntitySet<imagen> _imagens;
		
		public TipoImagen()
		{
			this._imagens = new EntitySet<imagen>(new Action<imagen>(this.attach_imagens), new Action<imagen>(this.detach_imagens));
		}
		
		/// <summary>
		/// The database assigns this identity on insert. Until then it is 0, and 0 is what an
		/// imagen attached before saving copies into its TipoID.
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
		
		/// <summary>
		/// Both text columns are NOT NULL. The setters compare strings by value and do not reject
		/// null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="VarChar(200) NOT NULL", CanBeNull=false)]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoImagen_imagen", Storage="_imagens", ThisKey="ID", OtherKey="TipoID")]
		public EntitySet<imagen> imagens
		{
			get
			{
				return this._imagens;
			}
			set
			{
				// Assign fills the existing EntitySet, so the callbacks from the constructor stay
				// wired.
				this._imagens.Assign(value);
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
		/// Setting entity.TipoImagen runs imagen's setter. That setter removes the imagen from its
		/// old type's imagens and copies this ID into its TipoID.
		/// </summary>
		private void attach_imagens(imagen entity)
		{
			this.SendPropertyChanging();
			entity.TipoImagen = this;
		}
		
		/// <summary>
		/// Clearing the reference through imagen's setter also resets that imagen's TipoID to 0.
		/// </summary>
		private void detach_imagens(imagen entity)
		{
			this.SendPropertyChanging();
			entity.TipoImagen = null;
		}
	}
}
