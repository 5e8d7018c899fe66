/*
 * Payment response wrapper. RespuestaLukaPagoDto holds one Luka_Registro, which carries amounts in
 * local and US currency with a conversion flag, card holder, payer and card details, and
 * transaction and merchant IDs. Luka_Registro also holds a trace ID, a success flag, channel,
 * payment method, gift recipient, an optional operator and the consumer's skin data.
 */
namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Necesario para Luka
    /// </summary>
    public class RespuestaLukaPagoDto
    {
        /// <summary>
        /// Leaves LukaRegistroDto null, so callers must assign it before reading it.
        /// </summary>
        public RespuestaLukaPagoDto()
        {
        }

        /// <summary>
        /// Necesario para Luka
        /// </summary>
        public Luka_Registro LukaRegistroDto { get; set; }
    }

    public class Luka_Registro
	{
		public bool AplicarConversion { get; set; }
		public decimal Monto { get; set; }
		public decimal MontoUsd { get; set; }
		public TarjetaHabiente TarjetaHabiente { get; set; }
		public InfoUsuario InfoUsuarioPagador { get; set; }
		public string Moneda { get; set; }
		public TarjetaCredito InfoTarjeta { get; set; }
		public int TransaccionId { get; set; }
		public int TransaccionMerchantId { get; set; }
		public string Descripcion { get; set; }
		public string TrazaId { get; set; }
		public bool Exitoso { get; set; }
		public string Canal { get; set; }
		public string MedioDePago { get; set; }
		public ConsumidorSkin ConsumidorSkin { get; set; }
		public bool Regalo { get; set; }
		public string Destinatario { get; set; }
		/// <summary>
		/// The only nullable ID in this class; the other integer IDs read 0 when unset.
		/// </summary>
		public int? OperadorId { get; set; }
	}

	/// <summary>
	/// Buyer and site details: contact, document and phone, country, language, ISO code and domain,
	/// plus the registration detail and whether to send an e-ticket.
	/// </summary>
	public class ConsumidorSkin
	{
		public int Id { get; set; }
		public string Email { get; set; }
		public string Nombre { get; set; }
		public string Apellido { get; set; }
		public int DetalleRegistroId { get; set; }
		public bool EnviarEticket { get; set; }
		public int PaisId { get; set; }
		public string Idioma { get; set; }
		public string Iso { get; set; }
		public string Dominio { get; set; }
		public string Dni { get; set; }
		public string Telefono { get; set; }
	}
}
