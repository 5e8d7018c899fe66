/*
 * Holds one histogram row: an amount, a ticket id, a time zone id and a write-only date that can
 * be read back only through obtenerFecha, which resolves the zone and cuts the result to a
 * calendar day.
 */
using System;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System.Security;
using NLog.Config;
using System.Web.Script.Serialization;
using Encriptar_TM;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Web.Routing;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.Results;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Dynamic;
using System.Transactions;
using System.Reflection.Emit;
using Microsoft.WindowsAzure.Storage;

namespace ZALLADOR.Servicios.Montaje
{
    public class ReporteHistogramaList
    {
        /// <summary>
        /// Stays DateTime.MinValue until Fecha is set.
        /// </summary>
        private DateTime _fecha = new DateTime();
        public decimal Monto { get; set; }
        public DateTime Fecha { set { _fecha = value; } }
        public int ticketId { get; set; }
        public string timeZone { get; set; }
        public DateTime obtenerFecha
        {
            get
            {
                // timeZone must be set first; a null id throws ArgumentNullException and an
                // unknown one TimeZoneNotFoundException.
                TimeZoneInfo selza = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                // .Date drops the time of day, so entries on the same day in this zone return
                // equal values.
                DateTime tm = Comun.DateTimeWithZone(_fecha, selza).Date;
                return tm;
            }
        }
    }
}
