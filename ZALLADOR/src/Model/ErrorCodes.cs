namespace ZALLADOR.Model
{
    /// <summary>
    /// Códigos de error de los servicios: 2001 cuando falta un parámetro.
    /// </summary>
    public enum ErrorCodes
    {
        BadRequest = 2001
    }

    /// <summary>
    /// 2001 cuando falta un parámetro, 2002 cuando tiene un formato errado, 0 para una
    /// excepción sin catalogar (como los demás servicios que devuelven ex.Message).
    /// </summary>
    public enum JavasriptErrorCodes
    {
        ErrorNoCatalogado = 0,
        WithoutArgument = 2001,
        ErrorArgument = 2002
    }
}
