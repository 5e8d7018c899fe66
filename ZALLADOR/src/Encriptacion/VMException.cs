namespace Encriptacion
{
    /// <summary>
    /// Códigos de error de parámetros que devuelven los servicios: 2001 cuando falta un
    /// parámetro, 2002 cuando tiene un formato errado.
    /// </summary>
    public enum VMException
    {
        ParametroErroneo = 2001,
        ParametroErroneoFormato = 2002
    }
}
