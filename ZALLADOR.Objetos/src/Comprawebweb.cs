/*
 * Holds the data of a web purchase as plain settable properties: CompraWeb carries buyer, event,
 * Zona and Seccion, card and payment details, and its InfoOrden points to an Info_Orden with
 * handling details, which in turn points to a DetalleDevolucion for cancellation data. Nothing is
 * validated or computed here, and any nested object stays null until a caller sets it.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class CompraWeb
    {
        public int StatusID { get; set; }
        public int ConsumidorID { get; set; }
        /// <summary>
        /// ID dele status del cliente. Informacion para el canje PASA/NO PASA.
        /// </summary>
        public int ConsumidorStatusID { get; set; }
        public int CategoriaID { get; set; }
        public int Numero { get; set; }
        public string Descripcion { get; set; }
        public string Orden { get; set; }
        public string Localizador { get; set; }
        public string Evento { get; set; }
        public string SubtituloEvento { get; set; }
        public string Productora { get; set; }
        public string CodigoBarras { get; set; }
        public string Recinto { get; set; }
        public string Sala { get; set; }
        /// <summary>
        /// Nombre de la Zona
        /// </summary>
        public string Zona { get; set; }
        public string Seccion { get; set; }
        public string TipoEntrega { get; set; }
        public string TipoTarjeta { get; set; }
        public string Banco { get; set; }
        public string NumeroTarjeta { get; set; }
        public string Tarjetahabiente { get; set; }
        public string CedulaTarjetaHabiente { get; set; }
        //Guarda los ultimos 4 digitos de la tarjeta
        public string UltimosCuatroDigitos { get; set; }
        public string Referencia { get; set; }
        public string NombreOpcional { get; set; }
        public string Extra { get; set; }
        public string Voucher { get; set; }
        public DateTime FechaFuncion { get; set; }
        public DateTime FechaCompra { get; set; }
        public string EmailCliente { get; set; }
        public string TelefonoCliente { get; set; }
        public int TipoPagoID { get; set; }
        public string Identificador { get; set; }
        public string DniCliente { get; set; }
        public string ConsumerAddress { get; set; }
        public Info_Orden InfoOrden { get; set; }
        /// <summary>
        /// Nullable, so a purchase can hold no value at all as well as true or false; readers must
        /// handle all three states.
        /// </summary>
        public bool? PuedeCanjear { get; set; }
        /// <summary>
        /// Explicitly starts as null, the same as the default, so an unset currency reads as null
        /// rather than as an empty string.
        /// </summary>
        public string Moneda { get; set; } = null;
    }

    public class Info_Orden
    {
        public string Taquillero { get; set; }
        public string Canjeador { get; set; }
        /// <summary>
        /// Dates in Info_Orden and DetalleDevolucion are strings, not DateTime as in CompraWeb, so
        /// their format is whatever the filling code writes.
        /// </summary>
        public string FechaCanje { get; set; }
        public string MediodePago { get; set; }
        public string Referencia { get; set; }
        public DetalleDevolucion DetalleDevolucion { get; set; }
    }

    public class DetalleDevolucion {
        public string AnuladoPor { get; set; }
        public string MotivoAnulacion { get; set; }
        public decimal MontoDevolucion { get; set; }
        public string FechaAnulacion { get; set; }
    }
}
