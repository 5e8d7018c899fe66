namespace ZALLADOR.Objetos
{
    public class Status:Base
    {
        // StatusID de un registro de HistorialDeCambio cuando un dato se modifica, el 19 de los demás servicios.
        public const int Modificado = 19;

        // StatusID de un ticket: protegido mientras se paga, reservado antes.
        public enum Ticket { Protegido = 7, Reservado = 8 }

        public string Descripcion { get; set; }
    }
}
