/*
 * Maps dbo.RegistroReimpresionReenvio rows to flat objects with no associations. Each row holds
 * two user IDs, a Fecha timestamp, the Reenvio and Reimpresion flags, and a database-generated ID.
 * Each setter skips equal values, then raises PropertyChanging before the write and
 * PropertyChanged after it, so a tracking DataContext can record the original values. The user ID
 * columns are plain integers; nothing here links them to user objects. The two flags are set
 * independently, so both or neither may be true.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RegistroReimpresionReenvio")]
	public class RegistroReimpresionReenvio : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging raise. Its empty property name means listeners learn
		/// only that something on this object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _AsignadoUsuarioID;
		
		private System.DateTime _Fecha;
		
		private int _ID;
		
		private bool _Reenvio;
		
		private bool _Reimpresion;
		
		private int _UsuarioID;
		
		/// <summary>
		/// There is nothing to initialise, because the class has no EntitySet or EntityRef fields.
		/// </summary>
		public RegistroReimpresionReenvio()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AsignadoUsuarioID", DbType="Int NOT NULL")]
		public int AsignadoUsuarioID
		{
			get
			{
				return this._AsignadoUsuarioID;
			}
			set
			{
				if ((this._AsignadoUsuarioID != value))
				{
					this.SendPropertyChanging();
					this._AsignadoUsuarioID = value;
					this.SendPropertyChanged("AsignadoUsuarioID");
				}
			}
		}
		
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
		
		/// <summary>
		/// Filled from the identity column after insert through AutoSync.OnInsert. Until then a new
		/// object reads 0.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Reenvio", DbType="Bit NOT NULL")]
		public bool Reenvio
		{
			get
			{
				return this._Reenvio;
			}
			set
			{
				// Equal values return early, so setting a flag to its current state raises no
				// events.
				if ((this._Reenvio != value))
				{
					this.SendPropertyChanging();
					this._Reenvio = value;
					this.SendPropertyChanged("Reenvio");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Reimpresion", DbType="Bit NOT NULL")]
		public bool Reimpresion
		{
			get
			{
				return this._Reimpresion;
			}
			set
			{
				if ((this._Reimpresion != value))
				{
					this.SendPropertyChanging();
					this._Reimpresion = value;
					this.SendPropertyChanged("Reimpresion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int NOT NULL")]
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
					this.SendPropertyChanging();
					this._UsuarioID = value;
					this.SendPropertyChanged("UsuarioID");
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
		/// Creates fresh args each time because, unlike the changing event, this one names the
		/// property.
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
