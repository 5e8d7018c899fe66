namespace ZALLADOR.Objetos
{
    using System;
    /// <summary>
    /// Class for list of FacturaPorFuncion
    /// </summary>
    public class ListaFacturaPorFuncion
    {
        /// <summary>
        /// Lista de facturas por funcion
        /// </summary>
        public FacturaPorFuncion[] facturas
        {
            get;
            set;
        }

        /// <summary>
        /// Cantidad de paginas
        /// </summary>
        public Int32 cantidadPaginas
        {
            get;
            set;
        }
    }
}
