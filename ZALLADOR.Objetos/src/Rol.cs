/*
 * Role record inheriting Base, with an edit-permission flag, name, description and SGBLight flag.
 */
namespace ZALLADOR.Objetos
{
    public class Rol: Base
    {
        public bool PermisoEdicion { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public bool SGBLight { get; set; }
    }
}
