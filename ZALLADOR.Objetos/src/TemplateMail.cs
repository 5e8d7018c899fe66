using System;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// The texts of a confirmation mail (Confirmacion.TemplateMails, read by SgbVenta.CrearCorreo); an
    /// empty text leaves the mail's own default.
    /// </summary>
    public class TemplateMail
    {
        public DateTime FechaLocal { get; set; }
        public string LogoTop { get; set; }
        public string BodyMessage { get; set; }
        public string BodyTerminalFooter { get; set; }
        public string BodyTicketFooter { get; set; }
        public string BodyCentralMessage { get; set; }
        public string BodyWarningMessage { get; set; }
        public string BodyClientFooter { get; set; }
    }
}
