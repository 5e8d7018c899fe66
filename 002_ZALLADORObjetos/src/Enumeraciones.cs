namespace ZALLADOR.Objetos
{
    public static class Enumeraciones
    {
        /// <summary>
        /// Tablas de la base de datos; el nombre se guarda en HistorialDeCambio.Tabla.
        /// </summary>
        public enum TablasDB
        {
            Campo
        }
    }
}
