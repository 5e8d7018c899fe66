using System.Net;
using System.Net.Http;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The QR code of a purchase, ApiHandlers/GenerateCodeQr.ashx (the link SgbVenta puts in the confirmation mail):
    /// a PNG whose side is (modules + 2 × quiet zone) × module size, drawn by the QrCode.Net stand-in (stubs/QrCodeNet).
    /// </summary>
    [Collection("Sitio")]
    public class CodigoQrTests
    {
        readonly Sitio sitio;
        public CodigoQrTests(Sitio sitio) { this.sitio = sitio; }

        HttpResponseMessage Get(string consulta) => sitio.Http.GetAsync(sitio.Url + "/ApiHandlers/GenerateCodeQr.ashx?" + consulta).Result;

        static int Ancho(HttpResponseMessage r)
        {
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Equal("image/png", r.Content.Headers.ContentType.MediaType);
            byte[] png = r.Content.ReadAsByteArrayAsync().Result;
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { png[0], png[1], png[2], png[3] });
            return (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
        }

        [Fact]
        public void CodigoDeLaVenta()
        {
            // "Rennemex: FF8501" and a blank line do not fit in version 1 at level L: version 2, 25 modules
            Assert.Equal((25 + 2 * 2) * 4, Ancho(Get("e=L&q=Two&s=4&m=&ff=8501")));
            // am alone, version 1 (21 modules), no quiet zone, 1 pixel a module; an unknown size is 12
            Assert.Equal(21, Ancho(Get("q=Zero&s=1&am=8501")));
            Assert.Equal((21 + 2 * 4) * 12, Ancho(Get("q=Four&s=99&am=8501")));
        }

        [Fact]
        public void SinContenidoEsSolicitudErrada()
        {
            Assert.Equal(HttpStatusCode.BadRequest, Get("e=H&q=Two&s=4").StatusCode);
        }
    }
}
