/*
 * One change record: which table row and field changed, its previous and new values as text, and
 * when.
 */
using System;

namespace ZALLADOR.Objetos
{
	public class HistorialDeCambio : Base
	{
		public string DatoNuevo { get; set; }
		public string Campo { get; set; }
		public string DatoAnterior { get; set; }

		public DateTime Fecha { get; set; }

		public string Tabla { get; set; }
		public int TablaRegistrioID { get; set; }
	}
}
