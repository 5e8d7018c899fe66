-- ZALLADOR: the stored procedures and table-valued functions of DatabaseDataContext that the box office
-- (Servicios/Montaje/SgbTaquillaWeb*.cs, route Montaje/TaquillaWeb) calls, as PostgreSQL functions, by
-- the convention at the head of 020_funciones.sql.
SET check_function_bodies = off;

-- The status of an authorized reprint request (SgbTaquillaWeb.CambiarEstatusSolicitudReimpresion).
INSERT INTO dbo."Status" ("ID", "Descripcion") VALUES (16, 'Reimpresion')
ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Status"', 'ID'), (SELECT max("ID") FROM dbo."Status"));

-- The box-office sales of a clerk: the sold tickets (Status 4) of the invoices the user usuarioID made
-- (Factura.UsuarioID), of shows held in country paisID (FuncionCiudad; 0 or null: any), not yet closed
-- (Ticket.CierreID null) when cierreID is null, else those of that closing. One row per invoice and show:
-- its tickets (Cantidad, Total: their prices, TipoEntradaNombre: their ticket types), the show's event, date and
-- time zone (TimeZone.Nombre), the order (the locator, else the invoice number) and the invoice's payments
-- (FacturaPago) by payment type (TipoPago.Nombre, without accents or case: efectivo, credito, debito,
-- transferencia, square, pago movil, c2p, zelle, paypal); a cash, credit or debit payment in dollars (one with
-- Pago.MontoUSD) counts in dollars (EfectivoUsd, CreditoUsd, DebitoUsd).
CREATE FUNCTION dbo."TaquillaVentas"(usuario integer, pais integer, cierre integer)
RETURNS TABLE ("C2P" numeric, "Cantidad" integer, "Credito" numeric, "CreditoUsd" numeric, "Debito" numeric,
  "DebitoUsd" numeric, "Efectivo" numeric, "EfectivoUsd" numeric, "Evento" text, "FacturaID" integer,
  "FuncionFecha" timestamp, "Orden" text, "PagoMovil" numeric, "Paypal" numeric, "Square" numeric,
  "TimeZoneNombre" varchar, "TipoEntradaNombre" text, "Total" numeric, "Transferencia" numeric, "Zelle" numeric)
LANGUAGE sql STABLE AS $$
  WITH v AS (
    SELECT fa."ID" AS factura, ff."FuncionID" AS funcion, count(*)::integer AS cantidad, sum(t."Precio") AS total,
           string_agg(DISTINCT te."Nombre", ', ') AS tipos, min(coalesce(ff."Localizador", fa."ID"::text)) AS orden
    FROM dbo."Ticket" t
      JOIN dbo."FacturaFuncion" ff ON ff."ID" = t."FacturaFuncionID"
      JOIN dbo."Factura" fa ON fa."ID" = ff."FacturaID"
      JOIN dbo."TipoEntrada" te ON te."ID" = t."TipoEntradaID"
    WHERE t."StatusID" = 4 AND fa."UsuarioID" = $1
      AND (CASE WHEN $3 IS NULL THEN t."CierreID" IS NULL ELSE t."CierreID" = $3 END)
      AND (coalesce($2, 0) = 0 OR EXISTS (SELECT 1 FROM dbo."FuncionCiudad" fc WHERE fc."FuncionID" = ff."FuncionID" AND fc."PaisID" = $2))
    GROUP BY fa."ID", ff."FuncionID"),
  p AS (
    SELECT fp."FacturaID" AS factura, translate(lower(tp."Nombre"), 'áéíóú', 'aeiou') AS tipo, pg."MontoUSD" IS NOT NULL AS usd,
           pg."Monto" AS monto, pg."MontoUSD" AS montousd
    FROM dbo."FacturaPago" fp JOIN dbo."Pago" pg ON pg."ID" = fp."PagoID" JOIN dbo."TipoPago" tp ON tp."ID" = pg."TipoPagoID")
  SELECT
    (SELECT sum(p.monto) FROM p WHERE p.factura = v.factura AND p.tipo = 'c2p'),
    v.cantidad,
    (SELECT sum(p.monto) FROM p WHERE p.factura = v.factura AND p.tipo = 'credito' AND NOT p.usd),
    (SELECT sum(p.montousd) FROM p WHERE p.factura = v.factura AND p.tipo = 'credito' AND p.usd),
    (SELECT sum(p.monto) FROM p WHERE p.factura = v.factura AND p.tipo = 'debito' AND NOT p.usd),
    (SELECT sum(p.montousd) FROM p WHERE p.factura = v.factura AND p.tipo = 'debito' AND p.usd),
    (SELECT sum(p.monto) FROM p WHERE p.factura = v.factura AND p.tipo = 'efectivo' AND NOT p.usd),
    coalesce((SELECT sum(p.montousd) FROM p WHERE p.factura = v.factura AND p.tipo = 'efectivo' AND p.usd), 0),
    e."Nombre", v.factura, f."Fecha", v.orden,
    (SELECT sum(p.monto) FROM p WHERE p.factura = v.factura AND p.tipo = 'pago movil'),
    (SELECT sum(p.monto) FROM p WHERE p.factura = v.factura AND p.tipo = 'paypal'),
    (SELECT sum(p.monto) FROM p WHERE p.factura = v.factura AND p.tipo = 'square'),
    tz."Nombre", v.tipos, v.total,
    (SELECT sum(p.monto) FROM p WHERE p.factura = v.factura AND p.tipo = 'transferencia'),
    (SELECT sum(p.monto) FROM p WHERE p.factura = v.factura AND p.tipo = 'zelle')
  FROM v JOIN dbo."Funcion" f ON f."ID" = v.funcion JOIN dbo."Evento" e ON e."ID" = f."EventoID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
  ORDER BY v.factura, f."Fecha"
