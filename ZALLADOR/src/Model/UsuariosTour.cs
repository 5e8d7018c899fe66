/*
 * Maps one row of dbo.UsuariosTour for LINQ to SQL. A row holds a login, a binary password value,
 * an email and a flag, keyed by a database-generated ID, with a one-to-many set of
 * UsuarioTour_Tour rows whose UsuarioID matches it. Column setters do nothing on an equal value
 * and otherwise run the changing hook, PropertyChanging, the store, PropertyChanged and the
 * changed hook. The set's attach and detach callbacks point each added row's UsuariosTour
 * reference here and clear it when the row is removed.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;

namespace ZALLADOR.Model
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UsuariosTour")]
	public partial class UsuariosTour : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Login;
		
		/// <summary>
		/// Held as System.Data.Linq.Binary, which wraps the stored VarBinary bytes.
		/// </summary>
		private System.Data.Linq.Binary _Password;
		
		private string _email;
		
		private bool _Rennemex;

		private EntitySet<UsuarioTour_Tour> _UsuarioTour_Tours;

	#region Extensibility Method Definitions
	partial void OnIDChanging(int value);
	partial void OnIDChanged();
	partial void OnLoginChanging(string value);
	partial void OnLoginChanged();
	partial void OnPasswordChanging(System.Data.Linq.Binary value);
	partial void OnPasswordChanged();
	partial void OnemailChanging(string value);
	partial void OnemailChanged();
	partial void OnRennemexChanging(bool value);
	partial void OnRennemexChanged();
	#endregion

		public UsuariosTour()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Login", DbType="VarChar(45) NOT NULL", CanBeNull=false)]
		public string Login
		{
			get
			{
				return this._Login;
			}
			set
			{
				if ((this._Login != value))
				{
					this.OnLoginChanging(value);
					this.SendPropertyChanging();
					this._Login = value;
					this.SendPropertyChanged("Login");
					this.OnLoginChanged();
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this column out of the optimistic concurrency check on update.
		/// A password changed elsewhere therefore does not by itself cause a conflict.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Password", DbType="VarBinary(255) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary Password
		{
			get
			{
				return this._Password;
			}
			set
			{
				if ((this._Password != value))
				{
					this.OnPasswordChanging(value);
					this.SendPropertyChanging();
					this._Password = value;
					this.SendPropertyChanged("Password");
					this.OnPasswordChanged();
				}
			}
		}
		
		/// <summary>
		/// The property name is lower-case, hence the OnemailChanging and OnemailChanged hook
		/// names. The string passed to SendPropertyChanged matches it exactly.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_email", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string email
		{
			get
			{
				return this._email;
			}
			set
			{
				if ((this._email != value))
				{
					this.OnemailChanging(value);
					this.SendPropertyChanging();
					this._email = value;
					this.SendPropertyChanged("email");
					this.OnemailChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Rennemex", DbType="Bit NOT NULL")]
		public bool Rennemex
		{
			get
			{
				return this._Rennemex;
			}
			set
			{
				if ((this._Rennemex != value))
				{
					this.OnRennemexChanging(value);
					this.SendPropertyChanging();
					this._Rennemex = value;
					this.SendPropertyChanged("Rennemex");
					this.OnRennemexChanged();
				}
			}
		}
		
		/// <summary>
		/// OtherKey=UsuarioID. The same UsuarioTour_Tour type also links to TourDashboard through
		/// TourID, so each such row can reference one user and one tour.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="UsuariosTour_UsuarioTour_Tour", Storage="_UsuarioTour_Tours", ThisKey="ID", OtherKey="UsuarioID")]
		public EntitySet<UsuarioTour_Tour> UsuarioTour_Tours
		{
			get
			{
				return this._UsuarioTour_Tours;
			}
			set
			{
				// Assign replaces the contents: each removed row passes through detach and each
				// added row through attach.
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
		/// Notifies first so this user is marked as changing, then points the row's UsuariosTour
		/// reference here.
		/// </summary>
		private void attach_UsuarioTour_Tours(UsuarioTour_Tour entity)
		{
			this.SendPropertyChanging();
			entity.UsuariosTour = this;
		}
		
		/// <summary>
		/// Clears the row's UsuariosTour reference when the row leaves the set.
		/// </summary>
		private void detach_UsuarioTour_Tours(UsuarioTour_Tour entity)
		{
			this.SendPropertyChanging();
			entity.UsuariosTour = null;
		}
	}
}
