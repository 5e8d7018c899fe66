/*
 * Maps rows of dbo.CodigoAccesoMultiple to objects whose only column is an identity key, and
 * exposes the CodigoAccesoMultipleAcceso rows that point back at it through
 * CodigoAccesoMultipleID. Each setter raises PropertyChanging before it writes and PropertyChanged
 * after, which is how change tracking sees edits. The child set keeps both sides of the link in
 * step through the attach and detach callbacks wired in the constructor.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CodigoAccesoMultiple")]
	public class CodigoAccesoMultiple : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance with an empty property name serves every PropertyChanging
		/// event, so raising it allocates nothing; listeners learn that the object is about to
		/// change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private EntitySet<CodigoAccesoMultipleAcceso> _CodigoAccesoMultipleAccesos;
		
		public CodigoAccesoMultiple()
		{
			// With these callbacks, every Add on the set runs attach_CodigoAccesoMultipleAccesos
			// and every Remove runs detach_CodigoAccesoMultipleAccesos, so each child's
			// back-reference follows set membership.
			this._CodigoAccesoMultipleAccesos = new EntitySet<CodigoAccesoMultipleAcceso>(new Action<CodigoAccesoMultipleAcceso>(this.attach_CodigoAccesoMultipleAccesos), new Action<CodigoAccesoMultipleAcceso>(this.detach_CodigoAccesoMultipleAccesos));
		}
		
		/// <summary>
		/// Database identity: the value is assigned on insert and AutoSync copies it back into _ID;
		/// an object not yet inserted reads 0.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CodigoAccesoMultiple_CodigoAccesoMultipleAcceso", Storage="_CodigoAccesoMultipleAccesos", ThisKey="ID", OtherKey="CodigoAccesoMultipleID")]
		public EntitySet<CodigoAccesoMultipleAcceso> CodigoAccesoMultipleAccesos
		{
			get
			{
				return this._CodigoAccesoMultipleAccesos;
			}
			set
			{
				// Assign replaces the set's contents but keeps this same EntitySet instance, so
				// the callbacks wired in the constructor stay in place.
				this._CodigoAccesoMultipleAccesos.Assign(value);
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
		
		private void attach_CodigoAccesoMultipleAccesos(CodigoAccesoMultipleAcceso entity)
		{
			this.SendPropertyChanging();
			// Raises PropertyChanging on this parent first, then points the added child at this
			// object.
			entity.CodigoAccesoMultiple = this;
		}
		
		private void detach_CodigoAccesoMultipleAccesos(CodigoAccesoMultipleAcceso entity)
		{
			this.SendPropertyChanging();
			// Clearing the child's reference on removal keeps it from still naming a parent whose
			// set no longer holds it.
			entity.CodigoAccesoMultiple = null;
		}
	}
}
