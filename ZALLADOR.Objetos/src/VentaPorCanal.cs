/*
 * Groups DetalleGeneralVenta rows by function under one name.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class VentaPorCanal
    {
        public String Nombre { get; set; }
        public DetalleGeneralVenta[] Funcion { get; set; }
    }
}
