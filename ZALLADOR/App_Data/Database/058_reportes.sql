-- ZALLADOR: the report procedures and functions of Montaje/Reporte's remaining parts (SgbReporte*.cs,
-- SgbReporte.ResumenFunciones.cs, SgbReporte.DashboardDiario.cs) and of the report libraries (ZALLADOR.General.DbSqlManager's op_*
-- procedures, VELMERO.Interfaces.DBHelper), as PostgreSQL functions, by the convention at the head of
-- 020_funciones.sql. A sale is a show line of an invoice (FacturaFuncion) and its sold tickets (Status 4); its
-- currency is that of the show's country (FuncionCiudad); its payments are the invoice's (FacturaPago), type 4
-- being the discount of a promotional code, which no amount collected counts. The dashboards (NewDashBoardHome*,
-- usuarioid, desde, hasta, paisid) take the shows of the user's company or producer in that country
-- (FuncionesByUsuarioID) sold from desde up to hasta (exclusive; the callers pass the day after the last one).
SET check_function_bodies = off;

-- ListaEnteros(lista): the integers of a comma-separated list ('1, 2,3,'), empty parts left out.
CREATE FUNCTION dbo."ListaEnteros"("lista" text) RETURNS integer[] LANGUAGE sql IMMUTABLE AS $$
  SELECT coalesce(array_agg(x::integer), '{}') FROM unnest(string_to_array(replace(coalesce($1, ''), ' ', ''), ',')) x WHERE x <> ''
$$;

-- IsoFuncion(funcionID): the currency of the show's country.
CREATE FUNCTION dbo."IsoFuncion"("funcionID" integer) RETURNS text LANGUAGE sql STABLE AS $$
  SELECT pa."ISO"::text FROM dbo."FuncionCiudad" fc JOIN dbo."Pais" pa ON pa."ID" = fc."PaisID"
  WHERE fc."FuncionID" = $1 ORDER BY fc."ID" LIMIT 1
$$;

-- ReporteVentaLineas(funciones): the sales of the shows, one line per ticket type sold in the sale and per
-- payment of its invoice (none for an unpaid courtesy), with the section, zone and availability of the ticket
-- type, the promotional code of the payment, the channel or box-office user and the buyer.
CREATE FUNCTION dbo."ReporteVentaLineas"("funciones" integer[])
RETURNS TABLE ("FacturaFuncionID" integer, "FacturaID" integer, "FuncionID" integer, "Fecha" timestamp,
               "FuncionFecha" timestamp, "TimeZone" text, "EventoID" integer, "EventoNombre" text, "ISO" text,
               "EsCortesia" boolean, "FacturaFuncionMonto" numeric, "TipoEntradaID" integer, "TipoEntradaNombre" text,
               "TipoEntradaPrecio" numeric, "TipoEntradaHabilitada" boolean, "SeccionID" integer, "SeccionNombre" text,
               "ZonaID" integer, "ZonaNombre" text, "DisponibilidadID" integer, "CantidadDisponible" integer,
               "CantidadAsignada" integer, "PagoID" integer, "Monto" numeric, "TipoPagoID" integer,
               "TipoPagoNombre" text, "TransaccionID" integer, "Tarjeta" text, "CodigoAutorizacion" text,
               "CodeID" integer, "Codigo" text, "PromoCodeID" integer, "Descuento" numeric, "Porcentual" boolean,
               "CanalID" integer, "Canal" text, "CanalEspanol" text, "UsuarioID" integer, "Usuario" text,
               "NombreCliente" text, "Email" text, "DonacionID" integer, "MontoDonacion" numeric, "Firmados" integer)
LANGUAGE sql STABLE AS $$
  SELECT ff."ID", fa."ID", ff."FuncionID", ff."Fecha", f."Fecha", tz."Nombre"::text, ev."ID", ev."Nombre",
         dbo."IsoFuncion"(ff."FuncionID"),
         coalesce(ff."EsCortesia", false) OR coalesce(te."EsCortesia", false), ff."Monto",
         te."ID", te."Nombre", te."Precio", te."StatusID" = 1, s."ID", s."Nombre", z."ID", z."Nombre",
         d."ID", d."CantidadDisponible", d."CantidadAsignada",
         pg."ID", pg."Monto", pg."TipoPagoID", tp."Nombre", pg."TransaccionID", tr."NumeroTarjeta"::text, tr."Codigo"::text,
         pg."CodeID", co."Code"::text, co."PromoCodeID", pc."Valor", pc."EsPorcentual",
         fa."CanalID", coalesce(c."Ente", 'Taquilla'), coalesce(c."EnteEspañol", 'Taquilla'), fa."UsuarioID", u."Login",
         fa."NombreCliente", fa."EmailCliente", dn."ID", dn."Monto", tt."Firmados"::integer
  FROM dbo."FacturaFuncion" ff
    JOIN dbo."Factura" fa ON fa."ID" = ff."FacturaID"
    JOIN dbo."Funcion" f ON f."ID" = ff."FuncionID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
    LEFT JOIN dbo."Evento" ev ON ev."ID" = f."EventoID"
    JOIN (SELECT t."FacturaFuncionID", t."TipoEntradaID", count(*) FILTER (WHERE t."Acceso") AS "Firmados"
            FROM dbo."Ticket" t WHERE t."StatusID" = 4 GROUP BY 1, 2) tt ON tt."FacturaFuncionID" = ff."ID"
    JOIN dbo."TipoEntrada" te ON te."ID" = tt."TipoEntradaID"
    JOIN dbo."Etapa" e ON e."ID" = te."EtapaID"
    JOIN dbo."Disponibilidad" d ON d."ID" = e."DisponibilidadID"
    JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
    JOIN dbo."Zona" z ON z."ID" = s."ZonaID"
    LEFT JOIN dbo."FacturaPago" fp ON fp."FacturaID" = fa."ID"
    LEFT JOIN dbo."Pago" pg ON pg."ID" = fp."PagoID"
    LEFT JOIN dbo."TipoPago" tp ON tp."ID" = pg."TipoPagoID"
    LEFT JOIN dbo."Transaccion" tr ON tr."ID" = pg."TransaccionID"
    LEFT JOIN dbo."Codes" co ON co."ID" = pg."CodeID"
    LEFT JOIN dbo."PromoCode" pc ON pc."ID" = co."PromoCodeID"
    LEFT JOIN dbo."Canal" c ON c."ID" = fa."CanalID"
    LEFT JOIN dbo."Usuario" u ON u."ID" = fa."UsuarioID"
    LEFT JOIN LATERAL (SELECT x."ID", x."Monto" FROM dbo."Donacion" x WHERE x."FacturaID" = fa."ID" ORDER BY x."ID" LIMIT 1) dn ON true
  WHERE ff."FuncionID" = ANY ($1)
$$;

