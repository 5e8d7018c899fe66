/*
 * Maps each dbo.Bloqueados row for LINQ to SQL and keeps its three foreign keys in step with the
 * Funcion, Puesto and CodigoBloqueo objects held in EntityRefs: the optional FuncionID and the
 * required PuestoID and CodigoBloqueoID. The reference setters move the row between the parents'
 * Bloqueados sets and write the key fields themselves. The key setters refuse changes once their
 * reference is loaded or assigned. Setters raise PropertyChanging before and PropertyChanged after
 * each write, and do nothing when the value is unchanged.
 */
#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Bloqueados")]
	public class Bloqueado : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared instance with an empty name serves every PropertyChanging raise, so
		/// listeners are not told which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private System.Nullable<int> _FuncionID;
		
		private int _PuestoID;
		
		private int _CodigoBloqueoID;
		
		private EntityRef<CodigoBloqueo> _CodigoBloqueo;
		
		private EntityRef<Puesto> _Puesto;
		
		private EntityRef<Funcion> _Funcion;
		
		/// <summary>
		/// All three references start empty, so the key properties can be set directly until a
		/// reference is loaded or assigned.
		/// </summary>
		public Bloqueado()
		{
			this._CodigoBloqueo = default(EntityRef<CodigoBloqueo>);
			this._Puesto = default(EntityRef<Puesto>);
			this._Funcion = default(EntityRef<Funcion>);
		}
		
		/// <summary>
		/// Identity key: the database assigns it on insert, and AutoSync.OnInsert copies it back
		/// into _ID.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int")]
		[DebuggerNonUserCode()]
		public System.Nullable<int> FuncionID
		{
			get
			{
				return this._FuncionID;
			}
			set
			{
				if ((this._FuncionID != value))
				{
					// Once the Funcion reference is loaded or assigned, a different FuncionID
					// throws ForeignKeyReferenceAlreadyHasValueException, so the number and the
					// object cannot drift apart; the link has to be changed through Funcion
					// instead.
					if (this._Funcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FuncionID = value;
					this.SendPropertyChanged("FuncionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuestoID", DbType="Int NOT NULL")]
		[DebuggerNonUserCode()]
		public int PuestoID
		{
			get
			{
				return this._PuestoID;
			}
			set
			{
				if ((this._PuestoID != value))
				{
					if (this._Puesto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PuestoID = value;
					this.SendPropertyChanged("PuestoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodigoBloqueoID", DbType="Int NOT NULL")]
		[DebuggerNonUserCode()]
		public int CodigoBloqueoID
		{
			get
			{
				return this._CodigoBloqueoID;
			}
			set
			{
				if ((this._CodigoBloqueoID != value))
				{
					if (this._CodigoBloqueo.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CodigoBloqueoID = value;
					this.SendPropertyChanged("CodigoBloqueoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CodigoBloqueo_Bloqueado", Storage="_CodigoBloqueo", ThisKey="CodigoBloqueoID", OtherKey="ID", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public CodigoBloqueo CodigoBloqueo
		{
			get
			{
				return this._CodigoBloqueo.Entity;
			}
			set
			{
				CodigoBloqueo previousValue = this._CodigoBloqueo.Entity;
				if (((previousValue != value) 
							|| (this._CodigoBloqueo.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the entity before Remove matters because CodigoBloqueo's detach
						// callback sets this property to null. That nested call finds null already
						// stored and a loaded reference, so it returns without recursing.
						this._CodigoBloqueo.Entity = null;
						previousValue.Bloqueados.Remove(this);
					}
					this._CodigoBloqueo.Entity = value;
					if ((value != null))
					{
						// Storing the entity before Add lets the attach callback's nested
						// assignment of the same CodigoBloqueo stop at once. The key is written
						// straight to the field, bypassing the CodigoBloqueoID setter and its
						// exception: a CodigoBloqueo with ID 4 leaves CodigoBloqueoID at 4, and
						// null leaves 0.
						value.Bloqueados.Add(this);
						this._CodigoBloqueoID = value.ID;
					}
					else
					{
						this._CodigoBloqueoID = default(int);
					}
					this.SendPropertyChanged("CodigoBloqueo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Puesto_Bloqueado", Storage="_Puesto", ThisKey="PuestoID", OtherKey="ID", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public Puesto Puesto
		{
			get
			{
				return this._Puesto.Entity;
			}
			set
			{
				// Same detach, store, attach, copy-key order as the CodigoBloqueo setter, here
				// against Puesto.Bloqueados and _PuestoID.
				Puesto previousValue = this._Puesto.Entity;
				if (((previousValue != value) 
							|| (this._Puesto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Puesto.Entity = null;
						previousValue.Bloqueados.Remove(this);
					}
					this._Puesto.Entity = value;
					if ((value != null))
					{
						value.Bloqueados.Add(this);
						this._PuestoID = value.ID;
					}
					else
					{
						this._PuestoID = default(int);
					}
					this.SendPropertyChanged("Puesto");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Funcion_Bloqueado", Storage = "_Funcion", ThisKey = "FuncionID", OtherKey = "ID", IsForeignKey = true)]
		[DebuggerNonUserCode()]
		public Funcion Funcion
		{
			get
			{
				return this._Funcion.Entity;
			}
			set
			{
				Funcion previousValue = this._Funcion.Entity;
				if (((previousValue != value) 
							|| (this._Funcion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Funcion.Entity = null;
						previousValue.Bloqueados.Remove(this);
					}
					this._Funcion.Entity = value;
					if ((value != null))
					{
						value.Bloqueados.Add(this);
						this._FuncionID = value.ID;
					}
					else
					{
						// Because FuncionID is nullable, clearing Funcion leaves it null rather
						// than 0.
						this._FuncionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Funcion");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		#pragma warning disable 1591

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected virtual void SendPropertyChanging()
		{
			// Runs before each write so a listener sees the old state; with no subscriber it does
			// nothing.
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
	}
}
#pragma warning restore 1591
