/*
 * Serves a QR code as a PNG image built from query-string options. ProcessRequest calls
 * CodeDescriptor.Init to parse the options, then TryEncode to fill Matrix, then Render to write
 * the image. Each step reads fields set by the one before, so the calls must stay in that order.
 * Unusable content ends the request with status 400 and an empty body.
 */
using Gma.QrCodeNet.Encoding;
using Gma.QrCodeNet.Encoding.Windows.Render;
using System;
using System.IO;
using System.Web;

namespace ZALLADOR.ApiHandlers
{
    public class GenerateCodeQr : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            var descriptor = CodeDescriptor.Init(context.Request);
            if (descriptor == null || !descriptor.TryEncode())
            {
                // This is reached when the encoder rejects Content, for example text too long for
                // the chosen error correction level.
                context.Response.StatusCode = 400;
                return;
            }

            using (var ms = new MemoryStream())
            {
                descriptor.Render(ms);
                // ContentType is read only after Render, because Render is what sets it.
                context.Response.ContentType = descriptor.ContentType;
                // GetBuffer returns the stream's whole internal array, which can be longer than
                // the data, so the write is cut to ms.Length.
                context.Response.OutputStream.Write(ms.GetBuffer(), 0, (int)ms.Length);
            }
        }

        public bool IsReusable
        {
            // The handler keeps no state of its own, since each request gets a fresh
            // CodeDescriptor, so one instance can serve many requests.
            get { return true; }
        }

        /// <summary>
        /// Holds the options parsed from one request and, after TryEncode, the encoded module
        /// matrix.
        /// </summary>
        internal class CodeDescriptor
        {
            public ErrorCorrectionLevel Ecl;
            public string Content;
            public QuietZoneModules QuietZones;
            public int ModuleSize;
            public BitMatrix Matrix;
            public string ContentType;

            public static CodeDescriptor Init(HttpRequest request)
            {
                var descr = new CodeDescriptor();

                // A missing or unparsable e ends as level L.
                if (!Enum.TryParse<ErrorCorrectionLevel>(request.QueryString["e"], out descr.Ecl))
                {
                    if (request.QueryString["e"] == "L")
                        descr.Ecl = ErrorCorrectionLevel.L;
                    else if (request.QueryString["e"] == "M")
                        descr.Ecl = ErrorCorrectionLevel.M;
                    else if (request.QueryString["e"] == "Q")
                        descr.Ecl = ErrorCorrectionLevel.Q;
                    else if (request.QueryString["e"] == "H")
                        descr.Ecl = ErrorCorrectionLevel.H;
                    else
                        descr.Ecl = ErrorCorrectionLevel.L;
                }

                descr.Content = request.QueryString["m"];

                // Each later prefix goes in front of the text built so far. With o, t and p all
                // set, the order is PA, TI, TR, then m, with two line breaks between parts. For
                // example, o=5 and m=hi give "Rennemex: TR5", a blank line, then "hi".
                if (!string.IsNullOrEmpty(request.QueryString["o"]))
                {
                    descr.Content = "Rennemex: TR" + request.QueryString["o"] + Environment.NewLine + Environment.NewLine + descr.Content;
                }
                if (!string.IsNullOrEmpty(request.QueryString["t"]))
                {
                    descr.Content = "Rennemex: TI" + request.QueryString["t"] + Environment.NewLine + Environment.NewLine + descr.Content;
                }
                if (!string.IsNullOrEmpty(request.QueryString["p"]))
                {
                    descr.Content = "Rennemex: PA" + request.QueryString["p"] + Environment.NewLine + Environment.NewLine + descr.Content;
                }
                // ff is placed in front of everything built so far, including the TR, TI and PA
                // parts.
                if (!string.IsNullOrEmpty(request.QueryString["ff"]))
                {
                    descr.Content = "Rennemex: FF" + request.QueryString["ff"] + Environment.NewLine + Environment.NewLine + descr.Content;
                }
                if (!string.IsNullOrEmpty(request.QueryString["am"]))
                {
                    // am replaces the whole text, dropping m and every earlier prefix.
                    descr.Content = "Rennemex: AM" + request.QueryString["am"];
                }

                // Enum.TryParse also accepts numeric strings, so IsDefined keeps only real
                // members. A missing or unknown q falls back to Two.
                if (!Enum.TryParse<QuietZoneModules>(request.QueryString["q"], out descr.QuietZones)
                    || !Enum.IsDefined(typeof(QuietZoneModules), descr.QuietZones))
                {
                    if (request.QueryString["q"] == "Zero")
                        descr.QuietZones = QuietZoneModules.Zero;
                    else if (request.QueryString["q"] == "Two")
                        descr.QuietZones = QuietZoneModules.Two;
                    else if (request.QueryString["q"] == "Four")
                        descr.QuietZones = QuietZoneModules.Four;
                    else
                        descr.QuietZones = QuietZoneModules.Two;
                }
                // Only 1 to 12 is kept. An unparsable or out-of-range s becomes 12, so s=0 and
                // s=20 both give 12.
                if (!int.TryParse(request.QueryString["s"], out descr.ModuleSize)
                    || descr.ModuleSize < 1 || descr.ModuleSize > 12)
                {
                    if (request.QueryString["s"] == "4")
                        descr.ModuleSize = 4;
                    else if (request.QueryString["s"] == "8")
                        descr.ModuleSize = 8;
                    else if (request.QueryString["s"] == "12")
                        descr.ModuleSize = 12;
                    else
                        descr.ModuleSize = 12;
                }
                return descr;
            }

            /// <summary>
            /// Matrix is set only on success, so Render must not run after this returns false.
            /// </summary>
            public bool TryEncode()
            {
                QrEncoder qrEncoder = new QrEncoder(Ecl);
                QrCode qyCode;
                if (!qrEncoder.TryEncode(Content, out qyCode)) return false;

                Matrix = qyCode.Matrix;

                return true;
            }

            internal void Render(MemoryStream ms)
            {
                // FixedModuleSize draws each module as ModuleSize pixels square, with a
                // QuietZones-wide blank border around the code.
                var renderer = new GraphicsRenderer(new FixedModuleSize(ModuleSize, QuietZones));

                renderer.WriteToStream(Matrix, System.Drawing.Imaging.ImageFormat.Png, ms);

                ContentType = "image/png";
            }
        }
    }
}