-- ReporteTicketLineas(facturasFunciones): the sold tickets of those sales, with their seat (row-number), ticket
-- type, section, zone, channel ('Taquilla' for the box office), buyer, dates and currency.
CREATE FUNCTION dbo."ReporteTicketLineas"("facturasFunciones" integer[])
RETURNS TABLE ("ID" integer, "FacturaFuncionID" integer, "FacturaID" integer, "FuncionID" integer, "Precio" numeric,
               "PrecioEntrada" numeric, "PrecioDolares" numeric, "Comision" numeric, "Puesto" text,
               "TipoEntradaID" integer, "TipoEntradaNombre" text, "EsCortesia" boolean, "SeccionID" integer,
               "SeccionNombre" text, "ZonaID" integer, "ZonaNombre" text, "CanalID" integer, "Canal" text,
               "UsuarioID" integer, "Usuario" text, "NombreCliente" text, "Fecha" timestamp, "FuncionFecha" timestamp,
               "TimeZone" text, "ISO" text, "Status" text, "AplicaUSD" boolean)
LANGUAGE sql STABLE AS $$
  SELECT t."ID", ff."ID", fa."ID", ff."FuncionID", t."Precio", te."Precio", te."PrecioDolares", t."Comision",
         coalesce(p."Fila" || '-' || p."Numero", '')::text, te."ID", te."Nombre",
         coalesce(ff."EsCortesia", false) OR coalesce(te."EsCortesia", false), s."ID", s."Nombre", z."ID", z."Nombre",
         coalesce(fa."CanalID", 0), coalesce(c."Ente", 'Taquilla'), fa."UsuarioID", u."Login", fa."NombreCliente",
         ff."Fecha", f."Fecha", tz."Nombre"::text,
         dbo."IsoFuncion"(ff."FuncionID"),
         st."Descripcion"::text, coalesce(fa."AplicaUSD", false)
  FROM dbo."Ticket" t
    JOIN dbo."FacturaFuncion" ff ON ff."ID" = t."FacturaFuncionID"
    JOIN dbo."Factura" fa ON fa."ID" = ff."FacturaID"
    JOIN dbo."Funcion" f ON f."ID" = ff."FuncionID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
    JOIN dbo."TipoEntrada" te ON te."ID" = t."TipoEntradaID"
    JOIN dbo."Etapa" e ON e."ID" = te."EtapaID"
    JOIN dbo."Disponibilidad" d ON d."ID" = e."DisponibilidadID"
    JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
    JOIN dbo."Zona" z ON z."ID" = s."ZonaID"
    LEFT JOIN dbo."Puesto" p ON p."ID" = t."PuestoID"
    LEFT JOIN dbo."Canal" c ON c."ID" = fa."CanalID"
    LEFT JOIN dbo."Usuario" u ON u."ID" = fa."UsuarioID"
    LEFT JOIN dbo."Status" st ON st."ID" = t."StatusID"
  WHERE t."StatusID" = 4 AND ff."ID" = ANY ($1)
$$;

-- ReporteTicketsDashboard(usuarioid, desde, hasta, paisid): the sold tickets of the dashboards (see the head).
CREATE FUNCTION dbo."ReporteTicketsDashboard"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("ID" integer, "FacturaID" integer, "FuncionID" integer, "Fecha" timestamp, "FuncionFecha" timestamp,
               "EventoID" integer, "EventoNombre" text, "EventoActivo" boolean, "Precio" numeric, "Canal" text, "ISO" text)
LANGUAGE sql STABLE AS $$
  SELECT t."ID", ff."FacturaID", f."ID", ff."Fecha", f."Fecha", ev."ID", ev."Nombre", ev."StatusID" = 1, t."Precio",
         coalesce(c."Ente", 'Taquilla'), pa."ISO"::text
  FROM dbo."FuncionesByUsuarioID"($1) fu
    JOIN dbo."Funcion" f ON f."ID" = fu."ID"
    JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = f."ID" AND fc."PaisID" = $4
    JOIN dbo."Pais" pa ON pa."ID" = fc."PaisID"
    LEFT JOIN dbo."Evento" ev ON ev."ID" = f."EventoID"
    JOIN dbo."FacturaFuncion" ff ON ff."FuncionID" = f."ID"
    JOIN dbo."Factura" fa ON fa."ID" = ff."FacturaID"
    LEFT JOIN dbo."Canal" c ON c."ID" = fa."CanalID"
    JOIN dbo."Ticket" t ON t."FacturaFuncionID" = ff."ID" AND t."StatusID" = 4
  WHERE ff."Fecha" >= $2 AND ff."Fecha" < $3
$$;

-- ReportePagosDashboard: the payments (but promotional discounts) of the invoices of those sales.
CREATE FUNCTION dbo."ReportePagosDashboard"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("Monto" numeric, "TipoPago" text, "ISO" text)
LANGUAGE sql STABLE AS $$
  SELECT pg."Monto", tp."Nombre", v."ISO"
  FROM (SELECT DISTINCT "FacturaID", "ISO" FROM dbo."ReporteTicketsDashboard"($1, $2, $3, $4)) v
    JOIN dbo."FacturaPago" fp ON fp."FacturaID" = v."FacturaID"
    JOIN dbo."Pago" pg ON pg."ID" = fp."PagoID" AND pg."TipoPagoID" <> 4
    JOIN dbo."TipoPago" tp ON tp."ID" = pg."TipoPagoID"
$$;

-- ReporteDonacionesDashboard: the donations to the user's shows in the country, dated by their invoice's first
-- payment, with that payment's type.
CREATE FUNCTION dbo."ReporteDonacionesDashboard"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("Monto" numeric, "Fecha" timestamp, "TipoPago" text, "ISO" text)
LANGUAGE sql STABLE AS $$
  SELECT dn."Monto", pg."Fecha", tp."Nombre", pa."ISO"::text
  FROM dbo."FuncionesByUsuarioID"($1) fu
    JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = fu."ID" AND fc."PaisID" = $4
    JOIN dbo."Pais" pa ON pa."ID" = fc."PaisID"
    JOIN dbo."FuncionOrganizacionDonacion" fod ON fod."FuncionID" = fu."ID"
    JOIN dbo."Donacion" dn ON dn."FuncionOrganizacionDonacionID" = fod."ID"
    JOIN LATERAL (SELECT p."Fecha", p."TipoPagoID" FROM dbo."FacturaPago" fp JOIN dbo."Pago" p ON p."ID" = fp."PagoID"
                   WHERE fp."FacturaID" = dn."FacturaID" ORDER BY p."ID" LIMIT 1) pg ON true
    LEFT JOIN dbo."TipoPago" tp ON tp."ID" = pg."TipoPagoID"
  WHERE pg."Fecha" >= $2 AND pg."Fecha" < $3
$$;

-- ReporteStreamingDashboard: the sales of the user's videos in the country's currency: accesses sold and amount
-- (price times accesses, less the discount), by payment method.
CREATE FUNCTION dbo."ReporteStreamingDashboard"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("Cantidad" integer, "Monto" numeric, "Fecha" timestamp, "TipoPago" text, "ISO" text)
LANGUAGE sql STABLE AS $$
  SELECT vp."CantidadAccesos", vp."Precio" * vp."CantidadAccesos" - coalesce(vp."Descuento", 0), vp."Fecha", vp."TipoPago", vp."ISO"::text
  FROM dbo."DashBoardObtenerVideoPorProductoraEmpresa"($1) v
    JOIN dbo."VentasPlay" vp ON vp."VideoID" = v."ID"
    JOIN dbo."Pais" pa ON pa."ID" = $4 AND pa."ISO" = vp."ISO"
  WHERE vp."Fecha" >= $2 AND vp."Fecha" < $3
