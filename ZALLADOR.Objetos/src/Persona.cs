namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Person behind a user: names and e-mail.
    /// </summary>
    public class Persona : Base
    {
        public string Nombre { get; set; }

        public string Apellido { get; set; }

        public string CorreoElectronico { get; set; }
    }
}
