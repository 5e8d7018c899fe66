namespace ZALLADOR.UI
{
    /// <summary>
    /// IDs de la tabla Pais, los mismos de ZALLADOR.Model.CountryID.
    /// </summary>
    public enum Pais
    {
        USA = 106
    }
}
