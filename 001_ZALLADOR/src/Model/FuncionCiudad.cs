namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FuncionCiudad")]
	public class FuncionCiudad : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FuncionID;
		
		private int _PaisID;
		private int _CiudadRecintoID;
		
		public FuncionCiudad()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int FuncionID
		{
			get
			{
				return this._FuncionID;
			}
			set
			{
				if ((this._FuncionID != value))
				{
					this.SendPropertyChanging();
					this._FuncionID = value;
					this.SendPropertyChanged("FuncionID");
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
					this.SendPropertyChanging();
					this._PaisID = value;
					this.SendPropertyChanged("PaisID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CiudadRecintoID", DbType="Int NOT NULL")]
		public int CiudadRecintoID
		{
			get
			{
				return this._CiudadRecintoID;
			}
			set
			{
				if ((this._CiudadRecintoID != value))
				{
					this.SendPropertyChanging();
					this._CiudadRecintoID = value;
					this.SendPropertyChanged("CiudadRecintoID");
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
