namespace ZALLADOR.Objetos
{
    public class Status:Base
    {
        public string Descripcion { get; set; }
    }
}