$$;

-- SP_TaquillaObtenerResumenDeVenta(UsuarioID, PaisID): the clerk's sales since the last closing
-- (SgbTaquillaWeb.ResumenDeVenta).
CREATE FUNCTION dbo."SP_TaquillaObtenerResumenDeVenta"("UsuarioID" integer, "PaisID" integer)
RETURNS TABLE ("C2P" numeric, "Cantidad" integer, "Credito" numeric, "CreditoUsd" numeric, "Debito" numeric,
  "DebitoUsd" numeric, "Efectivo" numeric, "EfectivoUsd" numeric, "Evento" text, "FacturaID" integer,
  "FuncionFecha" timestamp, "Orden" text, "PagoMovil" numeric, "Paypal" numeric, "Square" numeric,
  "TimeZoneNombre" varchar, "TipoEntradaNombre" text, "Total" numeric, "Transferencia" numeric, "Zelle" numeric)
LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo."TaquillaVentas"($1, $2, NULL)
$$;

-- SP_TaquillaObtenerCierre(usuarioID, PaisID, CierreID): the clerk's sales of that closing
-- (SgbTaquillaWeb.ResumenDeVentaCierre).
CREATE FUNCTION dbo."SP_TaquillaObtenerCierre"("usuarioID" integer, "PaisID" integer, "CierreID" integer)
RETURNS TABLE ("C2P" numeric, "Cantidad" integer, "Credito" numeric, "CreditoUsd" numeric, "Debito" numeric,
  "DebitoUsd" numeric, "Efectivo" numeric, "EfectivoUsd" numeric, "Evento" text, "FacturaID" integer,
  "FuncionFecha" timestamp, "Orden" text, "PagoMovil" numeric, "Paypal" numeric, "Square" numeric,
  "TimeZoneNombre" varchar, "TipoEntradaNombre" text, "Total" numeric, "Transferencia" numeric, "Zelle" numeric)
LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo."TaquillaVentas"($1, $2, $3)
$$;