$$;

-- NewDashBoardHomeTicket, ...Donaciones, ...Streaming: tickets, donations and accesses to videos sold, and their
-- amount, per currency (SgbReporte.DashboardTotales.cs PrincipalDashboardSeccion1); ...Agregado: the three counts together.
CREATE FUNCTION dbo."NewDashBoardHomeTicket"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("cantidad" integer, "iso" text, "monto" numeric)
LANGUAGE sql STABLE AS $$
  SELECT count(*)::integer, "ISO", sum("Precio") FROM dbo."ReporteTicketsDashboard"($1, $2, $3, $4) GROUP BY "ISO"
$$;

CREATE FUNCTION dbo."NewDashBoardHomeDonaciones"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("cantidad" integer, "iso" text, "monto" numeric)
LANGUAGE sql STABLE AS $$
  SELECT count(*)::integer, "ISO", sum("Monto") FROM dbo."ReporteDonacionesDashboard"($1, $2, $3, $4) GROUP BY "ISO"
$$;

CREATE FUNCTION dbo."NewDashBoardHomeStreaming"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("cantidad" integer, "iso" text, "monto" numeric)
LANGUAGE sql STABLE AS $$
  SELECT sum("Cantidad")::integer, "ISO", sum("Monto") FROM dbo."ReporteStreamingDashboard"($1, $2, $3, $4) GROUP BY "ISO"
$$;

CREATE FUNCTION dbo."NewDashBoardHomeAgregado"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("cantidad" integer, "iso" text)
LANGUAGE sql STABLE AS $$
  SELECT sum(x."cantidad")::integer, x."iso"
  FROM (SELECT * FROM dbo."NewDashBoardHomeTicket"($1, $2, $3, $4)
        UNION ALL SELECT * FROM dbo."NewDashBoardHomeDonaciones"($1, $2, $3, $4)
        UNION ALL SELECT * FROM dbo."NewDashBoardHomeStreaming"($1, $2, $3, $4)) x
  GROUP BY x."iso"
$$;

-- ...PorDia: the same per day of sale (P00001R.PrincipalDashboardSeccionGrafica).
CREATE FUNCTION dbo."NewDashBoardHomeTicketPorDia"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("cantidad" integer, "fecha" timestamp, "iso" text, "monto" numeric)
LANGUAGE sql STABLE AS $$
  SELECT count(*)::integer, date_trunc('day', "Fecha"), "ISO", sum("Precio")
  FROM dbo."ReporteTicketsDashboard"($1, $2, $3, $4) GROUP BY 2, 3 ORDER BY 2
$$;

CREATE FUNCTION dbo."NewDashBoardHomeDonacionesPorDia"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("cantidad" integer, "fecha" timestamp, "iso" text, "monto" numeric)
LANGUAGE sql STABLE AS $$
  SELECT count(*)::integer, date_trunc('day', "Fecha"), "ISO", sum("Monto")
  FROM dbo."ReporteDonacionesDashboard"($1, $2, $3, $4) GROUP BY 2, 3 ORDER BY 2
$$;

CREATE FUNCTION dbo."NewDashBoardHomeStreamingPorDia"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("cantidad" integer, "fecha" timestamp, "iso" text, "monto" numeric)
LANGUAGE sql STABLE AS $$
  SELECT sum("Cantidad")::integer, date_trunc('day', "Fecha"), "ISO", sum("Monto")
  FROM dbo."ReporteStreamingDashboard"($1, $2, $3, $4) GROUP BY 2, 3 ORDER BY 2
$$;

-- NewDashBoardHomeDesglosadoFuncion: those three per day, each under its heading (rubro)
-- (SgbReporte.DashboardDesglose.cs DashboardTablaDesglosadoFuncion).
CREATE FUNCTION dbo."NewDashBoardHomeDesglosadoFuncion"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("cantidad" integer, "fecha" timestamp, "moneda" text, "monto" numeric, "rubro" text)
LANGUAGE sql STABLE AS $$
  SELECT cantidad, fecha, iso, monto, 'Tickets' FROM dbo."NewDashBoardHomeTicketPorDia"($1, $2, $3, $4)
  UNION ALL SELECT cantidad, fecha, iso, monto, 'Donaciones' FROM dbo."NewDashBoardHomeDonacionesPorDia"($1, $2, $3, $4)
  UNION ALL SELECT cantidad, fecha, iso, monto, 'Streaming' FROM dbo."NewDashBoardHomeStreamingPorDia"($1, $2, $3, $4)
$$;

-- NewDashBoardHomeTicketFuncion: the tickets sold per event, show and day of sale (P00001R.DashboardTablaPorDia).
CREATE FUNCTION dbo."NewDashBoardHomeTicketFuncion"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("cantidad" integer, "evid" integer, "evnombre" text, "fecha" timestamp, "fechafn" timestamp, "iso" text, "monto" numeric)
LANGUAGE sql STABLE AS $$
  SELECT count(*)::integer, "EventoID", "EventoNombre", date_trunc('day', "Fecha"), "FuncionFecha", "ISO", sum("Precio")
  FROM dbo."ReporteTicketsDashboard"($1, $2, $3, $4) GROUP BY 2, 3, 4, 5, 6 ORDER BY 5, 4
$$;

-- NewDashBoardHomeVentaporCanales: the tickets sold per channel (SgbReporte.DashboardDesglose.cs PrincipalVentasCanales).
CREATE FUNCTION dbo."NewDashBoardHomeVentaporCanales"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("canal" text, "cantidad" integer)
LANGUAGE sql STABLE AS $$
  SELECT "Canal", count(*)::integer FROM dbo."ReporteTicketsDashboard"($1, $2, $3, $4) GROUP BY 1 ORDER BY 1
$$;

-- NewDashBoardHomeVentasPorEvento: the tickets sold and their amount per event, active (1) or not
-- (SgbReporte.DashboardTipoPago.cs PrincipalVentasPorEvento).
CREATE FUNCTION dbo."NewDashBoardHomeVentasPorEvento"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("ISO" text, "activo" integer, "evento" text, "id" integer, "monto" numeric, "tickets" integer)
LANGUAGE sql STABLE AS $$
  SELECT "ISO", CASE WHEN bool_and("EventoActivo") THEN 1 ELSE 0 END, "EventoNombre", "EventoID", sum("Precio"), count(*)::integer
  FROM dbo."ReporteTicketsDashboard"($1, $2, $3, $4) GROUP BY 1, 3, 4 ORDER BY 3
$$;

-- NewDashBoardHomeRecaudacion*PorTipopago: the amount collected per payment type (SgbReporte.DashboardTipoPago.cs
-- PrincipalTipoPagoCanales).
CREATE FUNCTION dbo."NewDashBoardHomeRecaudacionTicketsPorTipopago"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("ISO" text, "cantidad" integer, "tipopago" text)
LANGUAGE sql STABLE AS $$
  SELECT "ISO", sum("Monto")::integer, "TipoPago" FROM dbo."ReportePagosDashboard"($1, $2, $3, $4) GROUP BY 1, 3 ORDER BY 3
