/*
 * A subdomain entry with its channel and flags, and a page of such entries with the page count.
 */
namespace ZALLADOR.Objetos
{
    public class Subdominio
    {
        public string nombre { get; set; }
        public string url { get; set; }
        public bool activo { get; set; }
        public int CanalID { get; set; }
        public int ID { get; set; }
        public bool Landing { get; set; }
    }

    public class SubdominioPaginado
    {
        public Subdominio[] Subdominios { get; set; }
        public int CantidadPaginas { get; set; }
    }
}