-- The reprints a clerk has to make: the reprints assigned to usuarioID (Reimpresion.AsignadoUsuarioID: the clerk
-- who asked for it, when SgbTaquillaWeb.CambiarEstatusSolicitudReimpresion authorizes the request) not yet printed
-- (FechaImpresion null), as SgbTaquillaWeb.PuedeCerrarCaja counts them. Reimpresion.FacturaID is the sale of a
-- show (FacturaFuncion, as the model's association says): with its invoice's client, the request's date and the
-- invoice's first payment (FacturaPago) and its transaction (0: none); with pais (not null), only those of shows
-- in that country. The schema records no redemption (CanjeFecha null). cierreID: the closing of its tickets.
CREATE FUNCTION dbo."TaquillaReimpresiones"(usuario integer, pais integer)
RETURNS TABLE ("FacturaID" integer, "NombreCliente" text, "EmailCLiente" text, "CanjeFecha" timestamp,
  "Fecha" timestamp, "TransaccionID" integer, "PagoID" integer, "cierreID" integer)
LANGUAGE sql STABLE AS $$
  SELECT r."FacturaID", coalesce(fa."NombreCliente", ''), coalesce(fa."EmailCliente", ''), NULL::timestamp, r."Fecha",
         coalesce(pg."TransaccionID", 0), coalesce(pg."ID", 0),
         (SELECT max(t."CierreID") FROM dbo."Ticket" t WHERE t."FacturaFuncionID" = ff."ID")
  FROM dbo."Reimpresion" r
    JOIN dbo."FacturaFuncion" ff ON ff."ID" = r."FacturaID"
    JOIN dbo."Factura" fa ON fa."ID" = ff."FacturaID"
    LEFT JOIN LATERAL (SELECT p."ID", p."TransaccionID" FROM dbo."FacturaPago" fp JOIN dbo."Pago" p ON p."ID" = fp."PagoID"
                        WHERE fp."FacturaID" = fa."ID" ORDER BY p."ID" LIMIT 1) pg ON true
  WHERE r."AsignadoUsuarioID" = $1 AND r."FechaImpresion" IS NULL
    AND ($2 IS NULL OR EXISTS (SELECT 1 FROM dbo."FuncionCiudad" fc WHERE fc."FuncionID" = ff."FuncionID" AND fc."PaisID" = $2))
  ORDER BY r."Fecha", r."ID"
$$;

-- ConsultaFacturasReimpresion(usuarioID), ConsultaFacturasReimpresionPorPais(usuarioID, paisID): those reprints
-- (SgbTaquillaWeb.ReimpresionPorUsuarioID).
CREATE FUNCTION dbo."ConsultaFacturasReimpresion"("usuarioID" integer)
RETURNS TABLE ("FacturaID" integer, "NombreCliente" text, "EmailCLiente" text, "CanjeFecha" timestamp,
  "Fecha" timestamp, "TransaccionID" integer, "PagoID" integer)
LANGUAGE sql STABLE AS $$
  SELECT "FacturaID", "NombreCliente", "EmailCLiente", "CanjeFecha", "Fecha", "TransaccionID", "PagoID"
  FROM dbo."TaquillaReimpresiones"($1, NULL)
$$;

CREATE FUNCTION dbo."ConsultaFacturasReimpresionPorPais"("usuarioID" integer, "paisID" integer)
RETURNS TABLE ("FacturaID" integer, "NombreCliente" text, "EmailCLiente" text, "CanjeFecha" timestamp,
  "Fecha" timestamp, "TransaccionID" integer, "PagoID" integer, "cierreID" integer)
LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo."TaquillaReimpresiones"($1, $2)
$$;

-- ConsultaTicketReimpresionPorFacturas(facturas): the tickets to reprint (TicketReimpreso) of the reprints not yet
-- printed of those sales ('1,2,3', Reimpresion.FacturaID), with their seat (row, number), section and zone.
CREATE FUNCTION dbo."ConsultaTicketReimpresionPorFacturas"("facturas" varchar)
RETURNS TABLE ("TicketID" integer, "FacturaID" integer, "Fila" text, "Numero" text, "Zona" text, "Seccion" text)
LANGUAGE sql STABLE AS $$
  SELECT DISTINCT t."ID", r."FacturaID", pu."Fila"::text, pu."Numero"::text, z."Nombre", s."Nombre"
  FROM dbo."Reimpresion" r
    JOIN dbo."TicketReimpreso" tr ON tr."ReimpresionID" = r."ID"
    JOIN dbo."Ticket" t ON t."ID" = tr."TicketID"
    LEFT JOIN dbo."Puesto" pu ON pu."ID" = t."PuestoID"
    LEFT JOIN dbo."Seccion" s ON s."ID" = pu."SeccionID"
    LEFT JOIN dbo."Zona" z ON z."ID" = s."ZonaID"
  WHERE r."FechaImpresion" IS NULL AND r."FacturaID" = ANY (string_to_array(replace($1, ' ', ''), ',')::integer[])
  ORDER BY r."FacturaID", t."ID"
$$;

-- EventosTaquillaPorPais(usuarioID, paisID): the events a clerk sells at the box office in that country: the
-- active (Status 1) shows of events sold at the box office (Evento and Funcion VentaPorTaquilla) held in that
-- country (FuncionCiudad) from today on, of the clerk's producer or company where the user has one; one row
-- per show (its date in fecha) that SgbTaquillaWeb.EventosTaquillaPorPais orders by date and reduces to events.
CREATE FUNCTION dbo."EventosTaquillaPorPais"("usuarioID" integer, "paisID" integer)
RETURNS TABLE ("fecha" timestamp, "ID" integer, "Nombre" text)
LANGUAGE sql STABLE AS $$
  SELECT f."Fecha", e."ID", e."Nombre"
  FROM dbo."Funcion" f
    JOIN dbo."Evento" e ON e."ID" = f."EventoID"
    JOIN dbo."Usuario" u ON u."ID" = $1
  WHERE f."StatusID" = 1 AND e."StatusID" = 1 AND f."VentaPorTaquilla" AND e."VentaPorTaquilla"
    AND f."Fecha" >= current_date
    AND (u."ProductoraID" IS NULL OR f."ProductoraID" = u."ProductoraID")
    AND (u."EmpresaID" IS NULL OR f."EmpresaID" = u."EmpresaID")
    AND EXISTS (SELECT 1 FROM dbo."FuncionCiudad" fc WHERE fc."FuncionID" = f."ID" AND fc."PaisID" = $2)
  ORDER BY f."Fecha", f."ID"
$$;

-- EventosTaquillaChile(usuarioID): those of Chile (SgbTaquillaWeb.EventosChile).
CREATE FUNCTION dbo."EventosTaquillaChile"("usuarioID" integer)
RETURNS TABLE ("fecha" timestamp, "ID" integer, "Nombre" text)
LANGUAGE sql STABLE AS $$
  SELECT v.* FROM dbo."Pais" p, dbo."EventosTaquillaPorPais"($1, p."ID") v WHERE p."Nombre" = 'Chile'
$$;

-- SP_ObtenerFuncionesDeTaquillaWeb(usuarioID, eventoID, paisID): the event's shows that the clerk sells at the
-- box office in that country, as EventosTaquillaPorPais chooses them, with their seat maps (Distribucion), city
-- (CiudadRecinto), venue (through the hall, Sala), time zone name (Nombre, TimeZone.Nombre) and Agotado 1 when
-- their availabilities have no seat left (SgbTaquillaWeb.FuncionesNueva). The schema keeps no printed messages,
-- internal message, venue's optional name, parent show or IGTF flag of a show: those columns are null.
CREATE FUNCTION dbo."SP_ObtenerFuncionesDeTaquillaWeb"("usuarioID" integer, "eventoID" integer, "paisID" integer)
RETURNS TABLE ("ID" integer, "Fecha" timestamp, "Numero" integer, "CantidadMaximaEntradas" integer,
  "CantidadMaximaEntradasTaquilla" integer, "DistribucionID" integer, "MapaWebID" integer, "EmpresaID" integer,
  "FuncionAbonada" boolean, "mensajeSuperiorEspanol" varchar, "mensajeInferiorEspanol" varchar,
  "mensajeSuperiorIngles" varchar, "mensajeInferiorIngles" varchar, "MensajeInterno" varchar,
  "NombreOpcionalRecinto" text, "PaisID" integer, "Ciudad" varchar, "Nombre" varchar, "Agotado" integer,
  "RecintoNombre" varchar, "MerchantID" integer, "RecintoID" integer, "MapaSVGID" integer, "NombreOpcional" text,
  "Extra" text, "PorcentajeImpuestoMunicipal" numeric, "FuncionPadreId" integer, "AplicaIGTF" boolean)
LANGUAGE sql STABLE AS $$
  SELECT f."ID", f."Fecha", f."Numero", f."CantidadMaximaEntradas", f."CantidadMaximaEntradasTaquilla", f."DistribucionID",
         d."MapaWebID", coalesce(f."EmpresaID", 0), coalesce(f."FuncionAbonada", false), NULL::varchar, NULL::varchar,
         NULL::varchar, NULL::varchar, NULL::varchar, NULL::text, fc."PaisID", cr."Ciudad", tz."Nombre",
         CASE WHEN EXISTS (SELECT 1 FROM dbo."Disponibilidad" di WHERE di."FuncionID" = f."ID")
               AND NOT EXISTS (SELECT 1 FROM dbo."Disponibilidad" di WHERE di."FuncionID" = f."ID" AND di."CantidadDisponible" > 0)
              THEN 1 ELSE 0 END,
         r."Nombre", f."MerchantID", r."ID", d."MapaSVGID", f."NombreOpcional", f."Extra", f."PorcentajeImpuestoMunicipal",
         NULL::integer, NULL::boolean
  FROM dbo."Funcion" f
    JOIN dbo."Evento" e ON e."ID" = f."EventoID"
    JOIN dbo."Usuario" u ON u."ID" = $1
    JOIN LATERAL (SELECT * FROM dbo."FuncionCiudad" x WHERE x."FuncionID" = f."ID" AND x."PaisID" = $3 ORDER BY x."ID" LIMIT 1) fc ON true
    JOIN dbo."CiudadRecinto" cr ON cr."ID" = fc."CiudadRecintoID"
    JOIN dbo."Distribucion" d ON d."ID" = f."DistribucionID"
    JOIN dbo."Sala" s ON s."ID" = d."SalaID"
    JOIN dbo."Recinto" r ON r."ID" = s."RecintoID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
  WHERE f."EventoID" = $2 AND f."StatusID" = 1 AND e."StatusID" = 1 AND f."VentaPorTaquilla" AND e."VentaPorTaquilla"
    AND f."Fecha" >= current_date
    AND (u."ProductoraID" IS NULL OR f."ProductoraID" = u."ProductoraID")
    AND (u."EmpresaID" IS NULL OR f."EmpresaID" = u."EmpresaID")
  ORDER BY f."Fecha", f."ID"
$$;
