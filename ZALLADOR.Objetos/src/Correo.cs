/*
 * Holds what is needed to send one mail: sender and recipients, copy addresses, contact form
 * fields, body, an optional QR code and up to two PDF attachments, each with its own name.
 */
namespace ZALLADOR.Objetos
{
    public class Correo
    {
        public string Email { get; set; }
        public string Nombre { get; set; }
        public string Apellido { get; set; }
        public string Telefono { get; set; }
        public string Razon { get; set; }
        public string Mensaje { get; set; }
        public string Body { get; set; }
        public string EmailTo { get; set; }
        public string EmailFrom { get; set; }
        public bool bbc { get; set; }
        public string EmailCopy { get; set; }
        public string CodigoQr { get; set; }
        /// <summary>
        /// PDF en base 64
        /// </summary>
        public string Pdf { get; set; }
        /// <summary>
        /// Pdf2 and PdfName2 mirror Pdf and PdfName for a second attachment.
        /// </summary>
        public string Pdf2 { get; set; }
        public string PdfName { get; set; }
        public string PdfName2 { get; set; }
        /// <summary>
        /// TemplateId
        /// </summary>
        public string Extra { get; set; }
        public string AditionalCopy { get; set; }
        public string AditionalCopy2 { get; set; }
    }
}
