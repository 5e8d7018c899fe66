/*
 * Holds a consumer account as public fields rather than properties, extending Base; nullable
 * fields such as FechaNacimiento, UltimoInicioSesion and the social IDs stay null when unknown.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Consumidor : Base
    {
        #region Variables

        public string Email, Password, Nombre, Apellido;
        public DateTime? FechaNacimiento;
        public string Cedula, Sexo, Imagen;
        public int DireccionID;
        public string TelefonoCasa, TelefonoCelular, TelefonoOficina;
        public bool RecibeBoletin;
        public int TicketPuntos;
        public DateTime FechaRegistro;
        public DateTime? UltimoInicioSesion;
        public bool Acreditado;
        public string RazonBloqueo;
        public string FacebookToken;
        public decimal? FacebookID;
        public bool FacebookPublish;
        public string TwitterToken;
        public decimal? TwitterUserID;
        public bool TwitterPublish;
        public string Status;
        public Direccion Direccion;
        public bool Guest;
        public string Identificador;
        public int PaisID;
        #endregion

        /// <summary>
        /// A second id-and-object pair besides DireccionID and Direccion; nothing here keeps each
        /// id in step with its object, so callers must set both.
        /// </summary>
        public int DireccionConsumidorID;
        public DireccionConsumidor DireccionConsumidor;
    }
}
