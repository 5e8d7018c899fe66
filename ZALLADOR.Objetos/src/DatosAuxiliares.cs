/*
 * Extra details attached to a sale: function, event, venue, room, section, zone and seat data, a
 * tax rate, date, time and time zone, producer, customer and print options. Boleto and
 * BoletoMembresia each hold one in their DatosAuxiliares field. Its members are public fields, not
 * properties.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class DatosAuxiliares : Base
    {
        #region ............. PROPIEDADES ..............

        public int DisponibilidadID;
        public int TerminalID;
        public int SeccionID;
        public int ExcentoIVA;

        public int SalaID;
        public int FuncionID;
        public int EventoID;
        public int FuncionNumero;

        public string SalaNombre;
        public string TipoEntradaNombre;
        public string EventoNombre;
        public string ZonaNombre;
        public string RecintoNombre;
        public string FuncionNombreOpcional;
        public string FuncionExtra;

        public decimal PorcentajeImpuestoMunicipal;

        public DateTime FuncionFecha;

        public string SeccionNombre;
        public string Puerta;
        public bool ImprimirPorFiscal;
        /// <summary>
        /// Time held as text, separate from the DateTime in FuncionFecha.
        /// </summary>
        public string hora;
        public string timeZoneNombre;

        //iso del pais
        public string Iso;

        public string ProductoraNombre;
        public string ProductoraIdentificador;

        //Decimales... si true sin la funcion tiene decimales... caso contrario mostrara 47.20 como 47 y/o 47.55 como 48.....
        public bool Decimales;

        public string NombreCliente;
        public string EmailCliente;
        public string PuestoFila;
        public string PuestoNumero;

        #endregion
    }
}
