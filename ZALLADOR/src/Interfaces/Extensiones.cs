using System;
using ZALLADOR.Model;

namespace ZALLADOR.Interfaces
{
    /// <summary>
    /// Extensiones de fecha de los servicios: la hora UTC guardada pasada a la zona horaria de la
    /// función o del evento, con la misma regla que Comun.DateTimeWithZone.
    /// </summary>
    public static class Extensiones
    {
        public static DateTime DateTimeWithZone(this DateTime dateTime, TimeZoneInfo timeZone)
        {
            return Comun.DateTimeWithZone(dateTime, timeZone);
        }
    }
}
