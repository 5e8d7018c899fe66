namespace ZALLADOR.Objetos
{
    public static class Enumeracion
    {
        /// <summary>
        /// Códigos de error de los servicios: 2001 cuando falta un parámetro.
        /// </summary>
        public enum errores
        {
            Id_Requerido = 2001
        }

        /// <summary>
        /// NoUsado es el 1 con que se crean los eventos y funciones de una suscripción. Ningún
        /// código dice el número de Creado (el StatusID del historial de una inserción); 18 es
        /// el mismo que ZALLADOR.Receptor.ModelStatus.HistorialDeCambioInsercion.
        /// </summary>
        public enum Status
        {
            NoUsado = 1,
            Creado = 18
        }
    }
}
