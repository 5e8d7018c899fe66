/*
 * Equality comparers that let sets, dictionaries and LINQ operators such as Distinct or GroupBy
 * treat report rows, menu entries and catalog records as equal by key instead of by reference.
 * Each Equals compares one or two key fields. The matching GetHashCode hashes those fields or one
 * of them, so objects that compare equal always hash alike. Rows that differ only in an unhashed
 * field land in the same bucket and Equals then tells them apart. Several comparers apply the same
 * rule under different names.
 */
using System.Collections.Generic;

namespace ZALLADOR.Objetos
{
    class Comparador
    {
    }

    /// <summary>
    /// Keys on pagoID alone, so section rows with the same payment ID count as one whatever their
    /// other fields. This is the same rule as CompradorDataSeccionReportes.
    /// </summary>
    public class ComparadorDataSeccionReportesPorPagoID : IEqualityComparer<DataSeccionReportes>
    {
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {
            if (x.pagoID == y.pagoID)
                return true;
            else
                return false;
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.pagoID.GetHashCode();
        }
    }

    /// <summary>
    /// Equal when GrupoSuscripcionID matches, and the hash is that ID, so a set built with it keeps
    /// one menu entry per subscription group.
    /// </summary>
    public class ComparadorMenuGrupoSuscripcion : IEqualityComparer<MenuGrupoSuscripcion>
    {
        public bool Equals(MenuGrupoSuscripcion x, MenuGrupoSuscripcion y)
        {
            if (x.GrupoSuscripcionID == y.GrupoSuscripcionID)
                return true;
            else
                return false;
        }

        public int GetHashCode(MenuGrupoSuscripcion obj)
        {
            return obj.GrupoSuscripcionID.GetHashCode();
        }
    }

    /// <summary>
    /// Same pattern keyed on ProductoraID: one menu entry per producer ID.
    /// </summary>
    public class ComparadorMenuProductora : IEqualityComparer<MenuProductora>
    {
        public bool Equals(MenuProductora x, MenuProductora y)
        {
            if (x.ProductoraID == y.ProductoraID)
                return true;
            else
                return false;
        }

        public int GetHashCode(MenuProductora obj)
        {
            return obj.ProductoraID.GetHashCode();
        }
    }

    /// <summary>
    /// Both CategoriaID and CategoriaNombre must match, but only CategoriaID is hashed. For
    /// example, ID 4 named "A" and ID 4 named "B" share a hash yet stay two items.
    /// </summary>
    public class ComparadorItems : IEqualityComparer<MenuItems>
    {
        public bool Equals(MenuItems x, MenuItems y)
        {
            if (x.CategoriaID == y.CategoriaID && x.CategoriaNombre == y.CategoriaNombre)
                return true;
            else
                return false;
        }

        public int GetHashCode(MenuItems obj)
        {
            return obj.CategoriaID.GetHashCode();
        }
    }

    /// <summary>
    /// Equal when County and State both match. String == is ordinal and case-sensitive. Hashing
    /// County alone still gives equal items equal hashes. A county name found in two states yields
    /// two items.
    /// </summary>
    public class ComparadorBandShellSummaryItem : IEqualityComparer<BandShellSummaryItem>
    {

        public bool Equals(BandShellSummaryItem x, BandShellSummaryItem y)
        {
            if (x.County == y.County && x.State == y.State)
                return true;
            else
                return false;
        }

        public int GetHashCode(BandShellSummaryItem obj)
        {
            return obj.County.GetHashCode();
        }
    }

    /// <summary>
    /// Compares MenuGenero by GeneroID and GeneroNombre and hashes GeneroID, the same rule as
    /// ComparadorGenero.
    /// </summary>
    public class ComparadorRecinto : IEqualityComparer<MenuGenero>
    {
        public bool Equals(MenuGenero x, MenuGenero y)
        {
            if (x.GeneroID == y.GeneroID && x.GeneroNombre == y.GeneroNombre)
                return true;
            else
                return false;
        }

