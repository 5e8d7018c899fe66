namespace ZALLADOR.Model
{
    /// <summary>
    /// StatusID de un dato de HistorialDeCambio; los servicios guardan sus cambios con 19.
    /// </summary>
    public enum EstatusDato
    {
        Valido = 19
    }

    /// <summary>
    /// Estatus de un ticket: vendido es 4, como en Enums.Status_Membersia.
    /// </summary>
    public enum TicketStatusEnum
    {
        Vendido = 4
    }

    /// <summary>
    /// Estatus de un tipo de entrada. Ningún código dice el número de Borrado; 3 sigue a los
    /// estatus generales 1-Activo y 2-Inactivo.
    /// </summary>
    public enum eTipoEntradaStatus
    {
        Borrado = 3
    }
}
