/*
 * Describes ticket availability for one section of one function: the assigned and available
 * counts, a count set aside for discounts, the sale window with its time zone id, and the sale
 * stages.
 */
namespace ZALLADOR.Objetos
{
    using System;
    using System.Xml.Serialization;

    public class Disponibilidad : Base
    {
        #region Atributos Propietarios
        public int FuncionID { get; set; }

        public int SeccionID { get; set; }

        public int CantidadAsignada { get; set; }

        public int CantidadDisponible { get; set; }
        public int CantidadParaDescuento { get; set; }

        public DateTime FinFechaVenta { get; set; }

        public DateTime InicioFechaVenta { get; set; }

        public Int32 timezoneID { get; set; }

        /// <summary>
        /// Array of stages, null until assigned because no constructor fills it.
        /// </summary>
        public Etapa[] Etapa { get; set; }

        /// <summary>
        /// Boolean - Pasa a true cuando la funcion es abonada.
        /// </summary>
        public bool FuncionAbonada { get; set; }
        #endregion
    }
}