$$;

CREATE FUNCTION dbo."NewDashBoardHomeRecaudacionDonacionesPorTipopago"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("Cantidad" integer, "ISO" text, "tipopago" text)
LANGUAGE sql STABLE AS $$
  SELECT sum("Monto")::integer, "ISO", "TipoPago" FROM dbo."ReporteDonacionesDashboard"($1, $2, $3, $4) GROUP BY 2, 3 ORDER BY 3
$$;

CREATE FUNCTION dbo."NewDashBoardHomeRecaudacionStreamingPorTipopago"("usuarioid" integer, "desde" timestamp, "hasta" timestamp, "paisid" integer)
RETURNS TABLE ("Cantidad" integer, "ISO" text, "tipopago" text)
LANGUAGE sql STABLE AS $$
  SELECT sum("Monto")::integer, "ISO", "TipoPago" FROM dbo."ReporteStreamingDashboard"($1, $2, $3, $4) GROUP BY 2, 3 ORDER BY 3
$$;

-- FacturasConTickets(funciones): the invoices of the shows, one row per ticket (any status; none for a sale without
-- one) and payment; DashBoardFacturasConTickets(UsuarioID, fecha, PaisID): those of the user's shows in the country
-- sold since fecha (SgbReporte.ResumenGeneral.cs ResumenGeneralVentas); DashBoardFacturasConTicketsPorPeriodo(fechaInicio,
-- fechaFin, idEmpresa, eventoID, funcionID, tipofecha): those of the shows of the company (Funcion.EmpresaID) and
-- event (0: any) sold, or performed (tipofecha 'funcion'), from the day fechaInicio to the day fechaFin
-- (SGB.Datos.DataClassReportesDataContext, for SgbReporte.HistogramaSubRed.cs planEmergencia, which passes in funcionID the
-- grouping it makes, not a show).
CREATE TYPE dbo."FacturaConTicket" AS ("Comision" numeric, "EventoID" integer, "FacturaFuncionID" integer,
  "FacturaID" integer, "FechaVenta" timestamp, "FuncionID" integer, "Monto" numeric, "MontoDonacion" numeric,
  "NombreEvento" text, "Precio" numeric, "TicketCortesia" boolean, "TicketID" integer, "TicketStatusid" integer,
  "TimeZoneNombre" text, "TipoPago" text, "TipoPagoID" integer, "canal" text, "pagoId" integer);

CREATE FUNCTION dbo."FacturasConTickets"("funciones" integer[])
RETURNS SETOF dbo."FacturaConTicket" LANGUAGE sql STABLE AS $$
  SELECT t."Comision", ev."ID", ff."ID", fa."ID", ff."Fecha", f."ID", pg."Monto",
         (SELECT sum(dn."Monto") FROM dbo."Donacion" dn WHERE dn."FacturaID" = fa."ID"), ev."Nombre", t."Precio",
         coalesce(ff."EsCortesia", false) OR te."EsCortesia", t."ID", t."StatusID", tz."Nombre"::text,
         tp."Nombre", pg."TipoPagoID", coalesce(c."Ente", 'Taquilla'), pg."ID"
  FROM dbo."Funcion" f
    JOIN dbo."Evento" ev ON ev."ID" = f."EventoID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
    JOIN dbo."FacturaFuncion" ff ON ff."FuncionID" = f."ID"
    JOIN dbo."Factura" fa ON fa."ID" = ff."FacturaID"
    LEFT JOIN dbo."Canal" c ON c."ID" = fa."CanalID"
    JOIN dbo."FacturaPago" fp ON fp."FacturaID" = fa."ID"
    JOIN dbo."Pago" pg ON pg."ID" = fp."PagoID"
    JOIN dbo."TipoPago" tp ON tp."ID" = pg."TipoPagoID"
    LEFT JOIN dbo."Ticket" t ON t."FacturaFuncionID" = ff."ID"
    LEFT JOIN dbo."TipoEntrada" te ON te."ID" = t."TipoEntradaID"
  WHERE f."ID" = ANY ($1)
$$;

CREATE FUNCTION dbo."DashBoardFacturasConTickets"("UsuarioID" integer, "fecha" timestamp, "PaisID" integer)
RETURNS SETOF dbo."FacturaConTicket" LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo."FacturasConTickets"(ARRAY(SELECT fu."ID" FROM dbo."FuncionesByUsuarioID"($1) fu
                                               JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = fu."ID" AND fc."PaisID" = $3))
  WHERE "FechaVenta" >= $2
$$;

CREATE FUNCTION dbo."DashBoardFacturasConTicketsPorPeriodo"("fechaInicio" timestamp, "fechaFin" timestamp, "idEmpresa" integer,
  "eventoID" integer, "funcionID" integer, "tipofecha" varchar)
RETURNS SETOF dbo."FacturaConTicket" LANGUAGE sql STABLE AS $$
  SELECT h.* FROM dbo."FacturasConTickets"(ARRAY(SELECT f."ID" FROM dbo."Funcion" f
                                                 WHERE (coalesce($3, 0) = 0 OR f."EmpresaID" = $3) AND (coalesce($4, 0) = 0 OR f."EventoID" = $4))) h
    JOIN dbo."Funcion" f ON f."ID" = h."FuncionID"
  WHERE (CASE WHEN lower($6) = 'funcion' THEN f."Fecha" ELSE h."FechaVenta" END)::date BETWEEN $1::date AND $2::date
$$;

-- spRptDashboard_DetalleCanalSubRed(canalID, periodo): the channel's sales (its invoices' show lines, courtesies
-- left out), one row each with its amount and its day (periodo 1), month (2) or year (3) (SGB.Datos.
-- SGBDatosModeloDataContext, for SgbReporte.HistogramaSubRed.cs obtenerHistogramaVenta*PorSubRed, which count and add them by
-- that date).
CREATE FUNCTION dbo."spRptDashboard_DetalleCanalSubRed"("canalID" integer, "periodo" integer)
RETURNS TABLE ("obtenerFecha" timestamp, "Monto" numeric)
LANGUAGE sql STABLE AS $$
  SELECT date_trunc(CASE $2 WHEN 2 THEN 'month' WHEN 3 THEN 'year' ELSE 'day' END, ff."Fecha"), ff."Monto"
  FROM dbo."FacturaFuncion" ff JOIN dbo."Factura" fa ON fa."ID" = ff."FacturaID"
  WHERE fa."CanalID" = $1 AND NOT ff."EsCortesia"
$$;

-- DashBoardHomeSP4(EventoID, UsuarioID, PaisID): those of the events ('1,2') that are active and have a show of
-- the user in the country.
CREATE FUNCTION dbo."DashBoardHomeSP4"("EventoID" varchar, "UsuarioID" integer, "PaisID" integer)
RETURNS TABLE ("EventoID" integer)
LANGUAGE sql STABLE AS $$
  SELECT DISTINCT ev."ID"
  FROM dbo."FuncionesByUsuarioID"($2) fu
    JOIN dbo."Funcion" f ON f."ID" = fu."ID"
    JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = f."ID" AND fc."PaisID" = $3
    JOIN dbo."Evento" ev ON ev."ID" = f."EventoID" AND ev."StatusID" = 1
  WHERE ev."ID" = ANY (dbo."ListaEnteros"($1))
