/*
 * Plain data holders with auto-properties and no behavior. columna groups ids objects in an array.
 * elementos pairs float coordinates with a string ID. objetoMapas keeps nearly every value as a
 * string and only ID as an int. Mapa_Variables mixes string and int fields.
 */
using System;

namespace ZALLADOR.Servicios.Montaje
{
    public class columna
    {
        /// <summary>
        /// Starts null, since nothing here creates the array, so callers must check it before
        /// indexing.
        /// </summary>
        public ids[] column_id { get; set; }
    }

    public class ids
    {
        public string ID { get; set; }
    }

    public class elementos
    {
        /// <summary>
        /// Stored as float here, unlike the string X and Y in objetoMapas.
        /// </summary>
        public float x { get; set; }
        public float y { get; set; }
        public string ID { get; set; }
    }

    public class objetoMapas
    {
        /// <summary>
        /// BD_ID is a string and ID is an int; nothing here links the two values.
        /// </summary>
        public String BD_ID { set; get; }
        public int ID { set; get; }
        public string remove { set; get; }
        public string section { set; get; }
        public string escala { set; get; }
        public string traslacion { set; get; }
        public string curva { set; get; }
        public string fila { set; get; }
        public string iscontainer { set; get; }
        public string container { set; get; }
        public string asigned_label { set; get; }
        public string espuesto { set; get; }
        public string puesto { set; get; }
        public string color { set; get; }
        public string discapacitado { set; get; }
        public string imagen { set; get; }
        public string imagen_seleccionado { set; get; }
        public string imagen_disponible { set; get; }
        public string imagen_ocupado { set; get; }
        /// <summary>
        /// X, Y and R are strings, so any numeric use needs parsing, which can fail on empty or
        /// non-numeric text.
        /// </summary>
        public string X { set; get; }
        public string Y { set; get; }
        public string R { set; get; }
        public string tipo { set; get; }
        public string labelid { set; get; }
        public string last { set; get; }
        public string first { set; get; }
        public string text { set; get; }
        public string foco_distancia { set; get; }
        public string tamano { set; get; }
        public string distancia_x { set; get; }
        public string width { set; get; }
        public string height { set; get; }
        public string fill { set; get; }
        public string img_url { set; get; }
        public string matrix { get; set; }
    }

    public class Mapa_Variables
    {
        public string numero { set; get; }
        /// <summary>
        /// These int properties read as 0 until assigned.
        /// </summary>
        public int cont_fila { set; get; }
        public int RecNumber { set; get; }
        public int LblNumber { set; get; }
        public string Nombre { set; get; }
        public int DistribucionID { get; set; }
    }
}
