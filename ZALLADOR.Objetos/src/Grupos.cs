/*
 * A group with a name, a description and the report permissions attached to it.
 */
namespace ZALLADOR.Objetos
{
	public class Grupos
	{
		public int ID { get; set; }
		public string Nombre { get; set; }
		public string Descripcion { get; set; }
		public ReportesIntranet[] PermisosReportes { get; set; }
	}
}
