/*
 * Maps dbo.Handicap, an identity-keyed row with Nombre and Descripcion, and holds the one-to-many
 * set of Puesto rows whose HandicapID points at it. The constructor creates the EntitySet with
 * attach and detach callbacks. Adding a Puesto to Puestos, or removing one, then sets that
 * Puesto's Handicap back-reference, so both sides of the relation stay in step in memory before
 * SubmitChanges.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Handicap")]
	public class Handicap : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Descripcion;
		
		private string _Nombre;
		
		private EntitySet<Puesto> _Puestos;
		
		public Handicap()
		{
			// The set must exist before any row is read or added, and passing the callbacks here
			// is what makes Add and Remove update each Puesto.
			this._Puestos = new EntitySet<Puesto>(new Action<Puesto>(this.attach_Puestos), new Action<Puesto>(this.detach_Puestos));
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Handicap_Puesto", Storage="_Puestos", ThisKey="ID", OtherKey="HandicapID")]
		public EntitySet<Puesto> Puestos
		{
			get
			{
				return this._Puestos;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the reference, so
				// the callbacks still run for every Puesto added or dropped.
				this._Puestos.Assign(value);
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
		
		private void attach_Puestos(Puesto entity)
		{
			// Raises PropertyChanging on the Handicap itself so the tracker records it before the
			// relation changes, then points the Puesto at this Handicap.
			this.SendPropertyChanging();
			entity.Handicap = this;
		}
		
		private void detach_Puestos(Puesto entity)
		{
			this.SendPropertyChanging();
			entity.Handicap = null;
		}
	}
}
