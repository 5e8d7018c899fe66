-- ZALLADOR: the stored procedures and table-valued functions of DatabaseDataContext that access control
-- (Servicios/Montaje/SGBControlAcceso.svc.cs, route Montaje/ControlAcceso) calls, as PostgreSQL functions, by
-- the convention at the head of 020_funciones.sql.
SET check_function_bodies = off;

-- ControlAccesoReportes(funcionID, text): the tickets sold for show funcionID whose buyer's name or e-mail
-- (Factura) or order (FacturaFuncion: FF and its ID, or its Localizador) contains text, one row a ticket, with
-- its seat (S/N without one), zone, gate, access and the show's time zone (UTC when the show has none).
-- Acceso is given as 0/1: BusquedaCliente reads it as `Acceso ?? false`, which LINQ to SQL sends as COALESCE(Acceso, 0).
CREATE FUNCTION dbo."ControlAccesoReportes"("funcionID" integer, "text" varchar)
RETURNS TABLE ("TicketID" integer, "ticketFila" varchar, "asiento" varchar, "ZonaNombre" text, "Acceso" integer,
  "fechaAcceso" timestamp, "FechaVenta" timestamp, "Nombre" text, "Email" text, "Telefono" varchar, "Orden" varchar,
  "FacturaFuncionID" integer, "TimeZoneNombre" varchar, "SeccionPuerta" text) LANGUAGE sql STABLE AS $$
  SELECT t."ID", coalesce(pu."Fila", 'S/N'), coalesce(pu."Numero", 'S/N'), z."Nombre", t."Acceso"::integer, t."FechaAcceso",
    t."FechaVenta", fa."NombreCliente", fa."EmailCliente", NULL::varchar, ('FF' || ff."ID")::varchar, ff."ID",
    coalesce(tz."Nombre", 'UTC'), s."Puerta"
  FROM dbo."FacturaFuncion" ff
    JOIN dbo."Factura" fa ON fa."ID" = ff."FacturaID"
    JOIN dbo."Ticket" t ON t."FacturaFuncionID" = ff."ID"
    JOIN dbo."TipoEntrada" te ON te."ID" = t."TipoEntradaID"
    JOIN dbo."Etapa" et ON et."ID" = te."EtapaID"
    JOIN dbo."Disponibilidad" d ON d."ID" = et."DisponibilidadID"
    JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
    JOIN dbo."Zona" z ON z."ID" = s."ZonaID"
    JOIN dbo."Funcion" f ON f."ID" = ff."FuncionID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
    LEFT JOIN dbo."Puesto" pu ON pu."ID" = t."PuestoID"
  WHERE ff."FuncionID" = $1
    AND (fa."NombreCliente" ILIKE '%' || $2 || '%' OR fa."EmailCliente" ILIKE '%' || $2 || '%'
      OR ('FF' || ff."ID") ILIKE '%' || $2 || '%' OR ff."Localizador" ILIKE '%' || $2 || '%')
  ORDER BY ff."ID", t."ID"
$$;

