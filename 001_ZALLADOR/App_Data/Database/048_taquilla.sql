-- ZALLADOR: the stored procedures and table-valued functions of DatabaseDataContext that the box office
-- (Servicios/Montaje/SgbTaquillaWeb*.svc.cs, route Montaje/TaquillaWeb) calls, as PostgreSQL functions, by
-- the convention at the head of 020_funciones.sql.
SET check_function_bodies = off;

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
