namespace TM.Resources
{
    /// <summary>
    /// Estado de una transacción de pago. Ningún código del proyecto dice el número de Negada;
    /// 2 es el del estado inactivo de la tabla Status.
    /// </summary>
    public enum TransaccionEstado
    {
        Negada = 2
    }
}
