/*
 * Room record inheriting Base, with capacity, its RecintoID, numbering type, status, map text and
 * its Distribucion array.
 */
namespace ZALLADOR.Objetos
{
    public  class Sala :Base
    {
        public int  Capacidad { get; set; }
        public int RecintoID { get; set; }
        public string  Nombre { get; set; }
        public string TipoNumeracion { get; set; }
        public string Status { get; set; }
        public string Mapa { get; set; }
        public Distribucion[] Distribuciones { get; set; }
	
    }
}
