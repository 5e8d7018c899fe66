/*
 * Maps dbo.CodigoBloqueo rows for LINQ to SQL: an identity ID, a required Nombre, and the set of
 * Bloqueado rows whose CodigoBloqueoID points here. The EntitySet is built with attach and detach
 * callbacks. Adding or removing a Bloqueado through the set therefore also sets or clears that
 * row's CodigoBloqueo reference, which in turn updates its key field.
 */
#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Diagnostics;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CodigoBloqueo")]
	public class CodigoBloqueo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private EntitySet<Bloqueado> _Bloqueados;
		
		public CodigoBloqueo()
		{
			// The callbacks are wired at construction; without them, Add and Remove on Bloqueados
			// would change only this collection and leave each row's CodigoBloqueo and
			// CodigoBloqueoID as they were.
			this._Bloqueados = new EntitySet<Bloqueado>(new Action<Bloqueado>(this.attach_Bloqueados), new Action<Bloqueado>(this.detach_Bloqueados));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CodigoBloqueo_Bloqueado", Storage="_Bloqueados", ThisKey="ID", OtherKey="CodigoBloqueoID")]
		[DebuggerNonUserCode()]
		public EntitySet<Bloqueado> Bloqueados
		{
			get
			{
				return this._Bloqueados;
			}
			set
			{
				// Assign replaces the contents of the existing set with the given items rather
				// than swapping the set object, so the callbacks stay attached.
				this._Bloqueados.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		#pragma warning disable 1591

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Raises PropertyChanging on this parent before pointing the child at it. The child's
		/// setter then removes the child from any earlier CodigoBloqueo's set and copies this ID
		/// into its CodigoBloqueoID.
		/// </summary>
		private void attach_Bloqueados(Bloqueado entity)
		{
			this.SendPropertyChanging();
			entity.CodigoBloqueo = this;
		}
		
		/// <summary>
		/// Setting the child's reference to null makes its setter drop it from this set's side and
		/// reset its CodigoBloqueoID to 0.
		/// </summary>
		private void detach_Bloqueados(Bloqueado entity)
		{
			this.SendPropertyChanging();
			entity.CodigoBloqueo = null;
		}
	}
}
#pragma warning restore 1591
