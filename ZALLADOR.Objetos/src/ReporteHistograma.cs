/*
 * One histogram point: a count and an amount for a date.
 */
using System;


namespace ZALLADOR.Objetos
{
    public class ReporteHistograma
    {
        public Int32 Cantidad;
        public Decimal Monto;
        public DateTime Fecha;
    }
}