$$;

-- ResumendeVentasPorFuncionesHistoricos_1(funcionID): the paid sale lines of the shows ('1,2')
-- (SgbReporte.ResumenHistoricos.cs); ..._2(funcionID): the tickets of the sales ('1,2', FacturaFuncion ids).
CREATE FUNCTION dbo."ResumendeVentasPorFuncionesHistoricos_1"("funcionID" varchar)
RETURNS TABLE ("FuncionID" integer, "SeccionNombre" text, "Seccionid" integer, "tipoEntradaNombre" text,
               "TipoEntradaPrecio" numeric, "TipoEntradaID" integer, "facturafuncionID" integer, "monto" numeric,
               "TipoPagonombre" text, "TipoPagoID" integer, "CanalID" integer, "canal" text, "DonacionID" integer,
               "MontoDonacion" numeric, "codeID" integer, "CantidadDisponible" integer, "CantidadAsisgnada" integer,
               "disponibilidadID" integer, "codigo" text, "descuento" integer, "descuentoPorcentual" boolean,
               "PromoCodeID" integer, "montoPago" numeric, "facturaID" integer, "pagoID" integer, "TimeZone" text,
               "fecha" timestamp, "transaccionID" integer, "nombreCliente" text, "funcionfecha" timestamp,
               "facturaFuncionMonto" numeric, "ZonaNombre" text, "Zonaid" integer)
LANGUAGE sql STABLE AS $$
  SELECT "FuncionID", "SeccionNombre", "SeccionID", "TipoEntradaNombre", "TipoEntradaPrecio", "TipoEntradaID",
         "FacturaFuncionID", "Monto", "TipoPagoNombre", "TipoPagoID", "CanalID", "Canal", "DonacionID", "MontoDonacion",
         "CodeID", "CantidadDisponible", "CantidadAsignada", "DisponibilidadID", "Codigo", "Descuento"::integer,
         "Porcentual", "PromoCodeID", "Monto", "FacturaID", "PagoID", "TimeZone", "Fecha", "TransaccionID",
         "NombreCliente", "FuncionFecha", "FacturaFuncionMonto", "ZonaNombre", "ZonaID"
  FROM dbo."ReporteVentaLineas"(dbo."ListaEnteros"($1)) WHERE "PagoID" IS NOT NULL
$$;

CREATE FUNCTION dbo."ResumendeVentasPorFuncionesHistoricos_2"("funcionID" varchar)
RETURNS TABLE ("Comision" numeric, "FacturaFuncionID" integer, "ID" integer, "Precio" numeric, "Seccion" text,
               "TipoEntradaID" integer, "Zona" text, "Zonaid" integer, "canal" text, "canalID" integer,
               "eccionid" integer, "puesto" text, "tipoEntradaNombre" text)
LANGUAGE sql STABLE AS $$
  SELECT "Comision", "FacturaFuncionID", "ID", "Precio", "SeccionNombre", "TipoEntradaID", "ZonaNombre", "ZonaID",
         "Canal", "CanalID", "SeccionID", "Puesto", "TipoEntradaNombre"
  FROM dbo."ReporteTicketLineas"(dbo."ListaEnteros"($1))
$$;

-- DashBoardSalesSP1(UsuarioID, fechaDesde, fechaHasta, funciones): the paid sale lines of the user's shows among
-- funciones sold in the period; DashBoardSalesSP2(FacturaFuncion): the tickets of the sales
-- (SgbReporte.ResumenFunciones.cs ResumendeVentasPorFuncionesNEW).
CREATE FUNCTION dbo."DashBoardSalesSP1"("UsuarioID" integer, "fechaDesde" timestamp, "fechaHasta" timestamp, "funciones" varchar)
RETURNS TABLE ("FuncionID" integer, "FuncionFecha" timestamp, "SeccionNombre" text, "SeccionID" integer,
               "FacturaFuncionID" integer, "fecha" timestamp, "facturaFuncionMonto" numeric, "Monto" numeric,
               "pagoID" integer, "CodeId" integer, "TipoPagoNombre" text, "TipoPagoID" integer, "CanalID" integer,
               "facturaID" integer, "NombreCliente" text, "CantidadDisponible" integer, "CantidadAsignada" integer,
               "disponibilidadID" integer, "TimeZone" text, "ZonaNombre" text, "ZonaID" integer, "codigo" text,
               "descuento" numeric, "descuentoPorcentual" integer, "PromoCodeID" integer, "Canal" text, "order" text)
LANGUAGE sql STABLE AS $$
  SELECT v."FuncionID", v."FuncionFecha", v."SeccionNombre", v."SeccionID", v."FacturaFuncionID", v."Fecha",
         v."FacturaFuncionMonto", v."Monto", v."PagoID", v."CodeID", v."TipoPagoNombre", v."TipoPagoID", v."CanalID",
         v."FacturaID", coalesce(v."NombreCliente", ''), v."CantidadDisponible", v."CantidadAsignada",
         v."DisponibilidadID", coalesce(v."TimeZone", ''), v."ZonaNombre", v."ZonaID", v."Codigo", v."Descuento",
         v."Porcentual"::integer, v."PromoCodeID", v."Canal", v."FacturaID"::text
  FROM dbo."ReporteVentaLineas"(ARRAY(SELECT "ID" FROM dbo."FuncionesByUsuarioID"($1) WHERE "ID" = ANY (dbo."ListaEnteros"($4)))) v
  WHERE v."PagoID" IS NOT NULL AND v."Fecha" >= $2 AND v."Fecha" <= $3
$$;

CREATE FUNCTION dbo."DashBoardSalesSP2"("FacturaFuncion" varchar)
RETURNS TABLE ("facturafuncion" integer, "ticketid" integer, "precio" numeric, "puesto" text, "tipoentradaid" integer,
               "TipoEntradaNombre" text, "zona" text, "zonaID" integer)
LANGUAGE sql STABLE AS $$
  SELECT "FacturaFuncionID", "ID", "Precio", "Puesto", "TipoEntradaID", "TipoEntradaNombre", "ZonaNombre", "ZonaID"
  FROM dbo."ReporteTicketLineas"(dbo."ListaEnteros"($1))
$$;

-- ObtenerTipoentradasPorZonaID(Zonas): the ticket types of the zones ('1,2') (ResumendeVentasPorFuncionesNEW).
CREATE FUNCTION dbo."ObtenerTipoentradasPorZonaID"("Zonas" varchar)
RETURNS TABLE ("ID" integer, "Precio" numeric, "Nombre" text, "EsEspecial" boolean, "ExcentoIVA" boolean,
               "VentaPorTaquilla" boolean, "VentaPorCanales" boolean, "LastModified" timestamp, "EtapaID" integer,
               "FormatoBoletoID" integer, "AbonadoID" integer, "ComisionID" integer, "ComisionWebID" integer,
               "StatusID" integer)
