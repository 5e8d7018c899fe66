/*
 * Defines IEqualityComparer<T> implementations for many model types, each deciding equality by one
 * or a few key fields and hashing by one of those fields, for use with anything that takes such a
 * comparer, such as LINQ Distinct, GroupBy or Union, or a HashSet or Dictionary. Every comparer
 * here hashes by a field that its own Equals also compares, so two objects it calls equal always
 * get the same hash. None checks its arguments for null, so calling Equals or GetHashCode with a
 * null object throws NullReferenceException. The classes have no fields and share no state.
 */
using System;
using System.Collections.Generic;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Treats two Funcion objects as the same when their ID values match, whatever their other
    /// fields hold; the three classes that follow apply the same ID rule to FuncionCore, FuncionSGB
    /// and FuncionSimple.
    /// </summary>
    public class ComparadorFuncion : IEqualityComparer<Funcion>
    {
        public bool Equals(Funcion x, Funcion y)
        { 

            if (x.ID == y.ID )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Hashes by ID alone, matching Equals, so a HashSet or a Distinct call groups Funcion
        /// objects with equal ID together and Distinct keeps only the first one seen.
        /// </summary>
        public int GetHashCode(Funcion obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    //Comparador para  FuncionCore
    public class ComparadorFuncionCore : IEqualityComparer<FuncionCore>
    {
        public bool Equals(FuncionCore x, FuncionCore y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(FuncionCore obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    //Comparador para FuncionSGB
    public class ComparadorFuncionSGB : IEqualityComparer<FuncionSGB>
    {
        public bool Equals(FuncionSGB x, FuncionSGB y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(FuncionSGB obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class ComparadorFuncionSimple : IEqualityComparer<FuncionSimple>
    {
        public bool Equals(FuncionSimple x, FuncionSimple y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(FuncionSimple obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Stricter than ComparadorPrecio: two Precios are equal only when both precio and Seccion
    /// match, so the same price in two sections stays as two items.
    /// </summary>
    public class ComparadorPrecioPorSeccion : IEqualityComparer<Precios>
    {
        public bool Equals(Precios x, Precios y)
        {

            if (x.precio == y.precio && x.Seccion == y.Seccion)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Hashing by precio alone stays consistent with Equals, since equal items share a price;
        /// items with one price but different Seccion share a hash and are then told apart by
        /// Equals.
        /// </summary>
        public int GetHashCode(Precios obj)
        {
            return obj.precio.GetHashCode();
        }
    }
    /// <summary>
    /// Matches Precios by Seccion only, ignoring price, so a Distinct over this comparer yields one
    /// item per Seccion value.
    /// </summary>
    public class ComparadorPrecioPorNombreSeccion : IEqualityComparer<Precios>
    {
        public bool Equals(Precios x, Precios y)
        {

            if (x.Seccion == y.Seccion)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Precios obj)
        {
            return obj.Seccion.GetHashCode();
        }
    }

    /// <summary>
    /// busquedaRecinto here and busquedaCiudad below are each matched by ID only.
    /// </summary>
    public class ComparadorbusquedaRecinto : IEqualityComparer<busquedaRecinto>
    {
        public bool Equals(busquedaRecinto x, busquedaRecinto y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(busquedaRecinto obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class ComparadorbusquedaCiudad : IEqualityComparer<busquedaCiudad>
    {
        public bool Equals(busquedaCiudad x, busquedaCiudad y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(busquedaCiudad obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Matches FacturaParaReporte objects by FacturaID, so objects sharing that value count as one.
    /// </summary>
    public class ComparadorFacturaParaReportePorFacturaID :IEqualityComparer<FacturaParaReporte>
    {
        public bool Equals(FacturaParaReporte x, FacturaParaReporte y)
        {

            if (x.FacturaID == y.FacturaID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(FacturaParaReporte obj)
        {
            return obj.FacturaID.GetHashCode();
        }
    }


    public class ComparadorReportedetalleVenta : IEqualityComparer<ReportedetalleVenta>
    {
        public bool Equals(ReportedetalleVenta x, ReportedetalleVenta y)
        {

            if (x.id == y.id)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(ReportedetalleVenta obj)
        {
            return obj.id.GetHashCode();
        }
    }

    /// <summary>
    /// ReportesIntranet has two comparers in this file: this one matches by ID, while
    /// ComparadorCarpetaReporteIntranet matches by a segment of Carpeta; the caller picks the rule
    /// by which instance it passes.
    /// </summary>
    public class ComparadorReportesIntranet : IEqualityComparer<ReportesIntranet>
    {
        public bool Equals(ReportesIntranet x, ReportesIntranet y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(ReportesIntranet obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class ComparadorGrupos : IEqualityComparer<Grupos>
    {
        public bool Equals(Grupos x, Grupos y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Grupos obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Pago here and Ticket below are each matched by ID only.
    /// </summary>
    public class ComparadorPago : IEqualityComparer<Pago>
    {
        public bool Equals(Pago x, Pago y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Pago obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class ComparadorTicket : IEqualityComparer<Ticket>
    {
        public bool Equals(Ticket x, Ticket y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Ticket obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Matches rows by Zona alone, so the other fields of rows with the same Zona play no part;
    /// with Distinct the first row for each Zona is kept.
    /// </summary>
    public class ComparadorZonaBackstage : IEqualityComparer<DashboardTicketsVentasPorZona>
    {
        public bool Equals(DashboardTicketsVentasPorZona x, DashboardTicketsVentasPorZona y)
        {

            if (x.Zona == y.Zona)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(DashboardTicketsVentasPorZona obj)
        {
            return obj.Zona.GetHashCode();
        }
    }

    /// <summary>
    /// Two entries are equal only when both NombreTipoentrada and precio match; for example one
    /// name at two prices yields two distinct items.
    /// </summary>
    public class ComparadorTiposEntradaPorZonaBackstage : IEqualityComparer<TiposEntradaPorZonaBackstage>
    {
        public bool Equals(TiposEntradaPorZonaBackstage x, TiposEntradaPorZonaBackstage y)
        {

            if (x.NombreTipoentrada == y.NombreTipoentrada && x.precio == y.precio)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(TiposEntradaPorZonaBackstage obj)
        {
            // A null name hashes to 0 instead of throwing, so entries without a name can still be
            // hashed; two nameless entries with the same precio are equal, because == on two null
            // references is true.
            return obj.NombreTipoentrada == null ? 0 : obj.NombreTipoentrada.GetHashCode();
        }
    }

    public class ComparadorbusquedaEvento : IEqualityComparer<busquedaEvento>
    {
        public bool Equals(busquedaEvento x, busquedaEvento y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(busquedaEvento obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Factura is matched by ID; the next class matches FacturaPorFuncion by facturaFuncionID
    /// instead of an ID field.
    /// </summary>
    public class ComparadorFactura : IEqualityComparer<Factura>
    {
        public bool Equals(Factura x, Factura y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Factura obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class ComparadorFacturaPorFuncion : IEqualityComparer<FacturaPorFuncion>
    {
        public bool Equals(FacturaPorFuncion x, FacturaPorFuncion y)
        {

            if (x.facturaFuncionID == y.facturaFuncionID )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(FacturaPorFuncion obj)
        {
            return obj.facturaFuncionID.GetHashCode();
        }
    }

    /// <summary>
    /// CompraEvento objects are matched by TransaccionID only.
    /// </summary>
    public class ComparadorCompraevento : IEqualityComparer<CompraEvento>
    {
        public bool Equals(CompraEvento x, CompraEvento y)
        {

            if (x.TransaccionID == y.TransaccionID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(CompraEvento obj)
        {
            return obj.TransaccionID.GetHashCode();
        }
    }

    public class ComparadorEmpresa : IEqualityComparer<Empresa>
    {
        public bool Equals(Empresa x, Empresa y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Empresa obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class ComparadorProductora : IEqualityComparer<Productora>
    {
        public bool Equals(Productora x, Productora y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Productora obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class ComparadorCensura : IEqualityComparer<Censura>
    {
        public bool Equals(Censura x, Censura y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Censura obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// The Genero, FormatoBoleto and Talento comparers require both ID and Nombre to match but hash
    /// by ID only; for example ID 5 with Nombre A and ID 5 with Nombre B share a hash yet stay
    /// distinct.
    /// </summary>
    public class ComparadorGeneroMaestro : IEqualityComparer<Genero>
    {
        public bool Equals(Genero x, Genero y)
        {

            if (x.ID == y.ID && x.Nombre ==y.Nombre)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Genero obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class ComparadorFormatoBoleto : IEqualityComparer<FormatoBoleto>
    {
        public bool Equals(FormatoBoleto x, FormatoBoleto y)
        {

            if (x.ID == y.ID && x.Nombre == y.Nombre)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(FormatoBoleto obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class ComparadorTalento : IEqualityComparer<Talento>
    {
        public bool Equals(Talento x, Talento y)
        {

            if (x.ID == y.ID && x.Nombre == y.Nombre)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(Talento obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    public class ComparadorOrganizacionDonacion : IEqualityComparer<OrganizacionDonacion>
    {
        public bool Equals(OrganizacionDonacion x, OrganizacionDonacion y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(OrganizacionDonacion obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Matches SeccionTipoEntrada by SeccionID only, so several entries for one SeccionID collapse
    /// to one regardless of their other fields.
    /// </summary>
    public class ComparadorSeccionTipoEntrada : IEqualityComparer<SeccionTipoEntrada>
    {
        public bool Equals(SeccionTipoEntrada x, SeccionTipoEntrada y)
        {

            if (x.SeccionID == y.SeccionID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(SeccionTipoEntrada obj)
        {
            return obj.SeccionID.GetHashCode();
        }
    }

    /// <summary>
    /// Equal only when Precio, Nombre and Zona all match; hashing by Precio keeps equal items
    /// together, while different entries at one price share a hash and are separated by Equals.
    /// </summary>
    public class ComparadorTipoEntradaPorPrecioNombreZona : IEqualityComparer<TipoEntrada>
    {
        public bool Equals(TipoEntrada x, TipoEntrada y)
        {

            if (x.Precio == y.Precio && x.Nombre == y.Nombre && x.Zona == y.Zona)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(TipoEntrada obj)
        {
            return obj.Precio.GetHashCode();
        }
    }

    /// <summary>
    /// Compares the third '/'-separated segment of Carpeta (index 2): for "a/b/c/d" the key is "c",
    /// and for "/x/y" the split gives "", "x", "y", so the key is "y". A path with fewer than three
    /// segments throws IndexOutOfRangeException, and a null Carpeta throws NullReferenceException,
    /// in both Equals and GetHashCode.
    /// </summary>
    public class ComparadorCarpetaReporteIntranet : IEqualityComparer<ReportesIntranet>
    {
        public bool Equals(ReportesIntranet x, ReportesIntranet y)
        { 

            if (x.Carpeta.Split('/')[2] == y.Carpeta.Split('/')[2])
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(ReportesIntranet obj)
        {
            // Uses the same segment as Equals, so folders that compare equal also hash equal;
            // Split runs on every call, each time building a new array.
            return obj.Carpeta.Split('/')[2].GetHashCode();
        }
    }

    /// <summary>
    /// LoginVideo objects are equal only when both ID and AuthoName match; the hash uses ID only.
    /// </summary>
    public class ComparadorLoginVideo : IEqualityComparer<LoginVideo>
    {
        public bool Equals(LoginVideo x, LoginVideo y)
        {

            if (x.ID == y.ID && x.AuthoName == y.AuthoName)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(LoginVideo obj)
        {
            return obj.ID.GetHashCode();
        }
    }

    /// <summary>
    /// Compares BaseSGB objects by ID only and ignores every other field.
    /// </summary>
    public class ComparadorCiudadRecintoSGB : IEqualityComparer<BaseSGB>
    {
        public bool Equals(BaseSGB x, BaseSGB y)
        {

            if (x.ID == y.ID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(BaseSGB obj)
        {
            return obj.ID.GetHashCode();
        }
    }
}
