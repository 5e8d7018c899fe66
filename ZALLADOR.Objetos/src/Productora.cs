/*
 * Describes a producer: identifier, address as both ID and object, contacts, status, image, and
 * optional minimum and maximum commission. ListaProductora wraps one page of producers with the
 * total page count.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Productora : Base
    {
        public String Nombre { get; set; }
        public String Identificador { get; set; }
        /// <summary>
        /// DireccionID and Direccion are not kept in step by the class.
        /// </summary>
        public int DireccionID { get; set; }
        public Direccion Direccion { get; set; }
        public String Telefonos { get; set; }
        public String Fax { get; set; }
        public String Website { get; set; }
        public String AtencionCliente { get; set; }
        public String Status { get; set; }
        public String Imagen { get; set; }

        /*Comision */

        public int? ComisionMinima { get; set; }
        /// <summary>
        /// Nullable, so an unset commission limit (null) is distinct from a limit of zero.
        /// </summary>
        public int? ComisionMaxima { get; set; }
    }

    public class ListaProductora
    {
        public Productora[] productora { set; get; }
        public int cantidadPaginas { set; get; }
    }
}
