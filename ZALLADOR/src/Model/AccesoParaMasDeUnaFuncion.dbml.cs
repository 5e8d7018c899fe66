/*
 * Maps one row of the dbo.AccesoParaMasDeUnaFuncion table to an object that reports its own edits.
 * Each of the three column properties uses the same setter sequence. If the value is unchanged,
 * the setter does nothing. Otherwise it calls the partial Changing hook, raises PropertyChanging,
 * writes the field, raises PropertyChanged with the property name, and calls the partial Changed
 * hook. ID is the identity key, so the database fills it in on insert and callers do not choose
 * it.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AccesoParaMasDeUnaFuncion")]
	public partial class AccesoParaMasDeUnaFuncion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single instance with an empty property name is passed for every PropertyChanging
		/// event. Listeners learn that the object is about to change, but not which property, and
		/// no new argument object is allocated per set.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FuncionID;
		
		private string _CodigoBarraCompuesto;
		
		private int _ID;
		
		#region Constructors
		public AccesoParaMasDeUnaFuncion()
		{
			OnCreated();
		}
		#endregion
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnFuncionIDChanging(int value);
		partial void OnFuncionIDChanged();
		partial void OnCodigoBarraCompuestoChanging(string value);
		partial void OnCodigoBarraCompuestoChanged();
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		#endregion
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuncionID", DbType="Int NOT NULL")]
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
					this.OnFuncionIDChanging(value);
					this.SendPropertyChanging();
					this._FuncionID = value;
					this.SendPropertyChanged("FuncionID");
					this.OnFuncionIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The column is fixed-length NChar(50), so SQL Server returns shorter stored values padded
		/// with spaces. The setter's string comparison treats a padded and an unpadded value as
		/// different and raises change events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodigoBarraCompuesto", DbType="NChar(50) NOT NULL", CanBeNull=false)]
		public string CodigoBarraCompuesto
		{
			get
			{
				return this._CodigoBarraCompuesto;
			}
			set
			{
				if ((this._CodigoBarraCompuesto != value))
				{
					this.OnCodigoBarraCompuestoChanging(value);
					this.SendPropertyChanging();
					this._CodigoBarraCompuesto = value;
					this.SendPropertyChanged("CodigoBarraCompuesto");
					this.OnCodigoBarraCompuestoChanged();
				}
			}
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
