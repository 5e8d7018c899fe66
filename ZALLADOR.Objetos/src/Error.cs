namespace ZALLADOR.Objetos
{
    using System;

    /// <summary>
    /// Error reply; Payload is untyped, so readers must cast it to the type the sender chose.
    /// </summary>
    public class Error
    {
        public int Code { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the payload.
        /// </summary>
        /// <value>The payload.</value>
        public Object Payload { get; set; }
    }
}