-- SP_AccesoTicketSeguridadPA(pagoId): the security check of a payment's order: one row for all the tickets
-- of the invoices paid by pago pagoId (FacturaPago), none when it has none: given access when any ticket was
-- let in, the latest access (else the sale), the show's event, ticket types, seats (Fila-Numero, S/N), gates and
-- sections, the buyer, and the payment's type, card, merchant, reference and customer id (Transaccion).
CREATE FUNCTION dbo."SP_AccesoTicketSeguridadPA"("pagoId" integer)
RETURNS TABLE ("Acceso" boolean, "CedulaCliente" text, "Comprador" text, "Descripcion" text, "EmailCliente" text,
  "FechaAcceso" timestamp, "Merchant" text, "NumeroTarjeta" text, "Puerta" text, "Puestos" text, "Referencia" text,
  "SeccionNombre" text, "TipoEntrada" text, "TipoPago" text) LANGUAGE sql STABLE AS $$
  SELECT bool_or(t."Acceso"), max(tr."IdentificadorCliente"), max(fa."NombreCliente"), max(ev."Nombre"),
    max(fa."EmailCliente"), coalesce(max(t."FechaAcceso"), max(t."FechaVenta")), max(tr."MerchantID")::text,
    max(tr."NumeroTarjeta"), string_agg(DISTINCT s."Puerta", ', '),
    string_agg(coalesce(pu."Fila" || '-' || pu."Numero", 'S/N'), ', ' ORDER BY t."ID"), max(tr."TransactionId"),
    string_agg(DISTINCT s."Nombre", ', '), string_agg(DISTINCT te."Nombre", ', '), max(tp."Nombre")
  FROM dbo."Pago" p
    JOIN dbo."TipoPago" tp ON tp."ID" = p."TipoPagoID"
    LEFT JOIN dbo."Transaccion" tr ON tr."ID" = p."TransaccionID"
    JOIN dbo."FacturaPago" fp ON fp."PagoID" = p."ID"
    JOIN dbo."Factura" fa ON fa."ID" = fp."FacturaID"
    JOIN dbo."FacturaFuncion" ff ON ff."FacturaID" = fa."ID"
    JOIN dbo."Ticket" t ON t."FacturaFuncionID" = ff."ID"
    JOIN dbo."TipoEntrada" te ON te."ID" = t."TipoEntradaID"
    JOIN dbo."Etapa" et ON et."ID" = te."EtapaID"
    JOIN dbo."Disponibilidad" d ON d."ID" = et."DisponibilidadID"
    JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
    JOIN dbo."Funcion" f ON f."ID" = ff."FuncionID"
    JOIN dbo."Evento" ev ON ev."ID" = f."EventoID"
    LEFT JOIN dbo."Puesto" pu ON pu."ID" = t."PuestoID"
  WHERE p."ID" = $1
  HAVING count(t."ID") > 0
$$;

-- SP_AccesoTicketSeguridadTR(transaccionId): the same check for a web order, through the first payment made
-- with transaction transaccionId.
CREATE FUNCTION dbo."SP_AccesoTicketSeguridadTR"("transaccionId" integer)
RETURNS TABLE ("Acceso" boolean, "CedulaCliente" text, "Comprador" text, "Descripcion" text, "EmailCliente" text,
  "FechaAcceso" timestamp, "Merchant" text, "NumeroTarjeta" text, "Puerta" text, "Puestos" text, "Referencia" text,
  "SeccionNombre" text, "TipoEntrada" text, "TipoPago" text) LANGUAGE sql STABLE AS $$
  SELECT r.* FROM (SELECT p."ID" FROM dbo."Pago" p WHERE p."TransaccionID" = $1 ORDER BY p."ID" LIMIT 1) p,
    LATERAL dbo."SP_AccesoTicketSeguridadPA"(p."ID") r
$$;

-- The seat map's integration (Servicios/Montaje/SgbIntegracion.cs, route Lorvarix/Integracion):

-- Sp_ObtenerPuestosBloqueados(funcionID): the map IDs (Puesto.IDPuestoWeb) of the seats blocked for show funcionID
-- (Bloqueados), whatever their lock code.
CREATE FUNCTION dbo."Sp_ObtenerPuestosBloqueados"("funcionID" integer)
RETURNS TABLE ("IDPuestoWeb" varchar) LANGUAGE sql STABLE AS $$
  SELECT DISTINCT trim(p."IDPuestoWeb")::varchar FROM dbo."Bloqueados" b JOIN dbo."Puesto" p ON p."ID" = b."PuestoID"
  WHERE b."FuncionID" = $1 AND p."IDPuestoWeb" IS NOT NULL
$$;

