namespace APITM.Model.Enums
{
    /// <summary>
    /// Estatus de un ticket. Activo es el ticket protegido para el pago (StatusID 7): FrameWebPaid lee con él
    /// los boletos de la orden que protegió antes de cobrar, como los demás frames de pago leen StatusID 7.
    /// </summary>
    public enum TicketStatus
    {
        Activo = 7
    }
}
