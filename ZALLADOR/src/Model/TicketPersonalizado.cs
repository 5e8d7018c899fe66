/*
 * Maps each row of dbo.TicketPersonalizado to one object for LINQ to SQL. Dato, Nombre and
 * NombreIngles are unbounded VarChar text, and ID, PersonalizacionID and ticketID are required
 * integers. Every setter compares the incoming value with its field and does nothing when they are
 * equal. When they differ, it raises PropertyChanging, writes the field, then raises
 * PropertyChanged with the property's name. A tracking DataContext therefore sees the object
 * before the write, and bound listeners see it after.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TicketPersonalizado")]
	public class TicketPersonalizado : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging raise.
		/// Nothing is allocated per change, and listeners learn only that the object is about to
		/// change, not which member.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Dato;
		
		private int _ID;
		
		private string _Nombre;
		
		private string _NombreIngles;
		
		private int _PersonalizacionID;
		
		private int _ticketID;
		
		public TicketPersonalizado()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Dato", DbType="VarChar(MAX)")]
		public string Dato
		{
			get
			{
				return this._Dato;
			}
			set
			{
				if ((this._Dato != value))
				{
					this.SendPropertyChanging();
					this._Dato = value;
					this.SendPropertyChanged("Dato");
				}
			}
		}
		
		/// <summary>
		/// Identity key: the database assigns it on insert and AutoSync copies it back, so any
		/// value set on a new object before insert is not what gets stored.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreIngles", DbType="VarChar(MAX)")]
		public string NombreIngles
		{
			get
			{
				return this._NombreIngles;
			}
			set
			{
				if ((this._NombreIngles != value))
				{
					this.SendPropertyChanging();
					this._NombreIngles = value;
					this.SendPropertyChanged("NombreIngles");
				}
			}
		}
		
		/// <summary>
		/// PersonalizacionID and ticketID have no association in this class, so their setters run
		/// no foreign-key check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PersonalizacionID", DbType="Int NOT NULL")]
		public int PersonalizacionID
		{
			get
			{
				return this._PersonalizacionID;
			}
			set
			{
				if ((this._PersonalizacionID != value))
				{
					this.SendPropertyChanging();
					this._PersonalizacionID = value;
					this.SendPropertyChanged("PersonalizacionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ticketID", DbType="Int NOT NULL")]
		public int ticketID
		{
			get
			{
				return this._ticketID;
			}
			set
			{
				if ((this._ticketID != value))
				{
					this.SendPropertyChanging();
					this._ticketID = value;
					this.SendPropertyChanged("ticketID");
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
		
		/// <summary>
		/// Each call allocates new event args carrying the property's name. With no subscriber, the
		/// null check skips the raise entirely.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