-- SP_ObtenerPuestosConCandadoMapas(funcionid, codigo): the map IDs of the seats of show funcionid blocked under the
-- lock code named codigo (CodigoBloqueo.Nombre), which that code opens.
CREATE FUNCTION dbo."SP_ObtenerPuestosConCandadoMapas"("funcionid" integer, "codigo" varchar)
RETURNS TABLE ("IDPuestoWeb" char(10)) LANGUAGE sql STABLE AS $$
  SELECT p."IDPuestoWeb" FROM dbo."Bloqueados" b
    JOIN dbo."CodigoBloqueo" cb ON cb."ID" = b."CodigoBloqueoID"
    JOIN dbo."Puesto" p ON p."ID" = b."PuestoID"
  WHERE b."FuncionID" = $1 AND cb."Nombre" = $2 AND p."IDPuestoWeb" IS NOT NULL
  ORDER BY p."ID"
$$;

-- Sp_ValidarPromocode(promocode, funcionid, utcnow): the promotional code promocode (Codes.Code) as given to show
-- funcionid (CodeFuncion): Estatus when the code is unused, the show's code active (Status 1) and not used up
-- (Contador under MaximaPorFuncion, unless its promotion omits the count); its promotion's discount (per invoice,
-- percentage, value); Web and Taq when it is for the web or the box office and utcnow is inside the sale dates of
-- that channel (the box office's own dates, else the web's).
CREATE FUNCTION dbo."Sp_ValidarPromocode"("promocode" varchar, "funcionid" integer, "utcnow" timestamp)
RETURNS TABLE ("Estatus" boolean, "PorFactura" boolean, "Esporcentual" boolean, "Valor" numeric(19,4),
  "CodeFuncionID" integer, "Web" boolean, "Taq" boolean) LANGUAGE sql STABLE AS $$
  SELECT NOT c."Utilizado" AND cf."StatusID" = 1 AND (pc."OmitirCantidad" OR cf."Contador" < cf."MaximaPorFuncion"),
    pc."TotalFactura", pc."EsPorcentual", pc."Valor", cf."ID",
    pc."Web" AND $3 BETWEEN pc."FechaInicio" AND pc."FechaFin",
    pc."Taquilla" AND $3 BETWEEN coalesce(pc."FechaInicioTaquilla", pc."FechaInicio") AND coalesce(pc."FechaFinTaquilla", pc."FechaFin")
  FROM dbo."Codes" c
    JOIN dbo."PromoCode" pc ON pc."ID" = c."PromoCodeID"
    JOIN dbo."CodeFuncion" cf ON cf."CodesID" = c."ID"
  WHERE c."Code" = $1 AND cf."FuncionID" = $2
  ORDER BY cf."ID"
$$;

-- Sp_ConfiguracionFuncionTeravision(funcionid): the map's settings of show funcionid: its event's name, the currency
-- (Pais.ISO) and decimals of the country where it is held (FuncionCiudad), its web and box-office seat limits.
CREATE FUNCTION dbo."Sp_ConfiguracionFuncionTeravision"("funcionid" integer)
RETURNS TABLE ("CantidadMaximaEntradas" integer, "CantidadMaximaEntradasTaquilla" integer, "ISO" text,
  "MostrarDecimales" boolean, "Nombre" text) LANGUAGE sql STABLE AS $$
  SELECT f."CantidadMaximaEntradas", f."CantidadMaximaEntradasTaquilla", pa."ISO"::text, pa."MostrarDecimales", e."Nombre"
  FROM dbo."Funcion" f
    JOIN dbo."Evento" e ON e."ID" = f."EventoID"
    JOIN LATERAL (SELECT fc."PaisID" FROM dbo."FuncionCiudad" fc WHERE fc."FuncionID" = f."ID" ORDER BY fc."ID" LIMIT 1) fc ON true
    JOIN dbo."Pais" pa ON pa."ID" = fc."PaisID"
  WHERE f."ID" = $1
