/*
 * Maps one row of dbo.TourDashboard for LINQ to SQL. A row holds a name, an end date and two
 * optional ids, with a one-to-many set of UsuarioTour_Tour rows joined on TourID and an optional
 * one-to-one MontoPaisDashboard that shares this ID. Column setters do nothing on an equal value
 * and otherwise run the changing hook, PropertyChanging, the store, PropertyChanged and the
 * changed hook. The MontoPaisDashboard setter and the matching setter on MontoPaisDashboard call
 * each other. Each clears its own side before calling the other, and that ordering is what ends
 * the recursion.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;

namespace ZALLADOR.Model
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TourDashboard")]
	public partial class TourDashboard : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private System.DateTime _FechaFin;
		
		/// <summary>
		/// Nullable ints. The lifted != treats two nulls as equal, so setting null on a null field
		/// raises nothing, while null against 5 counts as a change.
		/// </summary>
		private System.Nullable<int> _EmpresaID;
		
		private System.Nullable<int> _ProductoraID;

		private EntitySet<UsuarioTour_Tour> _UsuarioTour_Tours;

		/// <summary>
		/// Starts empty. IsUnique on the association allows at most one MontoPaisDashboard per
		/// tour.
		/// </summary>
		private EntityRef<MontoPaisDashboard> _MontoPaisDashboard = default(EntityRef<MontoPaisDashboard>);

	#region Extensibility Method Definitions
	partial void OnIDChanging(int value);
	partial void OnIDChanged();
	partial void OnNombreChanging(string value);
	partial void OnNombreChanged();
	partial void OnFechaFinChanging(System.DateTime value);
	partial void OnFechaFinChanged();
	partial void OnEmpresaIDChanging(System.Nullable<int> value);
	partial void OnEmpresaIDChanged();
	partial void OnProductoraIDChanging(System.Nullable<int> value);
	partial void OnProductoraIDChanged();
	#endregion

		public TourDashboard()
		{
			this._UsuarioTour_Tours = new EntitySet<UsuarioTour_Tour>(new Action<UsuarioTour_Tour>(this.attach_UsuarioTour_Tours), new Action<UsuarioTour_Tour>(this.detach_UsuarioTour_Tours));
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
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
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
					this.OnNombreChanging(value);
					this.SendPropertyChanging();
					this._Nombre = value;
					this.SendPropertyChanged("Nombre");
					this.OnNombreChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFin", DbType="DateTime NOT NULL")]
		public System.DateTime FechaFin
		{
			get
			{
				return this._FechaFin;
			}
			set
			{
				if ((this._FechaFin != value))
				{
					this.OnFechaFinChanging(value);
					this.SendPropertyChanging();
					this._FechaFin = value;
					this.SendPropertyChanged("FechaFin");
					this.OnFechaFinChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmpresaID", DbType="Int")]
		public System.Nullable<int> EmpresaID
		{
			get
			{
				return this._EmpresaID;
			}
			set
			{
				if ((this._EmpresaID != value))
				{
					this.OnEmpresaIDChanging(value);
					this.SendPropertyChanging();
					this._EmpresaID = value;
					this.SendPropertyChanged("EmpresaID");
					this.OnEmpresaIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoraID", DbType="Int")]
		public System.Nullable<int> ProductoraID
		{
			get
			{
				return this._ProductoraID;
			}
			set
			{
				if ((this._ProductoraID != value))
				{
					this.OnProductoraIDChanging(value);
					this.SendPropertyChanging();
					this._ProductoraID = value;
					this.SendPropertyChanged("ProductoraID");
					this.OnProductoraIDChanged();
				}
			}
		}
		
		/// <summary>
		/// IsForeignKey=false: this side supplies the key, so unlike the other end this setter
		/// never writes _ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TourDashboard_MontoPaisDashboard", Storage="_MontoPaisDashboard", ThisKey="ID", OtherKey="ID", IsUnique=true, IsForeignKey=false)]
		public MontoPaisDashboard MontoPaisDashboard
		{
			get
			{
				return this._MontoPaisDashboard.Entity;
			}
			set
			{
				MontoPaisDashboard previousValue = this._MontoPaisDashboard.Entity;
				if (((previousValue != value) 
							|| (this._MontoPaisDashboard.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Swapping A for B: this reference is set to null first. Then
						// A.TourDashboard = null makes A clear its own side, reset its ID to 0 and
						// call back here with null. Since previousValue is now null, that call
						// back does nothing.
						this._MontoPaisDashboard.Entity = null;
						previousValue.TourDashboard = null;
					}
					this._MontoPaisDashboard.Entity = value;
					if ((value != null))
					{
						// B's setter copies this ID into B's key and calls back here with B. That
						// matches previousValue, so the call back stops.
						value.TourDashboard = this;
					}
					this.SendPropertyChanged("MontoPaisDashboard");
				}
			}
		}
		
		/// <summary>
		/// ThisKey=ID and OtherKey=TourID: the set holds UsuarioTour_Tour rows whose TourID equals
		/// this ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TourDashboard_UsuarioTour_Tour", Storage="_UsuarioTour_Tours", ThisKey="ID", OtherKey="TourID")]
		public EntitySet<UsuarioTour_Tour> UsuarioTour_Tours
		{
			get
			{
				return this._UsuarioTour_Tours;
			}
			set
			{
				this._UsuarioTour_Tours.Assign(value);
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
		/// Runs when a row is added to UsuarioTour_Tours. It notifies first, then sets the child's
		/// TourDashboard so both sides agree.
		/// </summary>
		private void attach_UsuarioTour_Tours(UsuarioTour_Tour entity)
		{
			this.SendPropertyChanging();
			entity.TourDashboard = this;
		}
		
		/// <summary>
		/// Runs on removal and clears the child's TourDashboard reference.
		/// </summary>
		private void detach_UsuarioTour_Tours(UsuarioTour_Tour entity)
		{
			this.SendPropertyChanging();
			entity.TourDashboard = null;
		}
	}
}
