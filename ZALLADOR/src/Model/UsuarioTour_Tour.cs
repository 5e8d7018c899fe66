/*
 * Maps dbo.UsuarioTour_Tour rows, whose identity is the pair TourID and UsuarioID. Each key is
 * also a foreign key: TourID points to a TourDashboard and UsuarioID to a UsuariosTour. Assigning
 * a reference copies that entity's ID into the matching key. It also moves this row between the
 * UsuarioTour_Tours collections on the old and new entity. Once a reference is loaded or assigned,
 * its key setter throws, so keys then change only through the reference.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UsuarioTour_Tour")]
	public class UsuarioTour_Tour : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TourID;
		
		private int _UsuarioID;
		
		private EntityRef<TourDashboard> _TourDashboard;
		
		private EntityRef<UsuariosTour> _UsuariosTour;
		
		public UsuarioTour_Tour()
		{
			this._TourDashboard = default(EntityRef<TourDashboard>);
			this._UsuariosTour = default(EntityRef<UsuariosTour>);
		}
		
		/// <summary>
		/// Part of the composite key and also the foreign key behind TourDashboard, so it is both
		/// the row's identity and its link.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TourID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int TourID
		{
			get
			{
				return this._TourID;
			}
			set
			{
				if ((this._TourID != value))
				{
					// Once TourDashboard is resolved the key must follow it, so a direct write
					// throws ForeignKeyReferenceAlreadyHasValueException.
					if (this._TourDashboard.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TourID = value;
					this.SendPropertyChanged("TourID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// Same guard as TourID, tied to the UsuariosTour reference.
					if (this._UsuariosTour.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._UsuarioID = value;
					this.SendPropertyChanged("UsuarioID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TourDashboard_UsuarioTour_Tour", Storage="_TourDashboard", ThisKey="TourID", OtherKey="ID", IsForeignKey=true)]
		public TourDashboard TourDashboard
		{
			get
			{
				return this._TourDashboard.Entity;
			}
			set
			{
				TourDashboard previousValue = this._TourDashboard.Entity;
				// Proceeds when the reference differs or has never been loaded or assigned, so a
				// first assignment of null still marks it assigned.
				if (((previousValue != value) 
							|| (this._TourDashboard.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TourDashboard.Entity = null;
						previousValue.UsuarioTour_Tours.Remove(this);
					}
					this._TourDashboard.Entity = value;
					if ((value != null))
					{
						value.UsuarioTour_Tours.Add(this);
						// Copies the new ID straight into the field, bypassing the guarded setter;
						// e.g. assigning a TourDashboard with ID 12 makes TourID 12. Because
						// TourID is part of the key, this also changes the row's identity.
						this._TourID = value.ID;
					}
					else
					{
						// With no TourDashboard, TourID falls back to 0.
						this._TourID = default(int);
					}
					this.SendPropertyChanged("TourDashboard");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="UsuariosTour_UsuarioTour_Tour", Storage="_UsuariosTour", ThisKey="UsuarioID", OtherKey="ID", IsForeignKey=true)]
		public UsuariosTour UsuariosTour
		{
			get
			{
				return this._UsuariosTour.Entity;
			}
			set
			{
				UsuariosTour previousValue = this._UsuariosTour.Entity;
				if (((previousValue != value) 
							|| (this._UsuariosTour.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._UsuariosTour.Entity = null;
						previousValue.UsuarioTour_Tours.Remove(this);
					}
					this._UsuariosTour.Entity = value;
					if ((value != null))
					{
						value.UsuarioTour_Tours.Add(this);
						this._UsuarioID = value.ID;
					}
					else
					{
						// Clearing UsuariosTour resets UsuarioID to 0; only the "UsuariosTour"
						// change is raised, not "UsuarioID".
						this._UsuarioID = default(int);
					}
					this.SendPropertyChanged("UsuariosTour");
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
