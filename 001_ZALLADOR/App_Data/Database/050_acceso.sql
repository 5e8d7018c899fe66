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
