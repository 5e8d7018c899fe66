/*
 * Carries a document number and taquilla; IsValid rejects the request when either is null or
 * empty.
 */
namespace ZALLADOR.Http.Requests.Factura
{
    public class SetAsPrintedRequest
    {
        public string NumeroDocumento { get; set; }
        public string Taquilla { get; set; }

        public bool IsValid()
        {
            return !string.IsNullOrEmpty(NumeroDocumento) && !string.IsNullOrEmpty(Taquilla);
        }
    }
}
