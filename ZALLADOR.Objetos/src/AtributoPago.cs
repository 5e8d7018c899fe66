/*
 * Name and value attribute of a payment, with an order number and the fields of Base.
 */
namespace ZALLADOR.Objetos
{
    public class AtributoPago : Base
    {
        public int Orden { get; set; }
        public string Nombre { get; set; }
        public string Valor { get; set; }
    }
}
