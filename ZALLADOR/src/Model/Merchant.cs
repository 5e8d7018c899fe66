/*
 * Maps a row of dbo.Merchant, holding only its identity key and the Transaccion rows whose
 * MerchantID equals that key. The Transaccions EntitySet calls attach_Transaccions and
 * detach_Transaccions as items enter or leave it, and these set or clear each transaction's
 * Merchant so both sides stay in step.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Merchant")]
	public class Merchant : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private EntitySet<Transaccion> _Transaccions;
		
		public Merchant()
		{
			this._Transaccions = new EntitySet<Transaccion>(new Action<Transaccion>(this.attach_Transaccions), new Action<Transaccion>(this.detach_Transaccions));
		}
		
		/// <summary>
		/// The database fills this value on insert and AutoSync.OnInsert copies it back, so a new
		/// Merchant reads 0 before that.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Merchant_Transaccion", Storage="_Transaccions", ThisKey="ID", OtherKey="MerchantID")]
		public EntitySet<Transaccion> Transaccions
		{
			get
			{
				return this._Transaccions;
			}
			set
			{
				// Assign swaps the contents, so each removed transaction loses its Merchant and
				// each added one gains this one through the callbacks.
				this._Transaccions.Assign(value);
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
		
		private void attach_Transaccions(Transaccion entity)
		{
			// Raised on the merchant before the child's reference changes, so the tracker records
			// this side too.
			this.SendPropertyChanging();
			entity.Merchant = this;
		}
		
		private void detach_Transaccions(Transaccion entity)
		{
			this.SendPropertyChanging();
			entity.Merchant = null;
		}
	}
}
