/*
 * Supplies several IEqualityComparer<DataSeccionReportes> implementations, each keyed on a
 * different field or field set, so one list of report rows can be reduced to one row per
 * Seccionid, ZonaNombre, TipoEntradaID, DonacionID, pagoID or facturaID by passing the matching
 * comparer to Distinct, GroupBy or similar. Each GetHashCode uses a field that its Equals also
 * compares. The classes hold no state.
 */
using System.Collections.Generic;

namespace ZALLADOR.Objetos
{
    public class CompradorDataSeccionReportesSeccionID : IEqualityComparer<DataSeccionReportes>
    {
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {

            if (x.Seccionid == y.Seccionid)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.Seccionid.GetHashCode();
        }
    }

    /// <summary>
    /// Keys on the string ZonaNombre, not on a numeric ID.
    /// </summary>
    public class CompradorDataSeccionReportesZonaID : IEqualityComparer<DataSeccionReportes>
    {
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {

            if (x.ZonaNombre == y.ZonaNombre)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.ZonaNombre.GetHashCode();
        }
    }

    public class CompradorDataSeccionReportesTipoEntradaID : IEqualityComparer<DataSeccionReportes>
    {
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {

            if (x.TipoEntradaID == y.TipoEntradaID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.TipoEntradaID.GetHashCode();
        }
    }

    /// <summary>
    /// Equal only when TipoEntradaPrecio, tipoEntradaNombre and Seccionid all match; for example
    /// one ticket name at one price in two sections gives two items.
    /// </summary>
    public class CompradorDataSeccionReportesTipoEntradaPrecioNombreSeccionID : IEqualityComparer<DataSeccionReportes>
    {
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {

            if (x.TipoEntradaPrecio == y.TipoEntradaPrecio && y.tipoEntradaNombre == x.tipoEntradaNombre && y.Seccionid == x.Seccionid)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Hashing by name alone is consistent with Equals; rows with one name but a different
        /// price or section share a hash and are split by Equals.
        /// </summary>
        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.tipoEntradaNombre.GetHashCode();
        }
    }

    /// <summary>
    /// Same rule as the previous class with ZonaNombre in place of Seccionid, so one name and price
    /// across several sections of one zone collapse to a single row.
    /// </summary>
    public class CompradorDataSeccionReportesTipoEntradaPrecioNombreZonaID : IEqualityComparer<DataSeccionReportes>
    {
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {

            if (x.TipoEntradaPrecio == y.TipoEntradaPrecio && y.tipoEntradaNombre == x.tipoEntradaNombre && y.ZonaNombre == x.ZonaNombre)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.tipoEntradaNombre.GetHashCode();
        }
    }

    /// <summary>
    /// This comparer and the two after it each key on a single field: DonacionID, pagoID and
    /// facturaID.
    /// </summary>
    public class CompradorDataSeccionReportesDonacionID : IEqualityComparer<DataSeccionReportes>
    {
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {

            if (x.DonacionID == y.DonacionID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.DonacionID.GetHashCode();
        }
    }


    public class CompradorDataSeccionReportesPagoID : IEqualityComparer<DataSeccionReportes>
    {
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {

            if (x.pagoID == y.pagoID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.pagoID.GetHashCode();
        }
    }


    public class CompradorDataSeccionReportesFacturaID : IEqualityComparer<DataSeccionReportes>
    {
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {

            if (x.facturaID == y.facturaID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.facturaID.GetHashCode();
        }
    }
}
