/*
 * Holds one free-event show as plain data: its date, venue and free-event IDs, company name,
 * ticket count and time zone ID and name.
 */
namespace ZALLADOR.Objetos
{
	public class FuncionGratuita : BaseUbicacion
	{
		public System.DateTime Fecha { get; set; }
		public int RecintoID { get; set; }
		public int EventoGratuitoID { get; set; }
		public string EmpresaNombre { get; set; }
		public int CantidadTickets { get; set; }
		public string TimeZoneID { get; set; }
		public string TimeZoneNombre { get; set; }
	}
}
