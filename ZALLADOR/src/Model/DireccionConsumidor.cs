/*
 * Maps rows of dbo.DireccionConsumidor, an address held as plain string columns (street, unit,
 * city, state, country, ZIP) with no parent reference. Its only relation is the Clientes
 * collection. Its callbacks point each added Cliente's DireccionConsumidor at this object and
 * clear it on removal. Every setter raises both notification events only when the new value
 * differs from the stored one.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DireccionConsumidor")]
	public class DireccionConsumidor : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Reused for every PropertyChanging notice, so no argument object is allocated per change;
		/// it carries no property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Calle;
		
		private string _CasaOficDepto;
		
		private string _Ciudad;
		
		private string _Estado;
		
		private string _Pais;
		
		private string _ZipCode;
		
		private EntitySet<Cliente> _Clientes;
		
		public DireccionConsumidor()
		{
			// Wiring the callbacks at construction means Clientes keeps each member's
			// back-reference in step from the very first Add.
			this._Clientes = new EntitySet<Cliente>(new Action<Cliente>(this.attach_Clientes), new Action<Cliente>(this.detach_Clientes));
		}
		
		/// <summary>
		/// Database-generated key, read back after insert through AutoSync.OnInsert; it is 0 on an
		/// object not yet inserted.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Calle", DbType="VarChar(MAX)")]
		public string Calle
		{
			get
			{
				return this._Calle;
			}
			set
			{
				// String != compares by value, so assigning an equal string raises no events, and
				// null over null does nothing either.
				if ((this._Calle != value))
				{
					this.SendPropertyChanging();
					this._Calle = value;
					this.SendPropertyChanged("Calle");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CasaOficDepto", DbType="VarChar(MAX)")]
		public string CasaOficDepto
		{
			get
			{
				return this._CasaOficDepto;
			}
			set
			{
				if ((this._CasaOficDepto != value))
				{
					this.SendPropertyChanging();
					this._CasaOficDepto = value;
					this.SendPropertyChanged("CasaOficDepto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ciudad", DbType="VarChar(MAX)")]
		public string Ciudad
		{
			get
			{
				return this._Ciudad;
			}
			set
			{
				if ((this._Ciudad != value))
				{
					this.SendPropertyChanging();
					this._Ciudad = value;
					this.SendPropertyChanged("Ciudad");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Estado", DbType="VarChar(MAX)")]
		public string Estado
		{
			get
			{
				return this._Estado;
			}
			set
			{
				if ((this._Estado != value))
				{
					this.SendPropertyChanging();
					this._Estado = value;
					this.SendPropertyChanged("Estado");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pais", DbType="VarChar(MAX)")]
		public string Pais
		{
			get
			{
				return this._Pais;
			}
			set
			{
				if ((this._Pais != value))
				{
					this.SendPropertyChanging();
					this._Pais = value;
					this.SendPropertyChanged("Pais");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZipCode", DbType="VarChar(MAX)")]
		public string ZipCode
		{
			get
			{
				return this._ZipCode;
			}
			set
			{
				if ((this._ZipCode != value))
				{
					this.SendPropertyChanging();
					this._ZipCode = value;
					this.SendPropertyChanged("ZipCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DireccionConsumidor_Cliente", Storage="_Clientes", ThisKey="ID", OtherKey="DireccionConsumidorID")]
		public EntitySet<Cliente> Clientes
		{
			get
			{
				return this._Clientes;
			}
			// Assign loads the given clients into the existing set rather than replacing it, so
			// the attach and detach callbacks keep working.
			set
			{
				this._Clientes.Assign(value);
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
		/// Runs when a Cliente joins Clientes: the change is announced on this address, then the
		/// client's DireccionConsumidor is set to it.
		/// </summary>
		private void attach_Clientes(Cliente entity)
		{
			this.SendPropertyChanging();
			entity.DireccionConsumidor = this;
		}
		
		/// <summary>
		/// Runs when a Cliente leaves Clientes and clears its DireccionConsumidor after announcing
		/// the change.
		/// </summary>
		private void detach_Clientes(Cliente entity)
		{
			this.SendPropertyChanging();
			entity.DireccionConsumidor = null;
		}
	}
}
