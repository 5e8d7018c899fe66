namespace ZALLADOR.Objetos.Carrito.Interfaces.Response
{
    /// <summary>
    /// Códigos de error de las respuestas: 2002 es el del parámetro con formato errado, como en
    /// los demás servicios, y 0 el de una excepción sin código propio.
    /// </summary>
    public enum Codigo
    {
        Excepcion = 0,
        ParametroNoValidoFormato = 2002
    }

    /// <summary>
    /// IDs de la tabla Pais. Estados_Unidos es el 106 de ZALLADOR.Model.CountryID; ningún archivo
    /// dice el de México, y 107 es el que le da este.
    /// </summary>
    public enum Paises
    {
        Estados_Unidos = 106,
        Mexico = 107
    }
}
