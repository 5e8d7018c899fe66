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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Pago")]
	public class Pago : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private decimal _Monto;
		
		private System.DateTime _Fecha;
		
		private bool _EsAnticipo;
		
		private System.Nullable<int> _TransaccionID;
		
		private int _TipoPagoID;

        private System.Nullable<int> _CodeID;

        private System.Nullable<decimal> _MontoUSD;

		private EntitySet<Mudanza> _Mudanzas;

        private EntitySet<FacturaPago> _FacturaPagos;
		
		private EntityRef<TipoPago> _TipoPago;
		
		private EntityRef<Transaccion> _Transaccion;

        public Pago()
		{
			this._Mudanzas = new EntitySet<Mudanza>(new Action<Mudanza>(this.attach_Mudanzas), new Action<Mudanza>(this.detach_Mudanzas));
            this._FacturaPagos = new EntitySet<FacturaPago>(new Action<FacturaPago>(this.attach_FacturaPagos), new Action<FacturaPago>(this.detach_FacturaPagos));
			this._TipoPago = default(EntityRef<TipoPago>);
			this._Transaccion = default(EntityRef<Transaccion>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Monto", DbType="Money NOT NULL")]
		public decimal Monto
		{
			get
			{
				return this._Monto;
			}
			set
			{
				if ((this._Monto != value))
				{
                    this.SendPropertyChanging();
					this._Monto = value;
					this.SendPropertyChanged("Monto");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EsAnticipo", DbType="Bit NOT NULL")]
		public bool EsAnticipo
		{
			get
			{
				return this._EsAnticipo;
			}
			set
			{
				if ((this._EsAnticipo != value))
				{
                    this.SendPropertyChanging();
					this._EsAnticipo = value;
					this.SendPropertyChanged("EsAnticipo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransaccionID", DbType="Int")]
		public System.Nullable<int> TransaccionID
		{
			get
			{
				return this._TransaccionID;
			}
			set
			{
				if ((this._TransaccionID != value))
				{
					if (this._Transaccion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
					this._TransaccionID = value;
					this.SendPropertyChanged("TransaccionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoPagoID", DbType="Int NOT NULL")]
		public int TipoPagoID
		{
			get
			{
				return this._TipoPagoID;
			}
			set
			{
				if ((this._TipoPagoID != value))
				{
					if (this._TipoPago.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
					this._TipoPagoID = value;
					this.SendPropertyChanged("TipoPagoID");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CodeID", DbType = "Int")]
        public System.Nullable<int> CodeID
        {
            get
            {
                return this._CodeID;
            }
            set
            {
                if ((this._CodeID != value))
                {
                    this.SendPropertyChanging();
                    this._CodeID = value;
                    this.SendPropertyChanged("CodeID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MontoUSD", DbType = "Money")]
        public System.Nullable<decimal> MontoUSD
        {
            get
            {
                return this._MontoUSD;
            }
            set
            {
                if ((this._MontoUSD != value))
                {
                    this.SendPropertyChanging();
                    this._MontoUSD = value;
                    this.SendPropertyChanged("MontoUSD");
                }
            }
        }


        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pago_Mudanza", Storage="_Mudanzas", ThisKey="ID", OtherKey="PagoID")]
		public EntitySet<Mudanza> Mudanzas
		{
			get
			{
				return this._Mudanzas;
			}
			set
			{
				this._Mudanzas.Assign(value);
			}
		}

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pago_FacturaPago", Storage="_FacturaPagos", ThisKey="ID", OtherKey="PagoID")]
		public EntitySet<FacturaPago> FacturaPagos
		{
			get
			{
				return this._FacturaPagos;
			}
			set
			{
				this._FacturaPagos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipoPago_Pago", Storage="_TipoPago", ThisKey="TipoPagoID", OtherKey="ID", IsForeignKey=true)]
		public TipoPago TipoPago
		{
			get
			{
				return this._TipoPago.Entity;
			}
			set
			{
				TipoPago previousValue = this._TipoPago.Entity;
				if (((previousValue != value) 
							|| (this._TipoPago.HasLoadedOrAssignedValue == false)))
				{
                    this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TipoPago.Entity = null;
						previousValue.Pagos.Remove(this);
					}
					this._TipoPago.Entity = value;
					if ((value != null))
					{
						value.Pagos.Add(this);
						this._TipoPagoID = value.ID;
					}
					else
					{
						this._TipoPagoID = default(int);
					}
					this.SendPropertyChanged("TipoPago");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Transaccion_Pago", Storage="_Transaccion", ThisKey="TransaccionID", OtherKey="ID", IsForeignKey=true)]
		public Transaccion Transaccion
		{
			get
			{
				return this._Transaccion.Entity;
			}
			set
			{
				Transaccion previousValue = this._Transaccion.Entity;
				if (((previousValue != value) 
							|| (this._Transaccion.HasLoadedOrAssignedValue == false)))
				{
                    this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Transaccion.Entity = null;
						previousValue.Pagos.Remove(this);
					}
					this._Transaccion.Entity = value;
					if ((value != null))
					{
						value.Pagos.Add(this);
						this._TransaccionID = value.ID;
					}
					else
					{
						this._TransaccionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Transaccion");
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
		
		private void attach_Mudanzas(Mudanza entity)
		{
			this.SendPropertyChanging();
			entity.Pago = this;
		}
		
		private void detach_Mudanzas(Mudanza entity)
		{
			this.SendPropertyChanging();
			entity.Pago = null;
		}

        private void attach_FacturaPagos(FacturaPago entity)
		{
			this.SendPropertyChanging();
			entity.Pago = this;
		}
		
		private void detach_FacturaPagos(FacturaPago entity)
		{
			this.SendPropertyChanging();
			entity.Pago = null;
		}

	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FacturaPago")]
	public class FacturaPago : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FacturaID;
		
		private int _PagoID;
		
		private EntityRef<Pago> _Pago;
		
		private EntityRef<Factura> _Factura;
		
		public FacturaPago()
		{
			this._Pago = default(EntityRef<Pago>);
			this._Factura = default(EntityRef<Factura>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FacturaID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int FacturaID
		{
			get
			{
				return this._FacturaID;
			}
			set
			{
				if ((this._FacturaID != value))
				{
					if (this._Factura.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
					this._FacturaID = value;
					this.SendPropertyChanged("FacturaID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PagoID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int PagoID
		{
			get
			{
				return this._PagoID;
			}
			set
			{
				if ((this._PagoID != value))
				{
					if (this._Pago.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
					this._PagoID = value;
					this.SendPropertyChanged("PagoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pago_FacturaPago", Storage="_Pago", ThisKey="PagoID", OtherKey="ID", IsForeignKey=true)]
		public Pago Pago
		{
			get
			{
				return this._Pago.Entity;
			}
			set
			{
				Pago previousValue = this._Pago.Entity;
				if (((previousValue != value) 
							|| (this._Pago.HasLoadedOrAssignedValue == false)))
				{
                    this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Pago.Entity = null;
						previousValue.FacturaPagos.Remove(this);
					}
					this._Pago.Entity = value;
					if ((value != null))
					{
						value.FacturaPagos.Add(this);
						this._PagoID = value.ID;
					}
					else
					{
						this._PagoID = default(int);
					}
					this.SendPropertyChanged("Pago");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Factura_FacturaPago", Storage="_Factura", ThisKey="FacturaID", OtherKey="ID", IsForeignKey=true)]
		public Factura Factura
		{
			get
			{
				return this._Factura.Entity;
			}
			set
			{
				Factura previousValue = this._Factura.Entity;
				if (((previousValue != value) 
							|| (this._Factura.HasLoadedOrAssignedValue == false)))
				{
                    this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Factura.Entity = null;
						previousValue.FacturaPagos.Remove(this);
					}
					this._Factura.Entity = value;
					if ((value != null))
					{
						value.FacturaPagos.Add(this);
						this._FacturaID = value.ID;
					}
					else
					{
						this._FacturaID = default(int);
					}
					this.SendPropertyChanged("Factura");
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

    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Region")]
	public class Region : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nombre;
		
		private EntitySet<AgrupacionPaisesPorRegion> _AgrupacionPaisesPorRegions;
		
		private EntitySet<Carrusel> _Carrusels;

        private EntitySet<BannerPai> _BannerPais;
		
		public Region()
		{
			this._AgrupacionPaisesPorRegions = new EntitySet<AgrupacionPaisesPorRegion>(new Action<AgrupacionPaisesPorRegion>(this.attach_AgrupacionPaisesPorRegions), new Action<AgrupacionPaisesPorRegion>(this.detach_AgrupacionPaisesPorRegions));
			this._Carrusels = new EntitySet<Carrusel>(new Action<Carrusel>(this.attach_Carrusels), new Action<Carrusel>(this.detach_Carrusels));
            this._BannerPais = new EntitySet<BannerPai>(new Action<BannerPai>(this.attach_BannerPais), new Action<BannerPai>(this.detach_BannerPais));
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Region_AgrupacionPaisesPorRegion", Storage="_AgrupacionPaisesPorRegions", ThisKey="ID", OtherKey="RegionID")]
		public EntitySet<AgrupacionPaisesPorRegion> AgrupacionPaisesPorRegions
		{
			get
			{
				return this._AgrupacionPaisesPorRegions;
			}
			set
			{
				this._AgrupacionPaisesPorRegions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Region_Carrusel", Storage="_Carrusels", ThisKey="ID", OtherKey="PaisID")]
		public EntitySet<Carrusel> Carrusels
		{
			get
			{
				return this._Carrusels;
			}
			set
			{
				this._Carrusels.Assign(value);
			}
		}

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Region_BannerPai", Storage = "_BannerPais", ThisKey = "ID", OtherKey = "PaisID")]
        public EntitySet<BannerPai> BannerPais
        {
            get
            {
                return this._BannerPais;
            }
            set
            {
                this._BannerPais.Assign(value);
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
		
		private void attach_AgrupacionPaisesPorRegions(AgrupacionPaisesPorRegion entity)
		{
			this.SendPropertyChanging();
			entity.Region = this;
		}
		
		private void detach_AgrupacionPaisesPorRegions(AgrupacionPaisesPorRegion entity)
		{
			this.SendPropertyChanging();
			entity.Region = null;
		}
		
		private void attach_Carrusels(Carrusel entity)
		{
			this.SendPropertyChanging();
			entity.Region = this;
		}
		
		private void detach_Carrusels(Carrusel entity)
		{
			this.SendPropertyChanging();
			entity.Region = null;
		}

        private void attach_BannerPais(BannerPai entity)
        {
            this.SendPropertyChanging();
            entity.Region = this;
        }

        private void detach_BannerPais(BannerPai entity)
        {
            this.SendPropertyChanging();
            entity.Region = null;
        }

    }
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgrupacionPaisesPorRegion")]
	public class AgrupacionPaisesPorRegion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _PaisID;
		
		private int _RegionID;
		
		private EntityRef<Pais> _Pais;
		
		private EntityRef<Region> _Region;
		
		public AgrupacionPaisesPorRegion()
		{
			this._Pais = default(EntityRef<Pais>);
			this._Region = default(EntityRef<Region>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaisID", DbType="Int NOT NULL")]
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
					if (this._Pais.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
					this._PaisID = value;
					this.SendPropertyChanged("PaisID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegionID", DbType="Int NOT NULL")]
		public int RegionID
		{
			get
			{
				return this._RegionID;
			}
			set
			{
				if ((this._RegionID != value))
				{
					if (this._Region.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
					this._RegionID = value;
					this.SendPropertyChanged("RegionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Pais_AgrupacionPaisesPorRegion", Storage="_Pais", ThisKey="PaisID", OtherKey="ID", IsForeignKey=true)]
		public Pais Pais
		{
			get
			{
				return this._Pais.Entity;
			}
			set
			{
				Pais previousValue = this._Pais.Entity;
				if (((previousValue != value) 
							|| (this._Pais.HasLoadedOrAssignedValue == false)))
				{
                    this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Pais.Entity = null;
						previousValue.AgrupacionPaisesPorRegions.Remove(this);
					}
					this._Pais.Entity = value;
					if ((value != null))
					{
						value.AgrupacionPaisesPorRegions.Add(this);
						this._PaisID = value.ID;
					}
					else
					{
						this._PaisID = default(int);
					}
					this.SendPropertyChanged("Pais");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Region_AgrupacionPaisesPorRegion", Storage="_Region", ThisKey="RegionID", OtherKey="ID", IsForeignKey=true)]
		public Region Region
		{
			get
			{
				return this._Region.Entity;
			}
			set
			{
				Region previousValue = this._Region.Entity;
				if (((previousValue != value) 
							|| (this._Region.HasLoadedOrAssignedValue == false)))
				{
                    this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Region.Entity = null;
						previousValue.AgrupacionPaisesPorRegions.Remove(this);
					}
					this._Region.Entity = value;
					if ((value != null))
					{
						value.AgrupacionPaisesPorRegions.Add(this);
						this._RegionID = value.ID;
					}
					else
					{
						this._RegionID = default(int);
					}
					this.SendPropertyChanged("Region");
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
