using System.Collections.Generic;

namespace ZALLADOR.Objetos
{
	/// <summary>
	/// Clase para el manejo de los puestos
	/// </summary>
	public class ShowDetailDisponibilidad
	{
		/// <summary>
		/// Id del evento
		/// </summary>
		public int showId { get; set; }

		/// <summary>
		/// Nombre del evento
		/// </summary>
		public string showName { get; set; }

		/// <summary>
		/// Fecha en la que se jugara el evento
		/// </summary>
		public string showDate { get; set; }

		/// <summary>
		/// ID del mapa
		/// </summary>
		public int showMap { get; set; }

		/// <summary>
		/// Lista de ubicaciones y sus status
		/// </summary>
		public System.Collections.Generic.List<showLocations> showLocations { get; set; }
	}

	/// <summary>
	/// Clase para manejar los status.
	/// </summary>
	public class showLocations
	{
		/// <summary>
		/// Nombre de la ubicación
		/// </summary>
		public string locationName { get; set; }

		/// <summary>
		/// Capacidad de la ubicación
		/// </summary>
		public int capacity { get; set; }

		/// <summary>
		/// Asignados a la ubicacion
		/// </summary>
		public int assigned { get; set; }

		/// <summary>
		/// Vendidos de la ubicacion
		/// </summary>
		public int sold { get; set; }

		/// <summary>
		/// Tirados de la ubicacion
		/// </summary>
		public int pulled { get; set; }

		/// <summary>
		/// Bloqueados de la ubicacion
		/// </summary>
		public int blocked { get; set; }

		/// <summary>
		/// Seleccionados de la ubicacion
		/// </summary>
		public int selected { get; set; }

		/// <summary>
		/// Proteccion de la ubicacion
		/// </summary>
		public int protect { get; set; }

		/// <summary>
		/// disponibles de la ubicacion
		/// </summary>
		public int available { get; set; }

		/// <summary>
		/// Cortesias de la ubicacion
		/// </summary>
		public int complementary { get; set; }
	}
}
