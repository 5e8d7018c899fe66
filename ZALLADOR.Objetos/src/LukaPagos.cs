/*
 * Shapes a payment response as nested property bags. RespuestaLukaPago is the root and points to
 * processing status, cardholder, paying user and card details held in the other four classes. None
 * of these classes holds logic or validation. Any sub-object stays null unless whoever fills the
 * response sets it.
 */
namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Carries two amounts, Monto and MontoUSD, beside a Moneda code, and two separate integer ids,
    /// TransaccionId and TransaccionMerchantId.
    /// </summary>
    public class RespuestaLukaPago
    {

        public decimal Monto { get; set; }
        public decimal MontoUSD { get; set; }
        public InfoProcesamientoBs InfoProceso { get; set; }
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
    }

    public class InfoUsuario
    {
        public string Nombre { get; set; }
        public string Apellido { get; set; }
        public string NumeroIdentidad { get; set; }
        public string NumeroTelefono { get; set; }
        public string Email { get; set; }
    }

    public class InfoProcesamientoBs
    {
        public string EstatusProcesamiento { get; set; }
        public string CodigoRespuestaCvv { get; set; }
    }

    public class TarjetaCredito
    {
        /// <summary>
        /// Only the last four digits and the Bin of the card are kept, all as strings so leading
        /// zeros survive; no field holds the full card number.
        /// </summary>
        public string UltimosCuatroDigitos { get; set; }
        public string SubTipoTarjeta { get; set; }
        public string TipoTarjeta { get; set; }
        public string CategoriaTarjeta { get; set; }
        public string Bin { get; set; }
        public string FechaVencimiento { get; set; }
        public string Pais { get; set; }
    }

    public class TarjetaHabiente
    {
        public string Nombre { get; set; }
        public string Apellido { get; set; }
        public string NumeroIdentificacionPersonal { get; set; }
        public string NumeroTelefono { get; set; }
    }
}
