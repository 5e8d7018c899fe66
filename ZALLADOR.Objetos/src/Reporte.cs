/*
 * Names a report with its view, image and a selected flag.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Reporte : Base
    {
        public Boolean Seleccionado { get; set; }
        public String Nombre { get; set; }
        public String Vista { get; set; }
        public String Imagen { get; set; }
    }
}
