// Stand-in for QrCode.Net's renderer (Gma.QrCodeNet.Encoding.Windows.Render: GraphicsRenderer,
// FixedModuleSize, QuietZoneModules), which NuGet does not serve: only the members the project calls.
// It writes PNG only, through the served package QRCoder (PngByteQRCode), with no System.Drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using QRCoder;

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public enum QuietZoneModules { Zero = 0, Two = 2, Four = 4 }

    public class FixedModuleSize
    {
        public FixedModuleSize(int moduleSize, QuietZoneModules quietZoneModules)
        {
            ModuleSize = moduleSize;
            QuietZoneModules = quietZoneModules;
        }

        public int ModuleSize { get; private set; }
        public QuietZoneModules QuietZoneModules { get; private set; }
    }

    public class GraphicsRenderer
    {
        private readonly FixedModuleSize tamano;

        public GraphicsRenderer(FixedModuleSize tamano)
        {
            this.tamano = tamano;
        }

        /// <summary>
        /// The image: (matrix width + 2 × quiet zone) × module size pixels a side.
        /// </summary>
        public void WriteToStream(BitMatrix matrix, ImageFormat imageFormat, Stream stream)
        {
            if (!imageFormat.Equals(ImageFormat.Png))
                throw new NotSupportedException("Only PNG is written");

            // QRCoder draws without its quiet zone by leaving out 4 modules each side: the matrix goes
            // inside a border of those 4 plus the quiet zone asked for
            int borde = QrEncoder.ZonaQRCoder + (int)tamano.QuietZoneModules;
            int lado = matrix.Width + 2 * borde;
            var filas = new List<BitArray>();
            for (int i = 0; i < lado; i++)
            {
                var fila = new BitArray(lado);
                for (int j = 0; j < lado; j++)
                {
                    int x = j - borde, y = i - borde;
                    fila[j] = x >= 0 && y >= 0 && x < matrix.Width && y < matrix.Width && matrix[x, y];
                }
                filas.Add(fila);
            }
            using (var datos = new QRCodeData(1))
            {
                datos.ModuleMatrix = filas;
                byte[] png = new PngByteQRCode(datos).GetGraphic(tamano.ModuleSize, false);
                stream.Write(png, 0, png.Length);
            }
        }
    }
}
