namespace ZALLADOR.Objetos
{
    public class Status:Base
    {
        // StatusID de un registro de HistorialDeCambio cuando un dato se modifica, el 19 de los demás servicios.
        public const int Modificado = 19;

        public string Descripcion { get; set; }
    }
}