$$;

-- sp_ObtenerTiposdeEntrada(funcionid, now, taquilla): the active (Status 1) ticket types of show funcionid on sale at
-- now (their stage's sale dates and their own) for the box office (taquilla) or the web, with their stage and section.
CREATE FUNCTION dbo."sp_ObtenerTiposdeEntrada"("funcionid" integer, "now" timestamp, "taquilla" boolean)
RETURNS TABLE ("Estandard" boolean, "EtapaID" integer, "ID" integer, "Nombre" text, "Precio" numeric(18,2),
  "SeccionID" integer) LANGUAGE sql STABLE AS $$
  SELECT te."Estandard", te."EtapaID", te."ID", te."Nombre", te."Precio", d."SeccionID"
  FROM dbo."TipoEntrada" te
    JOIN dbo."Etapa" et ON et."ID" = te."EtapaID"
    JOIN dbo."Disponibilidad" d ON d."ID" = et."DisponibilidadID"
  WHERE d."FuncionID" = $1 AND te."StatusID" = 1
    AND $2 BETWEEN et."InicioFechaVenta" AND et."FinFechaVenta"
    AND te."FechaInicioVenta" <= $2 AND (te."FechaFinVenta" IS NULL OR te."FechaFinVenta" >= $2)
    AND CASE WHEN $3 THEN te."VentaPorTaquilla" ELSE te."VentaPorCanales" END
  ORDER BY d."SeccionID", te."ID"
$$;

-- SP_ObtenerPuestosConCandado(funcionID): the map IDs of the seats locked for show funcionID (PuestosCandado).
CREATE FUNCTION dbo."SP_ObtenerPuestosConCandado"("funcionID" integer)
RETURNS TABLE ("IDPuestoWeb" varchar) LANGUAGE sql STABLE AS $$
  SELECT trim(p."IDPuestoWeb")::varchar FROM dbo."PuestosCandado" pc JOIN dbo."Puesto" p ON p."ID" = pc."PuestoID"
  WHERE pc."FuncionID" = $1 AND p."IDPuestoWeb" IS NOT NULL
  ORDER BY p."ID"
$$;

-- Sp_ObtenerZonasySecciones(mapawebnewid, funcionid): one row a section of show funcionid and active (Status 1)
-- ticket type of it, on the map mapawebnewid (the zone's Distribucion.MapaWebIDNew): the section's map ID, its zone's,
-- the stage's limit and the availability's counts, and whether the type is sold by seat (TipoEntradaPorPuesto).
CREATE FUNCTION dbo."Sp_ObtenerZonasySecciones"("mapawebnewid" integer, "funcionid" integer)
RETURNS TABLE ("sID" integer, "SeccionWebID" text, "ZonaWebID" integer, "TeID" integer, "CantidadDisponible" integer,
  "CantidadMaxima" integer, "CantidadAsignada" integer, "Estandard" boolean, "PorPuesto" boolean) LANGUAGE sql STABLE AS $$
  SELECT s."ID", s."SeccionWebID", z."ZonaWebID", te."ID", d."CantidadDisponible", et."CantidadMaxima", d."CantidadAsignada",
    te."Estandard", EXISTS (SELECT 1 FROM dbo."TipoEntradaPorPuesto" tp WHERE tp."TipoentradaID" = te."ID")
  FROM dbo."Disponibilidad" d
    JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
    JOIN dbo."Zona" z ON z."ID" = s."ZonaID"
    JOIN dbo."Distribucion" di ON di."ID" = z."DistribucionID"
    JOIN dbo."Etapa" et ON et."DisponibilidadID" = d."ID"
    JOIN dbo."TipoEntrada" te ON te."EtapaID" = et."ID"
  WHERE di."MapaWebIDNew" = $1 AND d."FuncionID" = $2 AND te."StatusID" = 1
  ORDER BY z."ID", s."ID", te."ID"
$$;
