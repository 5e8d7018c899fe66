namespace ZALLADOR.Model
{
    /// <summary>
    /// Agrupaciones de los reportes de ventas (SgbReporte.ResumendeVentasPorFuncionesNEW): los pagos de una
    /// factura (si) y el monto de un canal (sj).
    /// </summary>
    public static class Clasificacion
    {
        /// <summary>
        /// Una factura con cuántos tipos de pago distintos la pagaron y el primero de ellos.
        /// </summary>
        public class si<T1, T2, T3>
        {
            public si(T1 facturaID, T2 pagosDistintos, T3 tipoPagoID)
            {
                FacturaID = facturaID;
                this.pagosDistintos = pagosDistintos;
                this.tipoPagoID = tipoPagoID;
            }

            public T1 FacturaID { get; private set; }
            public T2 pagosDistintos { get; private set; }
            public T3 tipoPagoID { get; private set; }
        }

        /// <summary>
        /// Un canal con un monto.
        /// </summary>
        public class sj<T1, T2>
        {
            public sj(T1 canal, T2 monto)
            {
                this.canal = canal;
                Monto = monto;
            }

            public T1 canal { get; private set; }
            public T2 Monto { get; private set; }
        }
    }
}
