namespace TM.Resources.SGB
{
    /// <summary>
    /// Estatus generales de la tabla Status: 1-Activo, 2-Inactivo (así los nombra el código de
    /// reportes, y un código se inactiva con StatusID 2).
    /// </summary>
    public enum SGBEstatuses
    {
        Activo = 1,
        Inactivo = 2
    }
}
