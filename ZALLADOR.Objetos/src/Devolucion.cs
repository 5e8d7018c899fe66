namespace ZALLADOR.Objetos
{
    using System;


    /// <summary>
    /// Refund of part of an invoice, tied back to the original through FacturaFuncionID, FuncionID
    /// and SeccionID.
    /// </summary>
    public  class Devolucion :Base
    {
      #region Constructores

        #endregion

        public Int32 FacturaFuncionID
        {
            get;set;
        }
        /// <summary>
        /// Es el Id de la Funcion, la que viene con la factura original
        /// </summary>
        public Int32 FuncionID
        {
            get; set;
        }

        /// <summary>
        /// Es el Id de la seccion de la factura original (el primer registro que este en la base de datos)
        /// </summary>
        public Int32 SeccionID
        {
            get;set;
        }

        public Int32 CantidadEntradas
        {
            get;set;
        }

        /// <summary>
        /// Indica si la sesion f?e finalmente impresa. en false cuando la reservacion se expira o cuando se reimprime el escain en true 
        /// </summary>
        public bool Impresa
        {
            get;set;
        }

        public bool AutorizacionTaquilla
        {
            get;set;
        }

        public decimal Monto
        {
            get;set;
        }

        public string Descripcion
        {
            get;set;
        }

        public string NombreCliente
        {
            get;set;
        }

        public string RifCliente
        {
            get;set;
        }

        public string Productora
        {
            get;set;
        }

        public string ProductoraRif
        {
            get;set;
        }


        public DateTime Fecha
        {
            get;set;
        }

        /// <summary>
        /// Null until filled; CantidadEntradas is stored apart and nothing here derives it from
        /// this array.
        /// </summary>
        public Entrada[] Entradas
        {
            get;set;
        }
        public Factura factura
        {
            get;set;
        }

        public int statusID
        {
            get;set;
        }

        /// <summary>
        /// A non-nullable DateTime, so a refund that was never printed holds DateTime.MinValue
        /// here, not null.
        /// </summary>
        public DateTime FechaImpresion
        {
            get;set;
        }

        public int CierreID
        {
            get;set;
        }

        public int TipopagoID
        {
            get;set;
        }
        #region IRegistro Members
        #endregion
    }
}
