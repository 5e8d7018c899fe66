/*
 * Maps a row of dbo.ConsumidorSuscripcion, holding three integer keys plus a database-generated
 * ID, and owns a collection of DisponibliddadSuscripcionEventoConsumidor rows. Setters raise
 * PropertyChanging before and PropertyChanged after each write so a DataContext can track edits.
 * Adding or removing a child from the collection updates that child's back-reference through the
 * callbacks wired in the constructor.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ConsumidorSuscripcion")]
	public class ConsumidorSuscripcion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging event, so the event never says which property is
		/// changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		/// <summary>
		/// Plain integer columns with no association mapped in this class. Their setters have no
		/// foreign-key guard and can be set freely.
		/// </summary>
		private int _ConsumidorID;
		
		private int _FacturaID;
		
		private int _SuscriptionID;
		
		/// <summary>
		/// Children whose ConsumidorSuscripcionID equals this row's ID.
		/// </summary>
		private EntitySet<DisponibliddadSuscripcionEventoConsumidor> _DisponibliddadSuscripcionEventoConsumidors;
		
		public ConsumidorSuscripcion()
		{
			// Adding a child runs the attach callback and removing one runs the detach callback,
			// which keeps the child's ConsumidorSuscripcion reference in step.
			this._DisponibliddadSuscripcionEventoConsumidors = new EntitySet<DisponibliddadSuscripcionEventoConsumidor>(new Action<DisponibliddadSuscripcionEventoConsumidor>(this.attach_DisponibliddadSuscripcionEventoConsumidors), new Action<DisponibliddadSuscripcionEventoConsumidor>(this.detach_DisponibliddadSuscripcionEventoConsumidors));
		}
		
		/// <summary>
		/// Database identity key. It remains 0 on a new object until the insert copies the
		/// generated value back.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConsumidorID", DbType="Int NOT NULL")]
		public int ConsumidorID
		{
			get
			{
				return this._ConsumidorID;
			}
			set
			{
				if ((this._ConsumidorID != value))
				{
					this.SendPropertyChanging();
					this._ConsumidorID = value;
					this.SendPropertyChanged("ConsumidorID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaID", DbType="Int NOT NULL")]
		public int FacturaID
		{
			get
			{
				return this._FacturaID;
			}
			set
			{
				if ((this._FacturaID != value))
				{
					this.SendPropertyChanging();
					this._FacturaID = value;
					this.SendPropertyChanged("FacturaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuscriptionID", DbType="Int NOT NULL")]
		public int SuscriptionID
		{
			get
			{
				return this._SuscriptionID;
			}
			set
			{
				if ((this._SuscriptionID != value))
				{
					this.SendPropertyChanging();
					this._SuscriptionID = value;
					this.SendPropertyChanged("SuscriptionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ConsumidorSuscripcion_DisponibliddadSuscripcionEventoConsumidor", Storage="_DisponibliddadSuscripcionEventoConsumidors", ThisKey="ID", OtherKey="ConsumidorSuscripcionID")]
		public EntitySet<DisponibliddadSuscripcionEventoConsumidor> DisponibliddadSuscripcionEventoConsumidors
		{
			get
			{
				return this._DisponibliddadSuscripcionEventoConsumidors;
			}
			set
			{
				// Replaces the contents of the existing set, so each item goes through the attach
				// and detach callbacks.
				this._DisponibliddadSuscripcionEventoConsumidors.Assign(value);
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
		/// Marks this row as changing, then points the added child at it.
		/// </summary>
		private void attach_DisponibliddadSuscripcionEventoConsumidors(DisponibliddadSuscripcionEventoConsumidor entity)
		{
			this.SendPropertyChanging();
			entity.ConsumidorSuscripcion = this;
		}
		
		/// <summary>
		/// Marks this row as changing, then clears the removed child's reference to it.
		/// </summary>
		private void detach_DisponibliddadSuscripcionEventoConsumidors(DisponibliddadSuscripcionEventoConsumidor entity)
		{
			this.SendPropertyChanging();
			entity.ConsumidorSuscripcion = null;
		}
	}
}
