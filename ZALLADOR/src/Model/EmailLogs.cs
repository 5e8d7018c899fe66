/*
 * Maps rows of dbo.EmailLogs: one record per logged email, holding sender, recipient, subject, a
 * timestamp and the free-text columns Api and Metodo. It has no relations. The database assigns ID
 * on insert, and the caller writes every other column through setters that report each actual
 * change to PropertyChanging and PropertyChanged.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EmailLogs")]
	public class EmailLogs : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Reused for every PropertyChanging notice; it carries no property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _AmazonUser;
		
		private string _Api;
		
		private string _EmailFrom;
		
		private string _EmailTo;
		
		private System.DateTime _Fecha;
		
		private string _Metodo;
		
		private string _Subject;
		
		public EmailLogs()
		{
		}
		
		/// <summary>
		/// Generated by the database and read back after insert; it reads 0 before that.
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
		
		/// <summary>
		/// The text columns are nullable VarChar(MAX), so a null value is stored as NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AmazonUser", DbType="VarChar(MAX)")]
		public string AmazonUser
		{
			get
			{
				return this._AmazonUser;
			}
			set
			{
				if ((this._AmazonUser != value))
				{
					this.SendPropertyChanging();
					this._AmazonUser = value;
					this.SendPropertyChanged("AmazonUser");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Api", DbType="VarChar(MAX)")]
		public string Api
		{
			get
			{
				return this._Api;
			}
			set
			{
				if ((this._Api != value))
				{
					this.SendPropertyChanging();
					this._Api = value;
					this.SendPropertyChanged("Api");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailFrom", DbType="VarChar(MAX)")]
		public string EmailFrom
		{
			get
			{
				return this._EmailFrom;
			}
			set
			{
				if ((this._EmailFrom != value))
				{
					this.SendPropertyChanging();
					this._EmailFrom = value;
					this.SendPropertyChanged("EmailFrom");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailTo", DbType="VarChar(MAX)")]
		public string EmailTo
		{
			get
			{
				return this._EmailTo;
			}
			set
			{
				if ((this._EmailTo != value))
				{
					this.SendPropertyChanging();
					this._EmailTo = value;
					this.SendPropertyChanged("EmailTo");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL with no default set here, so it must be assigned before insert: an unset value
		/// is DateTime.MinValue, earlier than the SQL datetime type accepts.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime NOT NULL")]
		public System.DateTime Fecha
		{
			get
			{
				return this._Fecha;
			}
			set
			{
				if ((this._Fecha != value))
				{
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Metodo", DbType="VarChar(MAX)")]
		public string Metodo
		{
			get
			{
				return this._Metodo;
			}
			set
			{
				if ((this._Metodo != value))
				{
					this.SendPropertyChanging();
					this._Metodo = value;
					this.SendPropertyChanged("Metodo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Subject", DbType="VarChar(MAX)")]
		public string Subject
		{
			get
			{
				return this._Subject;
			}
			set
			{
				if ((this._Subject != value))
				{
					this.SendPropertyChanging();
					this._Subject = value;
					this.SendPropertyChanged("Subject");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The notice is skipped when there are no subscribers.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A fresh argument per change carries the property name to listeners.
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
