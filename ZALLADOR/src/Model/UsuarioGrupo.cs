/*
 * Maps rows of the dbo.UsuarioGrupo table, each row pairing one GrupoID with one UsuarioID. Every
 * real change is reported through PropertyChanging and then PropertyChanged, so a LINQ to SQL
 * DataContext can track edits. No association properties are declared, so the row holds only the
 * two raw integer keys.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UsuarioGrupo")]
	public class UsuarioGrupo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance is passed for every pending change, so handlers cannot learn from it
		/// which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _GrupoID;
		
		private int _UsuarioID;
		
		public UsuarioGrupo()
		{
		}
		
		/// <summary>
		/// Both columns carry IsPrimaryKey, so a row's identity is the pair (GrupoID, UsuarioID)
		/// and not either value alone.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GrupoID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int GrupoID
		{
			get
			{
				return this._GrupoID;
			}
			set
			{
				// Assigning the current value returns early, so no change events fire and this
				// assignment does not mark the entity as modified.
				if ((this._GrupoID != value))
				{
					this.SendPropertyChanging();
					this._GrupoID = value;
					this.SendPropertyChanged("GrupoID");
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
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
