/*
 * Maps one row of the dbo.FormatoBoleto table to an object through LINQ to SQL attributes. The row
 * holds a name, an identity key and an optional last-modified time. It also has three text columns
 * (Boca, BocaOpcional, Datamax), each paired with a binary image column. Every setter follows the
 * same order: compare with the stored value, raise PropertyChanging, store the value, then raise
 * PropertyChanged with the property's name. A DataContext tracking the object needs the changing
 * notification to arrive before the field changes. Assigning an equal value raises nothing, so
 * nothing is marked as modified.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FormatoBoleto")]
	public class FormatoBoleto : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every instance, so each changing notification reuses one argument object with
		/// an empty property name. Listeners learn that something is about to change, but not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Boca;
		
		private string _BocaOpcional;
		
		private string _Datamax;
		
		private int _ID;
		
		private System.Data.Linq.Binary _ImageBocaOpcional;
		
		private System.Data.Linq.Binary _ImagenBoca;
		
		private System.Data.Linq.Binary _ImagenDatamax;
		
		private System.Nullable<System.DateTime> _LastModified;
		
		private string _Nombre;
		
		public FormatoBoleto()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Boca", DbType="VarChar(MAX)")]
		public string Boca
		{
			get
			{
				return this._Boca;
			}
			set
			{
				// String inequality compares contents, so assigning an identical string, or null
				// over null, skips both events and leaves the row unchanged.
				if ((this._Boca != value))
				{
					this.SendPropertyChanging();
					this._Boca = value;
					this.SendPropertyChanged("Boca");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BocaOpcional", DbType="VarChar(MAX)")]
		public string BocaOpcional
		{
			get
			{
				return this._BocaOpcional;
			}
			set
			{
				if ((this._BocaOpcional != value))
				{
					this.SendPropertyChanging();
					this._BocaOpcional = value;
					this.SendPropertyChanged("BocaOpcional");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Datamax", DbType="VarChar(MAX)")]
		public string Datamax
		{
			get
			{
				return this._Datamax;
			}
			set
			{
				if ((this._Datamax != value))
				{
					this.SendPropertyChanging();
					this._Datamax = value;
					this.SendPropertyChanged("Datamax");
				}
			}
		}
		
		/// <summary>
		/// The database generates this key on insert. AutoSync.OnInsert copies the generated value
		/// back into _ID after submission. Until then a new object carries 0.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImageBocaOpcional", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary ImageBocaOpcional
		{
			get
			{
				return this._ImageBocaOpcional;
			}
			set
			{
				// Binary's inequality operator compares the wrapped bytes, so a new Binary holding
				// the same bytes as the stored one raises no events.
				if ((this._ImageBocaOpcional != value))
				{
					this.SendPropertyChanging();
					this._ImageBocaOpcional = value;
					this.SendPropertyChanged("ImageBocaOpcional");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImagenBoca", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary ImagenBoca
		{
			get
			{
				return this._ImagenBoca;
			}
			set
			{
				if ((this._ImagenBoca != value))
				{
					this.SendPropertyChanging();
					this._ImagenBoca = value;
					this.SendPropertyChanged("ImagenBoca");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImagenDatamax", DbType="VarBinary(MAX)")]
		public System.Data.Linq.Binary ImagenDatamax
		{
			get
			{
				return this._ImagenDatamax;
			}
			set
			{
				if ((this._ImagenDatamax != value))
				{
					this.SendPropertyChanging();
					this._ImagenDatamax = value;
					this.SendPropertyChanged("ImagenDatamax");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastModified", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastModified
		{
			get
			{
				return this._LastModified;
			}
			set
			{
				// Nullable comparison treats null against null as equal and null against any value
				// as different. Clearing an already empty timestamp therefore raises nothing.
				if ((this._LastModified != value))
				{
					this.SendPropertyChanging();
					this._LastModified = value;
					this.SendPropertyChanged("LastModified");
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber the event field is null and the call is skipped, so setters work
			// on objects no DataContext is tracking.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			// Unlike the changing notification, each call builds new arguments carrying the name
			// of the property that was just stored.
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
