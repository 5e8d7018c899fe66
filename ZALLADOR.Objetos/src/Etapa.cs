namespace ZALLADOR.Objetos
{
    using System;
    using System.Configuration;
    using System.Xml.Serialization;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;


    /// <summary>
    /// Etapa de disponibilidad.
    /// </summary>
    public class Etapa : Base
    {
        #region Campos Privados
        
        /// <summary>
        /// Cadena de fecha de inicio, ssolo se utiliza fuera del sistema.
        /// </summary>
        private string _FechaInicioString;

        /// <summary>
        /// Datetime de inicio, dentro del sistema se trabaja con esta variable
        /// </summary>
        private DateTime _FechaInicioVenta;   

        /// <summary>
        /// Cadena de hora de inicio, solo se utiliza fuera del sistema.
        /// </summary>
        private string _HoraInicioString;

        /// <summary>
        /// Cadena de fecha de fin de venta con formato de usuario.
        /// </summary>
        private string _FechaFinVentaString;

        /// <summary>
        /// Datetime que indica fecha y hora de fin de venta
        /// </summary>
        private DateTime _FechaFinVenta;

        /// <summary>
        /// Cadena de hora de fin de venta, solo se utiliza fuera del sistema.
        /// </summary>
        private string _HoraFinString;

        #endregion

        #region Atributos Propietarios
     
        /// <summary>
        /// Todos los datatime del sistema tomaran sus valores gracias a las propiedades _FechaInicioString && _HoraInicioString
        /// En la parte de afuera, solo se utilizara las variables _FechaInicioString && _HoraFinString, con la informacion formateada.
        /// </summary>
        public DateTime FechaInicioVenta
        {
            // Before any set, the strings are null and the date is DateTime.MinValue.
            get
            {
                return _FechaInicioVenta;
            }

            set
            {
                _FechaInicioVenta = value;
                // Reads the DateFormat app setting on every set; if that key is missing,
                // AppSettings returns null and ToString falls back to the general format.
                _FechaInicioString = _FechaInicioVenta.ToString(ConfigurationManager.AppSettings["DateFormat"]);
                // The hour is left unpadded and the minute padded to two digits: 9:05 gives "9:5"
                // without the padding and "9:05" with it, and 14:30 gives "14:30".
                _HoraInicioString = string.Format("{0}:{1}", _FechaInicioVenta.Hour.ToString(), _FechaInicioVenta.Minute < 10 ? string.Format("0{0}", _FechaInicioVenta.Minute.ToString()) : _FechaInicioVenta.Minute.ToString());
            }
        }

        public string FechaInicioVentaString
        {
            get
            {
                return _FechaInicioString;
            }
        }

        public string HoraInicioVentaString
        {
            get
            {
                return _HoraInicioString;
            }
        }

        public DateTime FechaFinVenta
        {
            get
            {
                return _FechaFinVenta;
            }
            set
            {
                _FechaFinVenta = value;
                // Same rule as the start date: uses the DateFormat setting and builds an H:mm text
                // with a two-digit minute.
                _FechaFinVentaString = _FechaFinVenta.ToString(ConfigurationManager.AppSettings["DateFormat"]);
                // The hour is never zero-padded, so 7:03 becomes "7:03" and 0:00 becomes "0:00".
                _HoraFinString = string.Format("{0}:{1}", _FechaFinVenta.Hour.ToString(), _FechaFinVenta.Minute < 10 ? string.Format("0{0}", _FechaFinVenta.Minute.ToString()) : _FechaFinVenta.Minute.ToString());
            }
        }
		
		/// <summary>
        /// Unicamente es para la salida de informacion de la disponibilidad. Cuando se actualizan los datos de una funcion en lugar de mandarlos dentro de un objeto Funcion, va en los atributos _inicioFechaVenta && _FinFechaVenta, ya que todos los atributoso de TipoVenta como la comision, el maximo de ventas, numeracion, el nombre de la disponibilidad entre otros; se encuentran en Etapa.
        /// Para mantener limpio el metodo se mandaron los datos en los campos de FechaInicioVentas
        /// </summary>
        public string FechaFinVentaString
        {
            get
            {
                return _FechaFinVentaString;
            }
        }

        public string HoraFinVentaString
        {
            get
            {
                return _HoraFinString;
            }
        }

        /// <summary>
        /// String - Nombre de la etapa de disponibilidad
        /// </summary>
        public string Nombre
        {
            get;
            set;
        }

        /// <summary>
        /// En la informacion del TipoVenta, se vienen datos muy importantes que son los asociados a la cantidad maxima por cliente, la numeracion basica para imprimir y la comision respectiva, se envio de vuelta toda la infromacion salvo la comision que no a porqe a ser alterada en la funcion.
        /// </summary>
        public int CantidadMaxima
        {
            get;
            set;
        }

        public int Numeracion
        {
            get;
            set;
        }

        /// <summary>
        /// Parametros utilizados para actualizar las disponibilidades, opcionales pues si no se envian se insertara un nuevo registro en la base de datos. Int- ID de la disponibilidad de la funcion para editar si es que es necesario.
        /// </summary>
        public int DisponibilidadID
        {
            get;
            set;
        }

        public Boolean hereda
        {
            get;
            set;
        }

        /// <summary>
        /// ID de la etapa que insertó el recinto.
        /// </summary>
        public int? EtapaID
        {
            get;
            set;
        }

        /// <summary>
        /// One array per stage, giving the ticket types and prices sold in that stage.
        /// </summary>
        public TipoEntrada[] tipoEntrada
        {
            get;
            set;
        }
        #endregion
    }
}