        public int GetHashCode(MenuGenero obj)
        {
            return obj.GeneroID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys Zona on ID alone; names and other fields are ignored.
    /// </summary>
    public class ComparadorZona : IEqualityComparer<Zona>
    {
        public bool Equals(Zona x, Zona y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(Zona obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys Videos on ID alone.
    /// </summary>
    public class ComparadorVideoSimple : IEqualityComparer<Videos>
    {
        public bool Equals(Videos x, Videos y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(Videos obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys Recinto on ID alone, so one venue per ID survives a Distinct.
    /// </summary>
    public class ComparadorRecintoSimple : IEqualityComparer<Recinto>
    {
        public bool Equals(Recinto x, Recinto y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(Recinto obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// CiudadID and CiudadNombre must both match and only CiudadID is hashed, so the same ID under
    /// two spellings stays as two entries.
    /// </summary>
    public class ComparadorCiudad : IEqualityComparer<MenuCiudad>
    {
        public bool Equals(MenuCiudad x, MenuCiudad y)
        {
            if (x.CiudadID == y.CiudadID && x.CiudadNombre == y.CiudadNombre)
                return true;
            else
                return false;
        }

        public int GetHashCode(MenuCiudad obj)
        {
            return obj.CiudadID.GetHashCode();
        }
    }

    /// <summary>
    /// Ignores names: two Categoria with ID 3 and different Nombre count as one.
    /// </summary>
    public class ComparadorCategoria : IEqualityComparer<Categoria>
    {
        public bool Equals(Categoria x, Categoria y)
        {
            if (x.ID == y.ID )
                return true;
            else
                return false;
        }

        public int GetHashCode(Categoria obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys CiudadRecinto on the ID it inherits from Base, not on the city name or the nested
    /// GranCiudad.
    /// </summary>
    public class ComparadorCiudadRecinto : IEqualityComparer<CiudadRecinto>
    {
        public bool Equals(CiudadRecinto x, CiudadRecinto y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(CiudadRecinto obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys PaisConCiudades on CiudadID alone.
    /// </summary>
    public class ComparadorPaisConCiudades : IEqualityComparer<PaisConCiudades>
    {
        public bool Equals(PaisConCiudades x, PaisConCiudades y)
        {
            if (x.CiudadID == y.CiudadID)
                return true;
            else
                return false;
        }

        public int GetHashCode(PaisConCiudades obj)
        {
            return obj.CiudadID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys Evento on ID alone.
    /// </summary>
    public class ComparadorEvento : IEqualityComparer<Evento>
    {
        public bool Equals(Evento x, Evento y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(Evento obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys DropDown on value alone, using that member's own equality and hash; every other field
    /// is ignored.
    /// </summary>
    public class ComparadorDropDown : IEqualityComparer<DropDown>
    {
        public bool Equals(DropDown x, DropDown y)
        {
            if (x.value == y.value)
                return true;
            else
                return false;
        }

        public int GetHashCode(DropDown obj)
        {
            return obj.value.GetHashCode();
        }
    }

    /// <summary>
    /// Keys BannerPais on the ID it inherits from Base.
    /// </summary>
    public class ComparadorBannerPais : IEqualityComparer<BannerPais>
    {
        public bool Equals(BannerPais x, BannerPais y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(BannerPais obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Equal when the Nombre values match after trimming and lower-casing both, so " Hora Local"
    /// and "hora local" count as one.
    /// </summary>
    public class ComparadorTimeZone : IEqualityComparer<TimeZone>
    {
        public bool Equals(TimeZone x, TimeZone y)
        {
            if (x.Nombre.Trim().ToLower() == y.Nombre.Trim().ToLower())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Normalizes Nombre the same way Equals does, so names equal after trimming and
        /// lower-casing hash alike; ToLower follows the current culture.
        /// </summary>
        public int GetHashCode(TimeZone obj)
        {
            return obj.Nombre.Trim().ToLower().GetHashCode();
        }
    }

    /// <summary>
    /// Keys Pais on ID alone.
    /// </summary>
    public class ComparadorPais : IEqualityComparer<Pais>
    {
        public bool Equals(Pais x, Pais y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(Pais obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys Estado on ID alone.
    /// </summary>
    public class ComparadorEstado : IEqualityComparer<Estado>
    {
        public bool Equals(Estado x, Estado y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(Estado obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys busquedaTalento on ID alone.
    /// </summary>
    public class ComparadorbusquedaTalento : IEqualityComparer<busquedaTalento>
    {
        public bool Equals(busquedaTalento x, busquedaTalento y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(busquedaTalento obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys busquedaSuscripcion on ID alone.
    /// </summary>
    public class ComparadorbusquedaSuscripciono : IEqualityComparer<busquedaSuscripcion>
    {
        public bool Equals(busquedaSuscripcion x, busquedaSuscripcion y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(busquedaSuscripcion obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys GrupoSuscripcion on ID alone.
    /// </summary>
    public class ComparadorGrupoSuscripcion : IEqualityComparer<GrupoSuscripcion>
    {
        public bool Equals(GrupoSuscripcion x, GrupoSuscripcion y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(GrupoSuscripcion obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys Suscripcion on ConsumidorSuscripcionID rather than ID, so there is one entry per
    /// consumer subscription.
    /// </summary>
    public class ComparadorConsumidorSuscripcionID : IEqualityComparer<Suscripcion>
    {
        public bool Equals(Suscripcion x, Suscripcion y)
        {
            if (x.ConsumidorSuscripcionID == y.ConsumidorSuscripcionID)
                return true;
            else
                return false;
        }

        public int GetHashCode(Suscripcion obj)
        {
            return obj.ConsumidorSuscripcionID.GetHashCode();
        }
    }

    /// <summary>
    /// GeneroID and GeneroNombre must both match and only GeneroID is hashed; this is the same rule
    /// as ComparadorRecinto.
    /// </summary>
    public class ComparadorGenero : IEqualityComparer<MenuGenero>
    {
        public bool Equals(MenuGenero x, MenuGenero y)
        {
            if (x.GeneroID == y.GeneroID && x.GeneroNombre == y.GeneroNombre)
                return true;
            else
                return false;
        }

        public int GetHashCode(MenuGenero obj)
        {
            return obj.GeneroID.GetHashCode();
        }
    }

    //ComparadorTipoPagosParaReportes

    public class CompradorTipoPagosParaReportes : IEqualityComparer<TipoPagosParaReportes>
    {
        /// <summary>
        /// Payment types match only when ID and nombre both agree. The hash covers ID, so the same
        /// ID with two names shares a bucket and stays as two entries.
        /// </summary>
        public bool Equals(TipoPagosParaReportes x, TipoPagosParaReportes y)
        {
            if (x.ID == y.ID && x.nombre == y.nombre)
                return true;
            else
                return false;
        }

        public int GetHashCode(TipoPagosParaReportes obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class CompradorTipoPagosParaReportesPorFactura : IEqualityComparer<TipoPagosParaReportesPorFactura>
    {
        /// <summary>
        /// Ente and PagoID must both match. The hash is PagoID alone, so one payment split across
        /// two entities gives two rows in the same bucket.
        /// </summary>
        public bool Equals(TipoPagosParaReportesPorFactura x, TipoPagosParaReportesPorFactura y)
        {
            if (x.Ente == y.Ente && x.PagoID == y.PagoID)
                return true;
            else
                return false;
        }

        public int GetHashCode(TipoPagosParaReportesPorFactura obj)
        {
            return obj.PagoID.GetHashCode();
        }
    }

    public class CompradorDetalleVentaReportes : IEqualityComparer<DetalleVentaReportes>
    {
        /// <summary>
        /// Keys sale detail rows on facturafuncionid, one row per invoiced function.
        /// </summary>
        public bool Equals(DetalleVentaReportes x, DetalleVentaReportes y)
        {
            if (x.facturafuncionid == y.facturafuncionid)
                return true;
            else
                return false;
        }

        public int GetHashCode(DetalleVentaReportes obj)
        {
            return obj.facturafuncionid.GetHashCode();
        }
    }

    //ComparadorDataSeccionReportes

    public class CompradorDataSeccionReportes : IEqualityComparer<DataSeccionReportes>
    {
        /// <summary>
        /// Same pagoID rule as ComparadorDataSeccionReportesPorPagoID.
        /// </summary>
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {
            if (x.pagoID == y.pagoID)
                return true;
            else
                return false;
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.pagoID.GetHashCode();
        }
    }

    /// <summary>
    /// Groups ticket rows by canal. The next two comparers key the same type on canalID and on ID
    /// instead, so the comparer chosen sets the grouping.
    /// </summary>
    public class CompradorDataTicketReportesCanal : IEqualityComparer<DataTicketReportes>
    {
        public bool Equals(DataTicketReportes x, DataTicketReportes y)
        {
            if (x.canal == y.canal)
                return true;
            else
                return false;
        }

        public int GetHashCode(DataTicketReportes obj)
        {
            return obj.canal.GetHashCode();
        }
    }

    /// <summary>
    /// Keys ticket rows on canalID, so rows whose canal text differs but whose ID matches count as
    /// one.
    /// </summary>
    public class CompradorDataTicketReportesCanalId : IEqualityComparer<DataTicketReportes>
    {
        public bool Equals(DataTicketReportes x, DataTicketReportes y)
        {
            if (x.canalID == y.canalID)
                return true;
            else
                return false;
        }

        public int GetHashCode(DataTicketReportes obj)
        {
            return obj.canalID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys ticket rows on ID, one row per ticket.
    /// </summary>
    public class CompradorDataTicketReportesTicketID : IEqualityComparer<DataTicketReportes>
    {
        public bool Equals(DataTicketReportes x, DataTicketReportes y)
        {
            if (x.ID == y.ID)
                return true;
            else
                return false;
        }

        public int GetHashCode(DataTicketReportes obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Keys section rows on facturafuncionID instead of pagoID, so rows from one sale collapse even
    /// across payments.
    /// </summary>
    public class CompradorDataSeccionReportesFacturaFuncionID : IEqualityComparer<DataSeccionReportes>
    {
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {
            if (x.facturafuncionID == y.facturafuncionID)
                return true;
            else
                return false;
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.facturafuncionID.GetHashCode();
        }
    }

    //CompradorSeccionPorNombre
    public class CompradorSeccionPorNombre : IEqualityComparer<Seccion>
    {
        /// <summary>
        /// String == is ordinal and treats two null names as equal.
        /// </summary>
        public bool Equals(Seccion x, Seccion y)
        {
            if (x.Nombre == y.Nombre)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Maps a null Nombre to 0, so sections with no name hash alike, which matches Equals
        /// treating them as equal.
        /// </summary>
        public int GetHashCode(Seccion obj)
        {
            return obj.Nombre == null ? 0 : obj.Nombre.GetHashCode();
        }
    }

    //CompradorFacturaParaReporte

    public class CompradorFacturaParaReportePorPagoID : IEqualityComparer<FacturaParaReporte>
    {
        /// <summary>
        /// Keys invoice report rows on PagoID.
        /// </summary>
        public bool Equals(FacturaParaReporte x, FacturaParaReporte y)
        {
            if (x.PagoID == y.PagoID)
                return true;
            else
                return false;
        }

        public int GetHashCode(FacturaParaReporte obj)
        {
            return obj.PagoID.GetHashCode();
        }
    }

    public class CompradorFacturaParaReportePorFacturaFuncion : IEqualityComparer<FacturaParaReporte>
    {
        /// <summary>
        /// Keys invoice report rows on FacturaFuncionid.
        /// </summary>
        public bool Equals(FacturaParaReporte x, FacturaParaReporte y)
        {
            if (x.FacturaFuncionid == y.FacturaFuncionid)
                return true;
            else
                return false;
        }

        public int GetHashCode(FacturaParaReporte obj)
        {
            return obj.FacturaFuncionid.GetHashCode();
        }
    }

    public class CompradorFacturaParaReportePorTicketID : IEqualityComparer<FacturaParaReporte>
    {
        /// <summary>
        /// Keys invoice report rows on TicketID, one row per ticket.
        /// </summary>
        public bool Equals(FacturaParaReporte x, FacturaParaReporte y)
        {
            if (x.TicketID == y.TicketID)
                return true;
            else
                return false;
        }

        public int GetHashCode(FacturaParaReporte obj)
        {
            return obj.TicketID.GetHashCode();
        }
    }

    /// <summary>
    /// Ticket rows, or sale rows, match when they belong to the same sale (FacturaFuncion) and ticket
    /// type: the historical summary counts them per type with this one comparer.
    /// </summary>
    public class CompradorDataTicketReportesFacturaFuncionIdTipoEntradaId : IEqualityComparer<DataTicketReportes>, IEqualityComparer<DataSeccionReportes>
    {
        /// <summary>
        /// Both FacturaFuncionID and TipoEntradaID must match; one key alone is not enough.
        /// </summary>
        public bool Equals(DataTicketReportes x, DataTicketReportes y)
        {
            return x.FacturaFuncionID == y.FacturaFuncionID && x.TipoEntradaID == y.TipoEntradaID;
        }

        public int GetHashCode(DataTicketReportes obj)
        {
            // XOR of the two Int32 hashes, which are the values themselves: FacturaFuncionID 5 and
            // TipoEntradaID 3 give 5 ^ 3 = 6. The pair (6, 0) also gives 6, a collision that
            // Equals then separates.
            return obj.FacturaFuncionID.GetHashCode() ^ obj.TipoEntradaID.GetHashCode();
        }

        /// <summary>
        /// Same rule for DataSeccionReportes, whose field is spelled facturafuncionID. These
        /// overloads let one instance serve where either comparer type is expected.
        /// </summary>
        public bool Equals(DataSeccionReportes x, DataSeccionReportes y)
        {
            return x.facturafuncionID == y.facturafuncionID && x.TipoEntradaID == y.TipoEntradaID;
        }

        public int GetHashCode(DataSeccionReportes obj)
        {
            return obj.facturafuncionID.GetHashCode() ^ obj.TipoEntradaID.GetHashCode();
        }
    }
}
