namespace APITM.Model.Enums
{
    /// <summary>
    /// Estatus de un ticket. Un ticket activo (vendido) lleva StatusID 4, como
    /// StatusTicketActivo en los reportes.
    /// </summary>
    public enum TicketStatus
    {
        Activo = 4
    }
}
