/*
 * Collects search criteria. It has nullable ids for event, function, zone, section, channel,
 * status, transport, producer, subscription group, subscription and country, text filters for
 * identifier, origin, destination, route, row and seat, and a nullable date range with a travel
 * date. Only UsuarioID, Pago and Transaccion are non-nullable.
 */
namespace ZALLADOR.Objetos
{
    using System;

    public class Filtro
    {
        public int UsuarioID { get; set; }
        public int? EventoID { get; set; }
        public int? FuncionID { get; set; }
        public int? ZonaID { get; set; }
        public int? SeccionID { get; set; }
        public int? CanalID { get; set; }
        public int? StatusID { get; set; }
        public int? TransporteID { get; set; }
        public int? ProductoraID { get; set; }
        public int? GrupoSuscripcionID { get; set; }
        public int? SuscripcionID { get; set; }
        public String Identificador { get; set; }
        public String Origen { get; set; }
        public String Destino { get; set; }
        public String Ruta { get; set; }
        public String Fila { get; set; }
        public String Asiento { get; set; }
        /// <summary>
        /// Inicio and Fin can each be left null independently of the other.
        /// </summary>
        public DateTime? Inicio { get; set; }
        public DateTime? Fin { get; set; }
        public DateTime? FechaViaje { get; set; }
        /// <summary>
        /// Pago and Transaccion are plain bools that default to false, so unlike the nullable
        /// members they cannot be left unset.
        /// </summary>
        public bool Pago { get; set; }
        public bool Transaccion { get; set; }
        public int? PaisID { get; set; }
    }
}
