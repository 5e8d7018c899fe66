/*
 * Extends Factura with the function date, the event name and the invoice-function id. This lets an
 * invoice be listed once per function while keeping all of Factura's members.
 */
namespace ZALLADOR.Objetos
{
    using System;

    public class FacturaPorFuncion : Factura
    {
        public DateTime fechaFuncion
        {
            get;
            set;
        }

        public String eventoNombre
        {
            get;
            set;
        }

        public Int32 facturaFuncionID
        {
            get;
            set;
        }
    }
}
