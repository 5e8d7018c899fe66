namespace ZALLADOR.Objetos
{
    using System;
    /// <summary>
    /// Declares the funcion simple class
    /// </summary>
    public class FuncionSimple
    {
        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the fecha of the funcion
        /// </summary>
        public DateTime Fecha { get; set; }
    }
}
