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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FuncionAbonadoFuncion")]
	public class FuncionAbonadoFuncion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Id;
		
		private int _FuncionAbonadoId;
		
		private int _FuncionId;
		
		private System.Nullable<System.DateTime> _CreatedAt;
		
		private EntityRef<Funcion> _Funcion;
		public FuncionAbonadoFuncion()
		{
			this._Funcion = default(EntityRef<Funcion>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, IsDbGenerated=true, IsPrimaryKey=true, DbType="Int NOT NULL IDENTITY")]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionAbonadoId", DbType="Int NOT NULL")]
		public int FuncionAbonadoId
		{
			get
			{
				return this._FuncionAbonadoId;
			}
			set
			{
				if ((this._FuncionAbonadoId != value))
				{
					if (this._Funcion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FuncionAbonadoId = value;
					this.SendPropertyChanged("FuncionAbonadoId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionId", DbType="Int NOT NULL")]
		public int FuncionId
		{
			get
			{
				return this._FuncionId;
			}
			set
			{
				if ((this._FuncionId != value))
				{
					this.SendPropertyChanging();
					this._FuncionId = value;
					this.SendPropertyChanged("FuncionId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedAt", DbType="DateTime")]
		public System.Nullable<System.DateTime> CreatedAt
		{
			get
			{
				return this._CreatedAt;
			}
			set
			{
				if ((this._CreatedAt != value))
				{
					this.SendPropertyChanging();
					this._CreatedAt = value;
					this.SendPropertyChanged("CreatedAt");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Funcion_FuncionAbonadoFuncion", Storage="_Funcion", ThisKey="FuncionAbonadoId", OtherKey="ID", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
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
						previousValue.FuncionAbonadoFuncions.Remove(this);
					}
					this._Funcion.Entity = value;
					if ((value != null))
					{
						value.FuncionAbonadoFuncions.Add(this);
						this._FuncionAbonadoId = value.ID;
					}
					else
					{
						this._FuncionAbonadoId = default(int);
					}
					this.SendPropertyChanged("Funcion");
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
