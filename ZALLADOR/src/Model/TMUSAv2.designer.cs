#pragma warning disable 1591

namespace ZALLADOR.Model
{
	using System;
	using System.ComponentModel;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Producto")]
	public class Producto : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _TipoProductoID;
		
		private string _Nombre;
		
		private string _Descripcion;
		
		private int _StatusID;
		
		private System.Nullable<int> _TipoGeneroID;
		
		private System.Nullable<int> _ProveedorID;
		
		private System.Nullable<int> _EmpresaID;
		
		private bool _VentaCanales;
		
		private System.Nullable<bool> _VentaTaquilla;
		
		private decimal _BaseWeb;
		
		private decimal _BaseTaquilla;
		
		private decimal _ComisionWeb;
		
		private decimal _ComisionTaquilla;
		
		private decimal _TotalWeb;
		
		private decimal _TotalTaquilla;
		
		private EntitySet<ProductoDesglose> _ProductoDesgloses;
		
		private EntityRef<Proveedor> _Proveedor;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<TipoGenero> _TipoGenero;
		
		private EntityRef<TipoProducto> _TipoProducto;
		
		public Producto()
		{
			this._ProductoDesgloses = new EntitySet<ProductoDesglose>(new Action<ProductoDesglose>(this.attach_ProductoDesgloses), new Action<ProductoDesglose>(this.detach_ProductoDesgloses));
			this._Proveedor = default(EntityRef<Proveedor>);
			this._Status = default(EntityRef<Status>);
			this._TipoGenero = default(EntityRef<TipoGenero>);
			this._TipoProducto = default(EntityRef<TipoProducto>);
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoProductoID", DbType="Int NOT NULL")]
		public int TipoProductoID
		{
			get
			{
				return this._TipoProductoID;
			}
			set
			{
				if ((this._TipoProductoID != value))
				{
					if (this._TipoProducto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TipoProductoID = value;
					this.SendPropertyChanged("TipoProductoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="VarChar(200)")]
		public string Descripcion
		{
			get
			{
				return this._Descripcion;
			}
			set
			{
				if ((this._Descripcion != value))
				{
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int NOT NULL")]
		public int StatusID
		{
			get
			{
				return this._StatusID;
			}
			set
			{
				if ((this._StatusID != value))
				{
					if (this._Status.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._StatusID = value;
					this.SendPropertyChanged("StatusID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoGeneroID", DbType="Int")]
		public System.Nullable<int> TipoGeneroID
		{
			get
			{
				return this._TipoGeneroID;
			}
			set
			{
				if ((this._TipoGeneroID != value))
				{
					if (this._TipoGenero.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TipoGeneroID = value;
					this.SendPropertyChanged("TipoGeneroID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProveedorID", DbType="Int")]
		public System.Nullable<int> ProveedorID
		{
			get
			{
				return this._ProveedorID;
			}
			set
			{
				if ((this._ProveedorID != value))
				{
					if (this._Proveedor.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProveedorID = value;
					this.SendPropertyChanged("ProveedorID");
				}
			}
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VentaCanales", DbType="Bit NOT NULL")]
		public bool VentaCanales
		{
			get
			{
				return this._VentaCanales;
			}
			set
			{
				if ((this._VentaCanales != value))
				{
					this.SendPropertyChanging();
					this._VentaCanales = value;
					this.SendPropertyChanged("VentaCanales");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VentaTaquilla", DbType="Bit")]
		public System.Nullable<bool> VentaTaquilla
		{
			get
			{
				return this._VentaTaquilla;
			}
			set
			{
				if ((this._VentaTaquilla != value))
				{
					this.SendPropertyChanging();
					this._VentaTaquilla = value;
					this.SendPropertyChanged("VentaTaquilla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BaseWeb", DbType="Money NOT NULL")]
		public decimal BaseWeb
		{
			get
			{
				return this._BaseWeb;
			}
			set
			{
				if ((this._BaseWeb != value))
				{
					this.SendPropertyChanging();
					this._BaseWeb = value;
					this.SendPropertyChanged("BaseWeb");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BaseTaquilla", DbType="Money NOT NULL")]
		public decimal BaseTaquilla
		{
			get
			{
				return this._BaseTaquilla;
			}
			set
			{
				if ((this._BaseTaquilla != value))
				{
					this.SendPropertyChanging();
					this._BaseTaquilla = value;
					this.SendPropertyChanged("BaseTaquilla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionWeb", DbType="Money NOT NULL")]
		public decimal ComisionWeb
		{
			get
			{
				return this._ComisionWeb;
			}
			set
			{
				if ((this._ComisionWeb != value))
				{
					this.SendPropertyChanging();
					this._ComisionWeb = value;
					this.SendPropertyChanged("ComisionWeb");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComisionTaquilla", DbType="Money NOT NULL")]
		public decimal ComisionTaquilla
		{
			get
			{
				return this._ComisionTaquilla;
			}
			set
			{
				if ((this._ComisionTaquilla != value))
				{
					this.SendPropertyChanging();
					this._ComisionTaquilla = value;
					this.SendPropertyChanged("ComisionTaquilla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TotalWeb", DbType="Money NOT NULL")]
		public decimal TotalWeb
		{
			get
			{
				return this._TotalWeb;
			}
			set
			{
				if ((this._TotalWeb != value))
				{
					this.SendPropertyChanging();
					this._TotalWeb = value;
					this.SendPropertyChanged("TotalWeb");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TotalTaquilla", DbType="Money NOT NULL")]
		public decimal TotalTaquilla
		{
			get
			{
				return this._TotalTaquilla;
			}
			set
			{
				if ((this._TotalTaquilla != value))
				{
					this.SendPropertyChanging();
					this._TotalTaquilla = value;
					this.SendPropertyChanged("TotalTaquilla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Producto_ProductoDesglose", Storage="_ProductoDesgloses", ThisKey="ID", OtherKey="ProductoID")]
		public EntitySet<ProductoDesglose> ProductoDesgloses
		{
			get
			{
				return this._ProductoDesgloses;
			}
			set
			{
				this._ProductoDesgloses.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Proveedor_Producto", Storage="_Proveedor", ThisKey="ProveedorID", OtherKey="ID", IsForeignKey=true)]
		public Proveedor Proveedor
		{
			get
			{
				return this._Proveedor.Entity;
			}
			set
			{
				Proveedor previousValue = this._Proveedor.Entity;
				if (((previousValue != value) 
							|| (this._Proveedor.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Proveedor.Entity = null;
						previousValue.Productos.Remove(this);
					}
					this._Proveedor.Entity = value;
					if ((value != null))
					{
						value.Productos.Add(this);
						this._ProveedorID = value.ID;
					}
					else
					{
						this._ProveedorID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Proveedor");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Producto", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.Productos.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Productos.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoGenero_Producto", Storage="_TipoGenero", ThisKey="TipoGeneroID", OtherKey="ID", IsForeignKey=true)]
		public TipoGenero TipoGenero
		{
			get
			{
				return this._TipoGenero.Entity;
			}
			set
			{
				TipoGenero previousValue = this._TipoGenero.Entity;
				if (((previousValue != value) 
							|| (this._TipoGenero.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TipoGenero.Entity = null;
						previousValue.Productos.Remove(this);
					}
					this._TipoGenero.Entity = value;
					if ((value != null))
					{
						value.Productos.Add(this);
						this._TipoGeneroID = value.ID;
					}
					else
					{
						this._TipoGeneroID = default(Nullable<int>);
					}
					this.SendPropertyChanged("TipoGenero");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoProducto_Producto", Storage="_TipoProducto", ThisKey="TipoProductoID", OtherKey="ID", IsForeignKey=true)]
		public TipoProducto TipoProducto
		{
			get
			{
				return this._TipoProducto.Entity;
			}
			set
			{
				TipoProducto previousValue = this._TipoProducto.Entity;
				if (((previousValue != value) 
							|| (this._TipoProducto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TipoProducto.Entity = null;
						previousValue.Productos.Remove(this);
					}
					this._TipoProducto.Entity = value;
					if ((value != null))
					{
						value.Productos.Add(this);
						this._TipoProductoID = value.ID;
					}
					else
					{
						this._TipoProductoID = default(int);
					}
					this.SendPropertyChanged("TipoProducto");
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
		
		private void attach_ProductoDesgloses(ProductoDesglose entity)
		{
			this.SendPropertyChanging();
			entity.Producto = this;
		}
		
		private void detach_ProductoDesgloses(ProductoDesglose entity)
		{
			this.SendPropertyChanging();
			entity.Producto = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProductoDesglose")]
	public class ProductoDesglose : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _ProductoID;
		
		private System.Nullable<int> _TamanoID;
		
		private int _StatusID;
		
		private int _Cantidad;
		
		private string _Color;
		
		private System.Nullable<System.DateTime> _FechaFinVenta;
		
		private System.DateTime _FechaInicioVenta;
		
		private int _CantidadVendida;
		
		private EntitySet<ProductoFuncion> _ProductoFuncions;
		
		private EntitySet<Item> _Items;
		
		private EntityRef<Producto> _Producto;
		
		private EntityRef<Status> _Status;
		
		private EntityRef<Tamano> _Tamano;
		
		public ProductoDesglose()
		{
			this._ProductoFuncions = new EntitySet<ProductoFuncion>(new Action<ProductoFuncion>(this.attach_ProductoFuncions), new Action<ProductoFuncion>(this.detach_ProductoFuncions));
			this._Items = new EntitySet<Item>(new Action<Item>(this.attach_Items), new Action<Item>(this.detach_Items));
			this._Producto = default(EntityRef<Producto>);
			this._Status = default(EntityRef<Status>);
			this._Tamano = default(EntityRef<Tamano>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductoID", DbType="Int NOT NULL")]
		public int ProductoID
		{
			get
			{
				return this._ProductoID;
			}
			set
			{
				if ((this._ProductoID != value))
				{
					if (this._Producto.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProductoID = value;
					this.SendPropertyChanged("ProductoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TamanoID", DbType="Int")]
		public System.Nullable<int> TamanoID
		{
			get
			{
				return this._TamanoID;
			}
			set
			{
				if ((this._TamanoID != value))
				{
					if (this._Tamano.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TamanoID = value;
					this.SendPropertyChanged("TamanoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int NOT NULL")]
		public int StatusID
		{
			get
			{
				return this._StatusID;
			}
			set
			{
				if ((this._StatusID != value))
				{
					if (this._Status.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._StatusID = value;
					this.SendPropertyChanged("StatusID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cantidad", DbType="Int NOT NULL")]
		public int Cantidad
		{
			get
			{
				return this._Cantidad;
			}
			set
			{
				if ((this._Cantidad != value))
				{
					this.SendPropertyChanging();
					this._Cantidad = value;
					this.SendPropertyChanged("Cantidad");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Color", DbType="VarChar(80)")]
		public string Color
		{
			get
			{
				return this._Color;
			}
			set
			{
				if ((this._Color != value))
				{
					this.SendPropertyChanging();
					this._Color = value;
					this.SendPropertyChanged("Color");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaFinVenta", DbType="DateTime")]
		public System.Nullable<System.DateTime> FechaFinVenta
		{
			get
			{
				return this._FechaFinVenta;
			}
			set
			{
				if ((this._FechaFinVenta != value))
				{
					this.SendPropertyChanging();
					this._FechaFinVenta = value;
					this.SendPropertyChanged("FechaFinVenta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FechaInicioVenta", DbType="DateTime NOT NULL")]
		public System.DateTime FechaInicioVenta
		{
			get
			{
				return this._FechaInicioVenta;
			}
			set
			{
				if ((this._FechaInicioVenta != value))
				{
					this.SendPropertyChanging();
					this._FechaInicioVenta = value;
					this.SendPropertyChanged("FechaInicioVenta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CantidadVendida", DbType="Int NOT NULL")]
		public int CantidadVendida
		{
			get
			{
				return this._CantidadVendida;
			}
			set
			{
				if ((this._CantidadVendida != value))
				{
					this.SendPropertyChanging();
					this._CantidadVendida = value;
					this.SendPropertyChanged("CantidadVendida");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProductoDesglose_ProductoFuncion", Storage="_ProductoFuncions", ThisKey="ID", OtherKey="ProductoDesgloseID")]
		public EntitySet<ProductoFuncion> ProductoFuncions
		{
			get
			{
				return this._ProductoFuncions;
			}
			set
			{
				this._ProductoFuncions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProductoDesglose_Item", Storage="_Items", ThisKey="ID", OtherKey="ProductoDesgloseID")]
		public EntitySet<Item> Items
		{
			get
			{
				return this._Items;
			}
			set
			{
				this._Items.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Producto_ProductoDesglose", Storage="_Producto", ThisKey="ProductoID", OtherKey="ID", IsForeignKey=true)]
		public Producto Producto
		{
			get
			{
				return this._Producto.Entity;
			}
			set
			{
				Producto previousValue = this._Producto.Entity;
				if (((previousValue != value) 
							|| (this._Producto.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Producto.Entity = null;
						previousValue.ProductoDesgloses.Remove(this);
					}
					this._Producto.Entity = value;
					if ((value != null))
					{
						value.ProductoDesgloses.Add(this);
						this._ProductoID = value.ID;
					}
					else
					{
						this._ProductoID = default(int);
					}
					this.SendPropertyChanged("Producto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_ProductoDesglose", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.ProductoDesgloses.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.ProductoDesgloses.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tamano_ProductoDesglose", Storage="_Tamano", ThisKey="TamanoID", OtherKey="ID", IsForeignKey=true)]
		public Tamano Tamano
		{
			get
			{
				return this._Tamano.Entity;
			}
			set
			{
				Tamano previousValue = this._Tamano.Entity;
				if (((previousValue != value) 
							|| (this._Tamano.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Tamano.Entity = null;
						previousValue.ProductoDesgloses.Remove(this);
					}
					this._Tamano.Entity = value;
					if ((value != null))
					{
						value.ProductoDesgloses.Add(this);
						this._TamanoID = value.ID;
					}
					else
					{
						this._TamanoID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Tamano");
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
		
		private void attach_ProductoFuncions(ProductoFuncion entity)
		{
			this.SendPropertyChanging();
			entity.ProductoDesglose = this;
		}
		
		private void detach_ProductoFuncions(ProductoFuncion entity)
		{
			this.SendPropertyChanging();
			entity.ProductoDesglose = null;
		}
		
		private void attach_Items(Item entity)
		{
			this.SendPropertyChanging();
			entity.ProductoDesglose = this;
		}
		
		private void detach_Items(Item entity)
		{
			this.SendPropertyChanging();
			entity.ProductoDesglose = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Tamano")]
	public class Tamano : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private string _NombreIngles;
		
		private int _StatusID;
		
		private EntitySet<ProductoDesglose> _ProductoDesgloses;
		
		private EntityRef<Status> _Status;
		
		public Tamano()
		{
			this._ProductoDesgloses = new EntitySet<ProductoDesglose>(new Action<ProductoDesglose>(this.attach_ProductoDesgloses), new Action<ProductoDesglose>(this.detach_ProductoDesgloses));
			this._Status = default(EntityRef<Status>);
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NombreIngles", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int NOT NULL")]
		public int StatusID
		{
			get
			{
				return this._StatusID;
			}
			set
			{
				if ((this._StatusID != value))
				{
					if (this._Status.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._StatusID = value;
					this.SendPropertyChanged("StatusID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tamano_ProductoDesglose", Storage="_ProductoDesgloses", ThisKey="ID", OtherKey="TamanoID")]
		public EntitySet<ProductoDesglose> ProductoDesgloses
		{
			get
			{
				return this._ProductoDesgloses;
			}
			set
			{
				this._ProductoDesgloses.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Status_Tamano", Storage="_Status", ThisKey="StatusID", OtherKey="ID", IsForeignKey=true)]
		public Status Status
		{
			get
			{
				return this._Status.Entity;
			}
			set
			{
				Status previousValue = this._Status.Entity;
				if (((previousValue != value) 
							|| (this._Status.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Status.Entity = null;
						previousValue.Tamanos.Remove(this);
					}
					this._Status.Entity = value;
					if ((value != null))
					{
						value.Tamanos.Add(this);
						this._StatusID = value.ID;
					}
					else
					{
						this._StatusID = default(int);
					}
					this.SendPropertyChanged("Status");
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
		
		private void attach_ProductoDesgloses(ProductoDesglose entity)
		{
			this.SendPropertyChanging();
			entity.Tamano = this;
		}
		
		private void detach_ProductoDesgloses(ProductoDesglose entity)
		{
			this.SendPropertyChanging();
			entity.Tamano = null;
		}
	}
}
#pragma warning restore 1591