LANGUAGE sql STABLE AS $$
  SELECT te."ID", te."Precio", te."Nombre", te."EsEspecial", te."ExcentoIVA", te."VentaPorTaquilla", te."VentaPorCanales",
         coalesce(te."LastModified", now()::timestamp), te."EtapaID", te."FormatoBoletoID", te."AbonadoID", te."ComisionID",
         te."ComisionWebID", te."StatusID"
  FROM dbo."TipoEntrada" te
    JOIN dbo."Etapa" e ON e."ID" = te."EtapaID"
    JOIN dbo."Disponibilidad" d ON d."ID" = e."DisponibilidadID"
    JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
  WHERE s."ZonaID" = ANY (dbo."ListaEnteros"($1))
  ORDER BY te."ID"
$$;

-- The sold tickets of the Backstage reports (fechadesde, fechahasta, funciones): of the shows ('1,2'), sold from
-- fechadesde up to fechahasta (exclusive).
CREATE FUNCTION dbo."ReporteTicketsBackstage"("fechadesde" timestamp, "fechahasta" timestamp, "funciones" varchar)
RETURNS SETOF dbo."Ticket" LANGUAGE sql STABLE AS $$
  SELECT t.* FROM dbo."Ticket" t JOIN dbo."FacturaFuncion" ff ON ff."ID" = t."FacturaFuncionID"
  WHERE t."StatusID" = 4 AND ff."Fecha" >= $1 AND ff."Fecha" < $2 AND ff."FuncionID" = ANY (dbo."ListaEnteros"($3))
$$;

-- BackstageTicketVentaPorZona: those tickets per zone, ticket type and price, in the show's currency or, for an
-- invoice in dollars, at the ticket type's dollar price (dolares); Cantidad is the zone's tickets
-- (SgbReporte.TiposEntrada.cs TiposEntradaPorSeccionParaReportes).
CREATE FUNCTION dbo."BackstageTicketVentaPorZona"("fechadesde" timestamp, "fechahasta" timestamp, "funciones" varchar)
RETURNS TABLE ("ZonaId" integer, "ZonaNombreOpcional" text, "ZonaPadreId" integer, "dolares" numeric, "iso" text,
               "tipoentradaid" integer, "tipoentradanombre" text, "zona" text, "cantidadticket" integer,
               "precio" numeric, "Cantidad" integer)
LANGUAGE sql STABLE AS $$
  SELECT l."ZonaID", NULL::text, 0, CASE WHEN l."AplicaUSD" THEN l."PrecioDolares" ELSE 0 END, l."ISO",
         l."TipoEntradaID", l."TipoEntradaNombre", l."ZonaNombre", count(*)::integer, l."Precio",
         (sum(count(*)) OVER (PARTITION BY l."ZonaID"))::integer
  FROM dbo."ReporteTicketLineas"(ARRAY(SELECT "FacturaFuncionID" FROM dbo."ReporteTicketsBackstage"($1, $2, $3))) l
  GROUP BY l."ZonaID", l."ZonaNombre", l."AplicaUSD", l."PrecioDolares", l."ISO", l."TipoEntradaID", l."TipoEntradaNombre", l."Precio"
  ORDER BY l."ZonaNombre", l."TipoEntradaNombre"
$$;

-- BackstageTicketPromocode: the promotional codes used in those sales: times, code, value, discount per use.
CREATE FUNCTION dbo."BackstageTicketPromocode"("fechadesde" timestamp, "fechahasta" timestamp, "funciones" varchar)
RETURNS TABLE ("ISO" text, "cantidad" integer, "code" text, "descuento" numeric, "monto" numeric, "porcentual" boolean)
LANGUAGE sql STABLE AS $$
  SELECT v."ISO", count(DISTINCT v."PagoID")::integer, v."Codigo", v."Descuento", (sum(v."Monto") / count(*))::numeric(18,2),
         coalesce(v."Porcentual", false)
  FROM dbo."ReporteVentaLineas"(dbo."ListaEnteros"($3)) v
  WHERE v."CodeID" IS NOT NULL AND v."Fecha" >= $1 AND v."Fecha" < $2
  GROUP BY v."ISO", v."Codigo", v."Descuento", v."Porcentual"
$$;

-- BackstageTicketVendidoyDisponibilidad: per availability of the shows, what is still available and the tickets
-- of it sold in the period (SgbReporte.TiposEntrada.cs TicketVendidosTicketDisponibles).
CREATE FUNCTION dbo."BackstageTicketVendidoyDisponibilidad"("fechadesde" timestamp, "fechahasta" timestamp, "funciones" varchar)
RETURNS TABLE ("cantidadDisponible" integer, "ticket" integer)
LANGUAGE sql STABLE AS $$
  SELECT d."CantidadDisponible",
         (SELECT count(*) FROM dbo."ReporteTicketsBackstage"($1, $2, $3) t
            JOIN dbo."TipoEntrada" te ON te."ID" = t."TipoEntradaID" JOIN dbo."Etapa" e ON e."ID" = te."EtapaID"
           WHERE e."DisponibilidadID" = d."ID")::integer
  FROM dbo."Disponibilidad" d WHERE d."FuncionID" = ANY (dbo."ListaEnteros"($3))
$$;

-- BackstageVentasMetodoPAgo: the payments of those sales' invoices per payment type (Spanish name), in the
-- show's currency (Monto1) and, for invoices in dollars, in dollars (monto2) (SgbReporte.TiposEntrada.cs VentasMetodoPago).
CREATE FUNCTION dbo."BackstageVentasMetodoPAgo"("fechadesde" timestamp, "fechahasta" timestamp, "funciones" varchar)
RETURNS TABLE ("ISO1" text, "ISO2" text, "Monto1" numeric, "monto2" numeric, "NombreEspanol" text)
LANGUAGE sql STABLE AS $$
  SELECT v."ISO", 'USD', coalesce(sum(pg."Monto") FILTER (WHERE NOT coalesce(fa."AplicaUSD", false)), 0),
         coalesce(sum(coalesce(pg."MontoUSD", pg."Monto")) FILTER (WHERE fa."AplicaUSD"), 0), tp."NombreEspanol"
  FROM (SELECT DISTINCT ff."FacturaID", dbo."IsoFuncion"(ff."FuncionID") AS "ISO" FROM dbo."ReporteTicketsBackstage"($1, $2, $3) t
          JOIN dbo."FacturaFuncion" ff ON ff."ID" = t."FacturaFuncionID") v
    JOIN dbo."Factura" fa ON fa."ID" = v."FacturaID"
    JOIN dbo."FacturaPago" fp ON fp."FacturaID" = v."FacturaID"
    JOIN dbo."Pago" pg ON pg."ID" = fp."PagoID" AND pg."TipoPagoID" <> 4
    JOIN dbo."TipoPago" tp ON tp."ID" = pg."TipoPagoID"
  GROUP BY v."ISO", tp."NombreEspanol"
  ORDER BY tp."NombreEspanol"
$$;

