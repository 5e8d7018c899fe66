/*
 * Result of registering a digital invoice; the defaults describe a failure with no message, so
 * Success must be set explicitly.
 */
namespace ZALLADOR.Http.Responses.FacturacionDigital
{
    public class RegistrarFacturaDigitalResponse
    {
        public int FacturaDigitalId { get; set; }
        public int FacturaId { get; set; }
        public bool Success { get; set; } = false;
        public string Error { get; set; } = null;
        public string ErrorTrace { get; set; } = null;
    }
}
