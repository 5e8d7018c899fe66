// Stand-in for QrCode.Net's encoder (Gma.QrCodeNet.Encoding: QrEncoder, QrCode, BitMatrix,
// ErrorCorrectionLevel), which NuGet does not serve: only the members the project calls. The served
// package QRCoder does the encoding; the matrix holds the code's modules without the quiet zone.
using System.Collections;
using QRCoder;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel { L, M, Q, H }

    public class BitMatrix
    {
        private readonly bool[,] modulos;

        public BitMatrix(int ancho)
        {
            modulos = new bool[ancho, ancho];
        }

        public int Width { get { return modulos.GetLength(0); } }

        public bool this[int i, int j]
        {
            get { return modulos[i, j]; }
            set { modulos[i, j] = value; }
        }
    }

    public class QrCode
    {
        public BitMatrix Matrix { get; internal set; }
    }

    public class QrEncoder
    {
        // QRCoder's codes come with a quiet zone of 4 modules on each side
        internal const int ZonaQRCoder = 4;
        private readonly ErrorCorrectionLevel nivel;

        public QrEncoder(ErrorCorrectionLevel nivel)
        {
            this.nivel = nivel;
        }

        /// <summary>False when there is no content or it does not fit in a QR code of this level.</summary>
        public bool TryEncode(string content, out QrCode qrCode)
        {
            qrCode = null;
            if (content == null)
                return false;
            QRCodeGenerator.ECCLevel ecc = nivel == ErrorCorrectionLevel.H ? QRCodeGenerator.ECCLevel.H
                : nivel == ErrorCorrectionLevel.Q ? QRCodeGenerator.ECCLevel.Q
                : nivel == ErrorCorrectionLevel.M ? QRCodeGenerator.ECCLevel.M : QRCodeGenerator.ECCLevel.L;
            try
            {
                using (var generador = new QRCodeGenerator())
                using (QRCodeData datos = generador.CreateQrCode(content, ecc))
                {
                    int ancho = datos.ModuleMatrix.Count - 2 * ZonaQRCoder;
                    var matriz = new BitMatrix(ancho);
                    for (int i = 0; i < ancho; i++)
                    {
                        BitArray fila = datos.ModuleMatrix[i + ZonaQRCoder];
                        for (int j = 0; j < ancho; j++)
                            matriz[j, i] = fila[j + ZonaQRCoder];
                    }
                    qrCode = new QrCode { Matrix = matriz };
                    return true;
                }
            }
            catch (QRCoder.Exceptions.DataTooLongException)
            {
                return false;
            }
        }
    }
}