-- BackstageVentasTicketsCortesia: the courtesy tickets (of a courtesy ticket type or sale) of the period per
-- ticket type and zone (SgbReporte.Intranet.cs VentasTicketsCortesia).
CREATE FUNCTION dbo."BackstageVentasTicketsCortesia"("fechadesde" timestamp, "fechahasta" timestamp, "funciones" varchar)
RETURNS TABLE ("tipoEntrada" text, "zona" text, "cantidadTicket" integer)
LANGUAGE sql STABLE AS $$
  SELECT l."TipoEntradaNombre", l."ZonaNombre", count(*)::integer
  FROM dbo."ReporteTicketLineas"(ARRAY(SELECT "FacturaFuncionID" FROM dbo."ReporteTicketsBackstage"($1, $2, $3))) l
  WHERE l."EsCortesia"
  GROUP BY 1, 2 ORDER BY 1, 2
$$;

-- The capacity of a show per zone (SgbReporte.Aforo.cs Aforo): sp_ReporteCantidadDisponible(fID) its zones;
-- sp_ReporteCantidadDisponibleAforo(fID, zID) what is available and assigned in the zone; sp_TicketsBloqueados
-- its seats blocked for the show; sp_TicketsConStatus its tickets with their status.
CREATE FUNCTION dbo."sp_ReporteCantidadDisponible"("fID" integer)
RETURNS TABLE ("ZonaID" integer, "Zona" text)
LANGUAGE sql STABLE AS $$
  SELECT DISTINCT z."ID", z."Nombre" FROM dbo."Disponibilidad" d JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
    JOIN dbo."Zona" z ON z."ID" = s."ZonaID"
  WHERE d."FuncionID" = $1 ORDER BY 1
$$;

CREATE FUNCTION dbo."sp_ReporteCantidadDisponibleAforo"("fID" integer, "zID" integer)
RETURNS TABLE ("disponible" integer, "Capacidad" integer)
LANGUAGE sql STABLE AS $$
  SELECT sum(d."CantidadDisponible")::integer, sum(d."CantidadAsignada")::integer
  FROM dbo."Disponibilidad" d JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
  WHERE d."FuncionID" = $1 AND s."ZonaID" = $2
$$;

CREATE FUNCTION dbo."sp_TicketsBloqueados"("fID" integer, "zID" integer)
RETURNS TABLE ("?column?" integer)
LANGUAGE sql STABLE AS $$
  SELECT count(*)::integer FROM dbo."Bloqueados" b JOIN dbo."Puesto" p ON p."ID" = b."PuestoID"
    JOIN dbo."Seccion" s ON s."ID" = p."SeccionID"
  WHERE b."FuncionID" = $1 AND s."ZonaID" = $2
$$;

CREATE FUNCTION dbo."sp_TicketsConStatus"("fID" integer, "zID" integer)
RETURNS TABLE ("id" integer, "Statusid" integer)
LANGUAGE sql STABLE AS $$
  SELECT t."ID", t."StatusID" FROM dbo."Ticket" t
    JOIN dbo."TipoEntrada" te ON te."ID" = t."TipoEntradaID" JOIN dbo."Etapa" e ON e."ID" = te."EtapaID"
    JOIN dbo."Disponibilidad" d ON d."ID" = e."DisponibilidadID" JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
  WHERE d."FuncionID" = $1 AND s."ZonaID" = $2
$$;

-- The procedures of the sales report (SgbReporte.PdfCsv.cs through ZALLADOR.General.DbSqlManager, and
-- VELMERO.Interfaces.DBHelper): op_getTipoPago the payment types; op_getEmpresa the company (the principal one,
-- else the first); op_GetFunciones(FuncionesDistintas) the shows ('1,2') with their event, venue, capacity,
-- tickets sold and available, amount sold, zones (espacios) and time zone.
CREATE FUNCTION dbo."op_getTipoPago"()
RETURNS TABLE ("TipoPagoID" integer, "Nombre" text)
LANGUAGE sql STABLE AS $$
  SELECT "ID", "Nombre" FROM dbo."TipoPago" ORDER BY "ID"
$$;

CREATE FUNCTION dbo."op_getEmpresa"()
RETURNS TABLE ("Nombre" text)
LANGUAGE sql STABLE AS $$
  SELECT "Nombre" FROM dbo."Empresa" ORDER BY coalesce("Principal", false) DESC, "ID" LIMIT 1
$$;

CREATE FUNCTION dbo."op_GetFunciones"("FuncionesDistintas" varchar)
RETURNS TABLE ("FuncionID" integer, "FechaIni" timestamp, "espectaculoNombre" text, "recintoNombre" text,
               "vendidas" integer, "total" integer, "disponibles" integer, "TotalVendido" integer, "espacios" text,
               "timeZone" text)
LANGUAGE sql STABLE AS $$
  SELECT f."ID", f."Fecha", ev."Nombre", r."Nombre"::text,
         (SELECT count(*) FROM dbo."Ticket" t JOIN dbo."FacturaFuncion" ff ON ff."ID" = t."FacturaFuncionID"
           WHERE ff."FuncionID" = f."ID" AND t."StatusID" = 4)::integer,
         (SELECT sum(d."CantidadAsignada") FROM dbo."Disponibilidad" d WHERE d."FuncionID" = f."ID")::integer,
         (SELECT sum(d."CantidadDisponible") FROM dbo."Disponibilidad" d WHERE d."FuncionID" = f."ID")::integer,
         (SELECT coalesce(sum(t."Precio"), 0) FROM dbo."Ticket" t JOIN dbo."FacturaFuncion" ff ON ff."ID" = t."FacturaFuncionID"
           WHERE ff."FuncionID" = f."ID" AND t."StatusID" = 4)::integer,
         (SELECT string_agg(DISTINCT z."Nombre", ', ') FROM dbo."Disponibilidad" d JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
            JOIN dbo."Zona" z ON z."ID" = s."ZonaID" WHERE d."FuncionID" = f."ID"),
         tz."Nombre"::text
  FROM dbo."Funcion" f
    LEFT JOIN dbo."Evento" ev ON ev."ID" = f."EventoID"
    LEFT JOIN dbo."Distribucion" di ON di."ID" = f."DistribucionID"
    LEFT JOIN dbo."Sala" sa ON sa."ID" = di."SalaID"
    LEFT JOIN dbo."Recinto" r ON r."ID" = sa."RecintoID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
  WHERE f."ID" = ANY (dbo."ListaEnteros"($1))
  ORDER BY f."Fecha", f."ID"
$$;

