namespace ZALLADOR.Objetos
{
	/// <summary>
	/// Objeto que que contiene los datos del mejor puesto respecto a su numeracion y ponderación arrojada por el procedimiento AvailableSeatsAdvanced_Selected (o el procedimiento AvailableSeatsAdvanced)
	/// </summary>
	public class PuestoMejorPuesto
	{
		/// <summary>
		/// Id del puesto
		/// </summary>
		public int id { get; set; }

		/// <summary>
		/// Numeracion arrojada por el procedimiento AvailableSeatsAdvanced_Selected (o el procedimiento AvailableSeatsAdvanced)
		/// </summary>
		public int numeracion { get; set; }

		/// <summary>
		/// Ponderacion arrojada por el procedimiento AvailableSeatsAdvanced_Selected (o el procedimiento AvailableSeatsAdvanced)
		/// </summary>
		public int ponderacion { get; set; }
	}
}
