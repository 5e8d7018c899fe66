/*
 * Maps dbo.VideoTitle rows describing a video title: text fields, publication and release data,
 * access and image flags, and one-time purchase and rental pricing. Every setter raises
 * PropertyChanging before and PropertyChanged after a real change, so a DataContext can track
 * edits. ProductoraID is the only foreign key with a reference, Productora, and the two are kept
 * in step. EmpresaID and UsuarioID are plain nullable integers with no reference. The videotitle1
 * property is stored in the column named videotitle.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.VideoTitle")]
	public class VideoTitle : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Reused for every pending change, so handlers cannot tell from it which property is
		/// changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field for the foreign key; the Productora setter writes it directly, which is
		/// how that setter changes it without tripping the guard in ProductoraID.
		/// </summary>
		private System.Nullable<int> _ProductoraID;
		
		private System.Nullable<int> _EmpresaID;
		
		private bool _Free;
		
		private int _ID;
		
		private string _Incluye;
		
		private string _LinkAcceso;
		
		private string _NoOlvides;
		
		private string _Url;
		
		private System.Nullable<int> _UsuarioID;
		
		private bool _catalogoImage;
		
		private string _categories;
		
		private string _contentAccess;
		
		private System.Nullable<System.DateTime> _expirationDate;
		
		private string _fullDescription;
		
		private int _loginVideoID;
		
		private bool _oneTimePurchase;
		
		private System.Nullable<decimal> _oneTimePurchaseAmount;
		
		private bool _playerImage;
		
		private string _publicationStatus;
		
		private System.DateTime _releaseDate;
		
		private bool _rentalPrice;
		
		private System.Nullable<decimal> _rentalPriceAmount;
		
		private System.Nullable<int> _rentalPriceTime;
		
		private string _shortDescription;
		
		private bool _videoSubtitle;
		
		private string _videotitle1;
		
		/// <summary>
		/// Deferred reference to the Productora row; once it is loaded or assigned, ProductoraID
		/// can no longer be set directly.
		/// </summary>
		private EntityRef<Productora> _Productora;
		
		public VideoTitle()
		{
			this._Productora = default(EntityRef<Productora>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoraID", DbType="Int")]
		public System.Nullable<int> ProductoraID
		{
			get
			{
				return this._ProductoraID;
			}
			set
			{
				if ((this._ProductoraID != value))
				{
					// Setting the key while Productora is resolved would leave the two
					// disagreeing, so this throws; assign Productora instead.
					if (this._Productora.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProductoraID = value;
					this.SendPropertyChanged("ProductoraID");
				}
			}
		}
		
		/// <summary>
		/// Nullable with no association, so any value, including null, is stored here without
		/// checks.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmpresaID", DbType="Int")]
		public System.Nullable<int> EmpresaID
		{
			get
			{
				return this._EmpresaID;
			}
			set
			{
				if ((this._EmpresaID != value))
				{
					this.SendPropertyChanging();
					this._EmpresaID = value;
					this.SendPropertyChanged("EmpresaID");
				}
			}
		}
		
		/// <summary>
		/// Free, oneTimePurchase and rentalPrice are independent Bit NOT NULL flags; nothing in
		/// this class stops several from being true at once or ties them to the amount fields.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Free", DbType="Bit NOT NULL")]
		public bool Free
		{
			get
			{
				return this._Free;
			}
			set
			{
				if ((this._Free != value))
				{
					this.SendPropertyChanging();
					this._Free = value;
					this.SendPropertyChanged("Free");
				}
			}
		}
		
		/// <summary>
		/// Identity column: the database assigns ID on insert and AutoSync.OnInsert copies it back,
		/// so it reads 0 before submit.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Incluye", DbType="VarChar(MAX)")]
		public string Incluye
		{
			get
			{
				return this._Incluye;
			}
			set
			{
				if ((this._Incluye != value))
				{
					this.SendPropertyChanging();
					this._Incluye = value;
					this.SendPropertyChanged("Incluye");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LinkAcceso", DbType="VarChar(MAX)")]
		public string LinkAcceso
		{
			get
			{
				return this._LinkAcceso;
			}
			set
			{
				if ((this._LinkAcceso != value))
				{
					this.SendPropertyChanging();
					this._LinkAcceso = value;
					this.SendPropertyChanged("LinkAcceso");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NoOlvides", DbType="VarChar(MAX)")]
		public string NoOlvides
		{
			get
			{
				return this._NoOlvides;
			}
			set
			{
				if ((this._NoOlvides != value))
				{
					this.SendPropertyChanging();
					this._NoOlvides = value;
					this.SendPropertyChanged("NoOlvides");
				}
			}
		}
		
		/// <summary>
		/// VarChar stores non-Unicode text, so characters outside the database code page may not
		/// round-trip through Url or the other VarChar(MAX) strings.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Url", DbType="VarChar(MAX)")]
		public string Url
		{
			get
			{
				return this._Url;
			}
			set
			{
				if ((this._Url != value))
				{
					this.SendPropertyChanging();
					this._Url = value;
					this.SendPropertyChanged("Url");
				}
			}
		}
		
		/// <summary>
		/// Nullable and not linked to any reference, unlike ProductoraID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsuarioID", DbType="Int")]
		public System.Nullable<int> UsuarioID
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
		
		/// <summary>
		/// Lowercase property names match their column names exactly, since the Column attribute
		/// gives no Name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_catalogoImage", DbType="Bit NOT NULL")]
		public bool catalogoImage
		{
			get
			{
				return this._catalogoImage;
			}
			set
			{
				if ((this._catalogoImage != value))
				{
					this.SendPropertyChanging();
					this._catalogoImage = value;
					this.SendPropertyChanged("catalogoImage");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categories", DbType="VarChar(MAX)")]
		public string categories
		{
			get
			{
				return this._categories;
			}
			set
			{
				if ((this._categories != value))
				{
					this.SendPropertyChanging();
					this._categories = value;
					this.SendPropertyChanged("categories");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contentAccess", DbType="VarChar(MAX)")]
		public string contentAccess
		{
			get
			{
				return this._contentAccess;
			}
			set
			{
				if ((this._contentAccess != value))
				{
					this.SendPropertyChanging();
					this._contentAccess = value;
					this.SendPropertyChanged("contentAccess");
				}
			}
		}
		
		/// <summary>
		/// Null means no expiration value is stored; nothing here compares it with releaseDate.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_expirationDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> expirationDate
		{
			get
			{
				return this._expirationDate;
			}
			set
			{
				if ((this._expirationDate != value))
				{
					this.SendPropertyChanging();
					this._expirationDate = value;
					this.SendPropertyChanged("expirationDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fullDescription", DbType="VarChar(MAX)")]
		public string fullDescription
		{
			get
			{
				return this._fullDescription;
			}
			set
			{
				if ((this._fullDescription != value))
				{
					this.SendPropertyChanging();
					this._fullDescription = value;
					this.SendPropertyChanged("fullDescription");
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL without an association, so 0 is stored if it is never set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_loginVideoID", DbType="Int NOT NULL")]
		public int loginVideoID
		{
			get
			{
				return this._loginVideoID;
			}
			set
			{
				if ((this._loginVideoID != value))
				{
					this.SendPropertyChanging();
					this._loginVideoID = value;
					this.SendPropertyChanged("loginVideoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_oneTimePurchase", DbType="Bit NOT NULL")]
		public bool oneTimePurchase
		{
			get
			{
				return this._oneTimePurchase;
			}
			set
			{
				if ((this._oneTimePurchase != value))
				{
					this.SendPropertyChanging();
					this._oneTimePurchase = value;
					this.SendPropertyChanged("oneTimePurchase");
				}
			}
		}
		
		/// <summary>
		/// Decimal(18,2) keeps 2 digits after the point and at most 16 before it; the amount may be
		/// null even when oneTimePurchase is true.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_oneTimePurchaseAmount", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> oneTimePurchaseAmount
		{
			get
			{
				return this._oneTimePurchaseAmount;
			}
			set
			{
				if ((this._oneTimePurchaseAmount != value))
				{
					this.SendPropertyChanging();
					this._oneTimePurchaseAmount = value;
					this.SendPropertyChanged("oneTimePurchaseAmount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_playerImage", DbType="Bit NOT NULL")]
		public bool playerImage
		{
			get
			{
				return this._playerImage;
			}
			set
			{
				if ((this._playerImage != value))
				{
					this.SendPropertyChanging();
					this._playerImage = value;
					this.SendPropertyChanged("playerImage");
				}
			}
		}
		
		/// <summary>
		/// Free text; this class enforces no set of allowed status values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publicationStatus", DbType="VarChar(MAX)")]
		public string publicationStatus
		{
			get
			{
				return this._publicationStatus;
			}
			set
			{
				if ((this._publicationStatus != value))
				{
					this.SendPropertyChanging();
					this._publicationStatus = value;
					this.SendPropertyChanged("publicationStatus");
				}
			}
		}
		
		/// <summary>
		/// DateTime NOT NULL: a new instance holds default(DateTime), which lies below the range of
		/// the SQL DateTime type, so a value must be assigned before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_releaseDate", DbType="DateTime NOT NULL")]
		public System.DateTime releaseDate
		{
			get
			{
				return this._releaseDate;
			}
			set
			{
				if ((this._releaseDate != value))
				{
					this.SendPropertyChanging();
					this._releaseDate = value;
					this.SendPropertyChanged("releaseDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rentalPrice", DbType="Bit NOT NULL")]
		public bool rentalPrice
		{
			get
			{
				return this._rentalPrice;
			}
			set
			{
				if ((this._rentalPrice != value))
				{
					this.SendPropertyChanging();
					this._rentalPrice = value;
					this.SendPropertyChanged("rentalPrice");
				}
			}
		}
		
		/// <summary>
		/// Same Decimal(18,2) limits as oneTimePurchaseAmount; like rentalPriceTime, it is optional
		/// even when rentalPrice is true.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rentalPriceAmount", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> rentalPriceAmount
		{
			get
			{
				return this._rentalPriceAmount;
			}
			set
			{
				if ((this._rentalPriceAmount != value))
				{
					this.SendPropertyChanging();
					this._rentalPriceAmount = value;
					this.SendPropertyChanged("rentalPriceAmount");
				}
			}
		}
		
		/// <summary>
		/// Nullable and stored as given, with no range check in this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rentalPriceTime", DbType="Int")]
		public System.Nullable<int> rentalPriceTime
		{
			get
			{
				return this._rentalPriceTime;
			}
			set
			{
				if ((this._rentalPriceTime != value))
				{
					this.SendPropertyChanging();
					this._rentalPriceTime = value;
					this.SendPropertyChanged("rentalPriceTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_shortDescription", DbType="VarChar(MAX)")]
		public string shortDescription
		{
			get
			{
				return this._shortDescription;
			}
			set
			{
				if ((this._shortDescription != value))
				{
					this.SendPropertyChanging();
					this._shortDescription = value;
					this.SendPropertyChanged("shortDescription");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_videoSubtitle", DbType="Bit NOT NULL")]
		public bool videoSubtitle
		{
			get
			{
				return this._videoSubtitle;
			}
			set
			{
				if ((this._videoSubtitle != value))
				{
					this.SendPropertyChanging();
					this._videoSubtitle = value;
					this.SendPropertyChanged("videoSubtitle");
				}
			}
		}
		
		/// <summary>
		/// The Name parameter maps this property to the videotitle column, so C# queries use
		/// videotitle1 while SQL sees videotitle.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="videotitle", Storage="_videotitle1", DbType="VarChar(MAX)")]
		public string videotitle1
		{
			get
			{
				return this._videotitle1;
			}
			set
			{
				if ((this._videotitle1 != value))
				{
					this.SendPropertyChanging();
					this._videotitle1 = value;
					this.SendPropertyChanged("videotitle1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Productora_VideoTitle", Storage="_Productora", ThisKey="ProductoraID", OtherKey="ID", IsForeignKey=true)]
		public Productora Productora
		{
			get
			{
				return this._Productora.Entity;
			}
			set
			{
				Productora previousValue = this._Productora.Entity;
				// Runs when the reference changes or when it has never been loaded or assigned, so
				// even a first null assignment marks it assigned.
				if (((previousValue != value) 
							|| (this._Productora.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before removing from the old Productora's
						// VideoTitles keeps this row from still pointing at it during the removal.
						this._Productora.Entity = null;
						previousValue.VideoTitles.Remove(this);
					}
					this._Productora.Entity = value;
					if ((value != null))
					{
						value.VideoTitles.Add(this);
						// Copies the new ID into the backing field, bypassing the guarded
						// ProductoraID setter; e.g. a Productora with ID 5 makes ProductoraID 5.
						this._ProductoraID = value.ID;
					}
					else
					{
						// Clearing sets ProductoraID to null rather than 0, so the row references
						// no Productora.
						this._ProductoraID = default(Nullable<int>);
					}
					// Only "Productora" is announced; listeners to "ProductoraID" are not told
					// that the key moved.
					this.SendPropertyChanged("Productora");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before the write so a tracker can capture the old values; does nothing when there
		/// are no subscribers.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Creates a new args object for each change, carrying the name of the property that
		/// changed.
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
