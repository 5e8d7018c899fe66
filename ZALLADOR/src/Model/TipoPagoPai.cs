/*
 * Maps a row of dbo.TipoPagoPais for LINQ to SQL, pairing one TipoPago with one Pais. The two
 * integer columns together form the primary key and are also the foreign keys, so a row is
 * identified only by the pair it links. Assigning either reference adds this row to that parent's
 * TipoPagoPais set and copies the parent's ID into the key.
 */
#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TipoPagoPais")]
	public class TipoPagoPai : INotifyPropertyChanging, INotifyPropertyChanged
	{		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TipoPagoID;
		
		private int _PaisID;

		private EntityRef<TipoPago> _TipoPago;
		
		private EntityRef<Pais> _Pai;

		public TipoPagoPai()
		{
			this._TipoPago = default(EntityRef<TipoPago>);
			this._Pai = default(EntityRef<Pais>);
		}
		
		/// <summary>
		/// This key is not generated by the database, so it stays 0 unless it is set here or
		/// through the TipoPago property.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPagoID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int TipoPagoID
		{
			get
			{
				return this._TipoPagoID;
			}
			set
			{
				if ((this._TipoPagoID != value))
				{
					if (this._TipoPago.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TipoPagoID = value;
					this.SendPropertyChanged("TipoPagoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int PaisID
		{
			get
			{
				return this._PaisID;
			}
			set
			{
				if ((this._PaisID != value))
				{
					// The Pais reference lives in the field _Pai. Once that reference is loaded or
					// assigned, PaisID can change only by assigning Pais.
					if (this._Pai.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PaisID = value;
					this.SendPropertyChanged("PaisID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoPago_TipoPagoPai", Storage="_TipoPago", ThisKey="TipoPagoID", OtherKey="ID", IsForeignKey=true)]
		public TipoPago TipoPago
		{
			get
			{
				return this._TipoPago.Entity;
			}
			set
			{
				TipoPago previousValue = this._TipoPago.Entity;
                // Lets a first assignment in even when both values are null, so the reference is
                // marked as assigned and TipoPagoID is locked. For example, TipoPago = null on a
                // new row sets TipoPagoID to 0.
                if (((previousValue != value) 
					|| (this._TipoPago.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove, so any callback from the old TipoPago's
						// TipoPagoPais set back into this setter finds no previous value.
						this._TipoPago.Entity = null;
						previousValue.TipoPagoPais.Remove(this);
					}
					this._TipoPago.Entity = value;
					if ((value != null))
					{
						value.TipoPagoPais.Add(this);
						this._TipoPagoID = value.ID;
					}
					else
					{
						this._TipoPagoID = default(int);
					}
					this.SendPropertyChanged("TipoPago");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_TipoPagoPai", Storage="_Pai", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
		public Pais Pais
		{
			get
			{
				return this._Pai.Entity;
			}
			set
			{
				Pais previousValue = this._Pai.Entity;
				if (((previousValue != value) 
							|| (this._Pai.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Pai.Entity = null;
						previousValue.TipoPagoPais.Remove(this);
					}
					this._Pai.Entity = value;
					if ((value != null))
					{
						value.TipoPagoPais.Add(this);
						// Writing the field rather than the PaisID property avoids that setter's
						// exception, which would fire now that _Pai holds an assigned value.
						this._PaisID = value.ID;
					}
					else
					{
						this._PaisID = default(int);
					}
					this.SendPropertyChanged("Pais");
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
#pragma warning restore 1591
