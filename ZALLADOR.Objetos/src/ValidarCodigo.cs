/*
 * Holds the input and result of checking a promo code. ValidarCodigo carries the code, its
 * function, the invoice amount and tickets, the channel flags, and the outcome: valid flag,
 * discount, error code and message. GenerarCodigos asks for a number of codes linked to functions.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class ValidarCodigo
    {
        public int CodeID { get; set; }
        public String Codigo { get; set; }
        public Boolean Valido { get; set; }
        public Boolean esPorcentual { get; set; }
        public Decimal montoDescuento { get; set; }
        public int FuncionID { get; set; }
        public Decimal MontoFactura { get; set; }
        /// <summary>
        /// An int code kept beside Valido and msg; the class does not tie the three together.
        /// </summary>
        public int Error { get; set; }
        public String msg { get; set; }
        public Boolean Web { get; set; }
        public Boolean Taquilla { get; set; }
        public Boleto[] Tickets { get; set; }
        public int suscripcionID { get; set; }
    }


    public class GenerarCodigos
    {
        public int Cantidad { get; set; }
        public CodeFuncion[] CodigosFuncionGenerar { get; set; }
    }
}
