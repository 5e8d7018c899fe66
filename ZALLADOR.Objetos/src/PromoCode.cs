/*
 * Describes a promo-code campaign: validity window, maximum and used quantities, discount value as
 * percentage or amount, and the web and box-office flags with their own date ranges. It also holds
 * the codes and generation batches. Nothing here computes counts or checks dates.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class PromoCode : Base
    {
        public String TimeZoneID { set; get; }
        public Boolean PorFecha { set; get; }
        /// <summary>
        /// These local dates sit beside FechaInicioUTC and FechaFinUTC and TimeZoneID; the class
        /// does not convert between them, so each pair must be filled on its own.
        /// </summary>
        public DateTime FechaInicio { set; get; }
        public DateTime FechaFin { set; get; }
        public String Descripcion { set; get; }
        public Int32 CantidadMaxima { set; get; }
        public Decimal MontoAplicar { set; get; }
        /// <summary>
        /// Marks whether Valor is read as a percentage or as a fixed amount.
        /// </summary>
        public Boolean Porcentaje { set; get; }
        public Decimal Valor { set; get; }
        public Code[] Codigos { set; get; }
        public GenerarCodigos[] Generar { set; get; }
        public int FuncionID { set; get; }
        public int CantidadDisponible { get; set; }
        public int CantidadUtilizada { get; set; }
        public int CantidadTotal { get; set; }
        public DateTime FechaInicioTaquilla { get; set; }
        public DateTime FechaFinTaquilla { get; set; }
        public Boolean Taquilla { get; set; }
        public Boolean Web { get; set; }
        public Boolean TomarMaxima { get; set; }
        public int contador { get; set; }
        public Boolean UnSoloUsoPorCorreo { get; set; }
        public Boolean OmitirCantidad { get; set; }
        public Boolean TotalFactura { get; set; }
        public DateTime FechaInicioUTC { get; set; }
        public DateTime FechaFinUTC { get; set; }
    }

}