-- op_GetDataSeccion(fechaIni, fechaFin, funcionID, diasDesfaces): every sale line of the show (the callers pass
-- the show's own date for both ends, to read all of its sales); ...PromoCodeCortesia(..., codigopromocode,
-- opcion): those of courtesy sales or paid with one of the codes ('A,B'; any code when empty), and with
-- opcion '1' only those with tickets that have entered (Firmados: the sale's tickets of that type that entered).
-- A line holds one payment (tpID, its id) of the sale's invoice.
CREATE TYPE dbo."ReporteDataSeccion" AS ("Order" integer, "FacturaFuncionID" integer, "esInvitacion" boolean,
  "ff.FechaFuncion" timestamp, "FacturaID" integer, "ff.Fecha" timestamp, "promocodeID" integer, "ZonaNombre" text,
  "TipoEntradaNombre" text, "Precio" numeric, "TipoEntradaID" integer, "codigo" text, "tipopagoid" integer,
  "CodigoAutorizacion" text, "tpID" text, "Monto" numeric, "NombreTipoPago" text, "PrimerNombre" text,
  "PrimerApellido" text, "nombreCliente" text, "Rut" text, "codigopromocode" text, "Usuario" text,
  "CodigoInterno" text, "Firmados" integer, "PagoID" integer, "TransaccionID" integer, "EventoID" integer,
  "EventoNombre" text, "Email" text, "TimeZone" text, "Canal" text, "CanalEspanol" text, "Tarjeta" text,
  "Cupon" boolean, "TipoEntradaHabilitada" boolean);

CREATE FUNCTION dbo."op_GetDataSeccion"("fechaIni" timestamp, "fechaFin" timestamp, "funcionID" integer, "diasDesfaces" integer)
RETURNS SETOF dbo."ReporteDataSeccion" LANGUAGE sql STABLE AS $$
  SELECT v."FacturaID", v."FacturaFuncionID", v."EsCortesia", v."FuncionFecha", v."FacturaID", v."Fecha", v."PromoCodeID",
         v."ZonaNombre", v."TipoEntradaNombre", v."TipoEntradaPrecio", v."TipoEntradaID", v."Codigo", v."TipoPagoID",
         v."CodigoAutorizacion", v."PagoID"::text, v."Monto", v."TipoPagoNombre",
         coalesce(co."Nombre", split_part(v."NombreCliente", ' ', 1)),
         coalesce(co."Apellido", substr(v."NombreCliente", length(split_part(v."NombreCliente", ' ', 1)) + 2)),
         coalesce(co."Nombre" || ' ' || co."Apellido", v."NombreCliente"), co."Dni", v."Codigo",
         coalesce(v."Usuario", v."Canal"), v."TransaccionID"::text, v."Firmados", v."PagoID", v."TransaccionID",
         v."EventoID", v."EventoNombre", v."Email", v."TimeZone", v."Canal", v."CanalEspanol", v."Tarjeta",
         v."TipoPagoID" = 4, v."TipoEntradaHabilitada"
  FROM dbo."ReporteVentaLineas"(ARRAY[$3]) v
    LEFT JOIN dbo."CompraCanal" cc ON cc."FacturaID" = v."FacturaID"
    LEFT JOIN dbo."Consumidor" co ON co."ID" = cc."ConsumidorID"
  ORDER BY v."Fecha", v."FacturaFuncionID", v."TipoEntradaID", v."PagoID"
$$;

CREATE FUNCTION dbo."op_GetDataSeccionPromoCodeCortesia"("fechaIni" timestamp, "fechaFin" timestamp, "funcionID" integer,
  "diasDesfaces" integer, "codigopromocode" varchar, "opcion" varchar)
RETURNS SETOF dbo."ReporteDataSeccion" LANGUAGE sql STABLE AS $$
  SELECT d.* FROM dbo."op_GetDataSeccion"($1, $2, $3, $4) d
  WHERE (d."esInvitacion" OR EXISTS (
           SELECT 1 FROM dbo."FacturaPago" fp JOIN dbo."Pago" p ON p."ID" = fp."PagoID" JOIN dbo."Codes" c ON c."ID" = p."CodeID"
           WHERE fp."FacturaID" = d."FacturaID"
             AND (coalesce($5, '') = '' OR c."Code" = ANY (string_to_array(replace($5, ' ', ''), ',')))))
    AND (coalesce($6, '') <> '1' OR d."Firmados" > 0)
$$;

-- op_GetTicketPorZonaTipoEntrada(facturaFuncionID, funcionID): the sold tickets of the show, or of that sale when
-- it is given (not 0), with their seat, ticket type, zone, prices, buyer, channel and box-office user;
-- ...PromoCodeCortesia(..., codigopromocode, opcion): those of the sales that op_GetDataSeccionPromoCodeCortesia
-- lists.
CREATE TYPE dbo."ReporteTicket" AS ("ID" integer, "Puesto" text, "TipoEntradaNombre" text, "ZonaNombre" text,
  "Precio" numeric, "PrecioEntrada" numeric, "TipoEntradaID" integer, "ff.Fecha" timestamp, "ff.FechaFuncion" timestamp,
  "FacturaFuncionID" integer, "FuncionID" integer, "PrimerNombre" text, "PrimerApellido" text, "Rut" text,
  "Codigo" text, "TipoNombre" text, "CanalVenta" text, "UsuarioID" integer, "UsuarioNombre" text, "Usuario" text,
  "Canal" text, "canalid" integer, "TimeZone" text, "Order" integer, "ISO" text, "Status" text);

CREATE FUNCTION dbo."op_GetTicketPorZonaTipoEntrada"("facturaFuncionID" integer, "funcionID" integer)
RETURNS SETOF dbo."ReporteTicket" LANGUAGE sql STABLE AS $$
  SELECT l."ID", l."Puesto", l."TipoEntradaNombre", l."ZonaNombre", l."Precio", l."PrecioEntrada", l."TipoEntradaID",
         l."Fecha", l."FuncionFecha", l."FacturaFuncionID", l."FuncionID",
         coalesce(co."Nombre", split_part(l."NombreCliente", ' ', 1)),
         coalesce(co."Apellido", substr(l."NombreCliente", length(split_part(l."NombreCliente", ' ', 1)) + 2)),
         co."Dni", co."Identificador", CASE WHEN l."EsCortesia" THEN 'Cortesía' ELSE 'Venta' END,
         CASE WHEN l."UsuarioID" IS NULL THEN 'Web' ELSE 'Taquilla' END, l."UsuarioID", l."Usuario", l."Usuario",
         l."Canal", l."CanalID", l."TimeZone", l."FacturaID", l."ISO", l."Status"
  FROM dbo."ReporteTicketLineas"(ARRAY(SELECT ff."ID" FROM dbo."FacturaFuncion" ff
                                        WHERE (coalesce($1, 0) = 0 AND ff."FuncionID" = $2) OR ff."ID" = $1)) l
    LEFT JOIN dbo."CompraCanal" cc ON cc."FacturaID" = l."FacturaID"
    LEFT JOIN dbo."Consumidor" co ON co."ID" = cc."ConsumidorID"
  ORDER BY l."FacturaFuncionID", l."ID"
$$;

CREATE FUNCTION dbo."op_GetTicketPorZonaTipoEntradaPromoCodeCortesia"("facturaFuncionID" integer, "funcionID" integer,
  "codigopromocode" varchar, "opcion" varchar)
RETURNS SETOF dbo."ReporteTicket" LANGUAGE sql STABLE AS $$
  SELECT t.* FROM dbo."op_GetTicketPorZonaTipoEntrada"($1, $2) t
  WHERE t."FacturaFuncionID" IN (SELECT d."FacturaFuncionID" FROM dbo."op_GetDataSeccionPromoCodeCortesia"(NULL, NULL, t."FuncionID", 0, $3, $4) d)
$$;
