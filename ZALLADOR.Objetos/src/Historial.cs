/*
 * Purchase history kept in public fields: each CompraEvento records one purchased event's IDs,
 * transaction, date, venue, image, amount and configuration.
 */
using System;

namespace ZALLADOR.Objetos
{
	public class CompraEvento
	{
		public int EventoID;
		public int CategoriaID;
		public int TransaccionID;
		public DateTime Fecha;
		public string Recinto;
		public string Evento;
		public string Imagen;
		public decimal Monto;

		public Configuracion Configuracion;
	}

	public class Historial
	{
		public CompraEvento[] Eventos;
	}
}
