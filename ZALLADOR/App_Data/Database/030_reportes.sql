-- ZALLADOR: the report procedures and table-valued functions of DatabaseDataContext that code in the build
-- calls (SgbReporte.TaquilleroCanal.cs, SgbReporte.Streaming.cs, LorvitiaReporte.svc.cs, SgbDisponibilidad.svc.cs), as
-- PostgreSQL functions, by the convention at the head of 020_funciones.sql.
SET check_function_bodies = off;

-- Sales of shows: the sold tickets (Status 4) of the shows in funciones ('1,2,3'), sold from fechadesde up
-- to fechahasta (exclusive: the callers pass the day after the last one), in the currency of the show's
-- country (Monto1, ISO1: the price) and, for invoices paid in dollars (Factura.AplicaUSD), in dollars
-- (monto2, ISO2: the ticket type's PrecioDolares).
CREATE FUNCTION dbo."VentasBackstage"(fechadesde timestamp, fechahasta timestamp, funciones varchar)
RETURNS TABLE ("CanalID" integer, "UsuarioID" integer, "Precio" numeric, "PrecioUSD" numeric, "EnUSD" boolean, "ISO" varchar)
LANGUAGE sql STABLE AS $$
  SELECT fa."CanalID", fa."UsuarioID", t."Precio", te."PrecioDolares", coalesce(fa."AplicaUSD", false),
         (SELECT p."ISO" FROM dbo."FuncionCiudad" fc JOIN dbo."Pais" p ON p."ID" = fc."PaisID"
           WHERE fc."FuncionID" = ff."FuncionID" ORDER BY fc."ID" LIMIT 1)
  FROM dbo."Ticket" t
    JOIN dbo."FacturaFuncion" ff ON ff."ID" = t."FacturaFuncionID"
    JOIN dbo."Factura" fa ON fa."ID" = ff."FacturaID"
    JOIN dbo."TipoEntrada" te ON te."ID" = t."TipoEntradaID"
  WHERE t."StatusID" = 4 AND t."FechaVenta" >= $1 AND t."FechaVenta" < $2
    AND ff."FuncionID" = ANY (string_to_array(replace($3, ' ', ''), ',')::integer[])
$$;

-- BackstageVentasPorCanal: those sales per sales channel (Canal.Ente) and currency (SGB_Reporte.VentasPorCanal).
CREATE FUNCTION dbo."BackstageVentasPorCanal"("fechadesde" timestamp, "fechahasta" timestamp, "funciones" varchar)
RETURNS TABLE ("cantidadTicket" integer, "canal" text, "Monto1" numeric, "ISO1" varchar, "monto2" numeric, "ISO2" varchar)
LANGUAGE sql STABLE AS $$
  SELECT count(*)::integer, c."Ente", coalesce(sum(v."Precio") FILTER (WHERE NOT v."EnUSD"), 0), coalesce(v."ISO", ''),
         coalesce(sum(v."PrecioUSD") FILTER (WHERE v."EnUSD"), 0), 'USD'::varchar
  FROM dbo."VentasBackstage"($1, $2, $3) v LEFT JOIN dbo."Canal" c ON c."ID" = v."CanalID"
  GROUP BY c."Ente", v."ISO"
  ORDER BY 2, 4
$$;

-- BackstageVentasPorTaquillero: the box-office sales (invoices made by a user) per clerk (Usuario.Login) and
-- currency (SGB_Reporte.VentasPorTaquillero).
CREATE FUNCTION dbo."BackstageVentasPorTaquillero"("fechadesde" timestamp, "fechahasta" timestamp, "funciones" varchar)
RETURNS TABLE ("cantidadTicket" integer, "taquillero" text, "Monto1" numeric, "ISO1" varchar, "monto2" numeric, "ISO2" varchar)
LANGUAGE sql STABLE AS $$
  SELECT count(*)::integer, u."Login", coalesce(sum(v."Precio") FILTER (WHERE NOT v."EnUSD"), 0), coalesce(v."ISO", ''),
         coalesce(sum(v."PrecioUSD") FILTER (WHERE v."EnUSD"), 0), 'USD'::varchar
  FROM dbo."VentasBackstage"($1, $2, $3) v JOIN dbo."Usuario" u ON u."ID" = v."UsuarioID"
  GROUP BY u."Login", v."ISO"
  ORDER BY 2, 4
$$;

-- Video sales (VideoTitle on the streaming platform), which the model maps by ID only:
-- VentasPlay, a purchase of an access to a video on the platform: its order, buyer, access (name, ID,
-- number of accesses, unit price), discount, promo code, payment method and reference, country, currency;
-- VentasTercero, accesses to a video sold by a third party (Nombre); Visualizacion, one viewing of a video,
-- through a third party's sale or not.
ALTER TABLE dbo."VentasPlay"
  ADD COLUMN "VideoID" integer REFERENCES dbo."VideoTitle" ("ID"), ADD COLUMN "Fecha" timestamp,
  ADD COLUMN "Orden" integer, ADD COLUMN "Cliente" text, ADD COLUMN "Email" text,
  ADD COLUMN "AccesoID" integer, ADD COLUMN "Acceso" varchar(200), ADD COLUMN "CantidadAccesos" integer,
  ADD COLUMN "Precio" numeric(18,2), ADD COLUMN "Descuento" integer, ADD COLUMN "PromoCode" text,
  ADD COLUMN "TipoPago" text, ADD COLUMN "Confirmacion" text, ADD COLUMN "RefPago" text,
  ADD COLUMN "Pais" text, ADD COLUMN "ISO" varchar(5);
ALTER TABLE dbo."VentasTercero"
  ADD COLUMN "VideoID" integer REFERENCES dbo."VideoTitle" ("ID"), ADD COLUMN "Fecha" timestamp,
  ADD COLUMN "Nombre" varchar(100), ADD COLUMN "Cantidad" integer;
ALTER TABLE dbo."Visualizacion"
  ADD COLUMN "VideoID" integer REFERENCES dbo."VideoTitle" ("ID"), ADD COLUMN "Fecha" timestamp,
  ADD COLUMN "VentasTerceroID" integer REFERENCES dbo."VentasTercero" ("ID");

-- DashBoardVentasPorAccesoVideo: the video's sales from fechaD up to fechaH (exclusive) per access, price
-- and currency: accesses sold and amount (price times accesses, less the discount).
CREATE FUNCTION dbo."DashBoardVentasPorAccesoVideo"("video" integer, "fechaD" timestamp, "fechaH" timestamp)
RETURNS TABLE ("cantidad" integer, "Nombre" varchar, "Iso" varchar, "MontoTotal" numeric, "Precio" numeric)
LANGUAGE sql STABLE AS $$
  SELECT sum(v."CantidadAccesos")::integer, v."Acceso", v."ISO",
         sum(v."Precio" * v."CantidadAccesos" - coalesce(v."Descuento", 0)), v."Precio"
  FROM dbo."VentasPlay" v
  WHERE v."VideoID" = $1 AND v."Fecha" >= $2 AND v."Fecha" < $3
  GROUP BY v."Acceso", v."ISO", v."Precio"
  ORDER BY 2, 3, 5
$$;

-- DashBoardVentasPorAccesoVideoTercero: the video's accesses sold by each third party in those dates, and
-- how many viewings they gave.
CREATE FUNCTION dbo."DashBoardVentasPorAccesoVideoTercero"("video" integer, "fechaD" timestamp, "fechaH" timestamp)
RETURNS TABLE ("nombre" varchar, "cantidad" integer, "visualizacion" integer)
LANGUAGE sql STABLE AS $$
  SELECT t."Nombre", sum(t."Cantidad")::integer,
         sum((SELECT count(*) FROM dbo."Visualizacion" w WHERE w."VentasTerceroID" = t."ID"))::integer
  FROM dbo."VentasTercero" t
  WHERE t."VideoID" = $1 AND t."Fecha" >= $2 AND t."Fecha" < $3
  GROUP BY t."Nombre"
  ORDER BY 1
$$;

-- DashBoardVentasVideoPorMetodoPAgo: the video's sales in those dates per payment method and currency.
CREATE FUNCTION dbo."DashBoardVentasVideoPorMetodoPAgo"("video" integer, "fechaD" timestamp, "fechaH" timestamp)
RETURNS TABLE ("TipoPAgo" text, "Nombre" varchar, "Iso" varchar, "MontoTotal" numeric)
LANGUAGE sql STABLE AS $$
  SELECT v."TipoPago", vt."videotitle"::varchar, v."ISO", sum(v."Precio" * v."CantidadAccesos" - coalesce(v."Descuento", 0))
  FROM dbo."VentasPlay" v JOIN dbo."VideoTitle" vt ON vt."ID" = v."VideoID"
  WHERE v."VideoID" = $1 AND v."Fecha" >= $2 AND v."Fecha" < $3
  GROUP BY v."TipoPago", vt."videotitle", v."ISO"
  ORDER BY 3, 1
$$;

-- DashBoardVentasVideoGrafica: the video's accesses sold in those dates on the platform (local), by third
-- parties (tercero), and both (total).
CREATE FUNCTION dbo."DashBoardVentasVideoGrafica"("video" integer, "fechaD" timestamp, "fechaH" timestamp)
RETURNS TABLE ("local" integer, "tercero" integer, "total" integer)
LANGUAGE sql STABLE AS $$
  SELECT l.n, t.n, l.n + t.n
  FROM (SELECT coalesce(sum(v."CantidadAccesos"), 0)::integer AS n FROM dbo."VentasPlay" v
         WHERE v."VideoID" = $1 AND v."Fecha" >= $2 AND v."Fecha" < $3) l,
       (SELECT coalesce(sum(v."Cantidad"), 0)::integer AS n FROM dbo."VentasTercero" v
         WHERE v."VideoID" = $1 AND v."Fecha" >= $2 AND v."Fecha" < $3) t
$$;

-- DashBoardDetalleVentaStream: each sale of the video in those dates, newest first.
CREATE FUNCTION dbo."DashBoardDetalleVentaStream"("video" integer, "fechaD" timestamp, "fechaH" timestamp)
RETURNS TABLE ("fecha" timestamp, "orden" integer, "email" text, "cliente" text, "video" text, "AccesoNombre" varchar,
               "monto" numeric, "descuento" integer, "total" numeric, "promocode" text, "metodopago" text, "Pais" text,
               "confirmacion" text, "refPago" text, "accesoID" integer, "CantAcceso" integer, "ISO" varchar)
LANGUAGE sql STABLE AS $$
  SELECT v."Fecha", coalesce(v."Orden", v."ID"), coalesce(v."Email", ''), coalesce(v."Cliente", ''), vt."videotitle",
         v."Acceso", v."Precio" * v."CantidadAccesos", coalesce(v."Descuento", 0),
         v."Precio" * v."CantidadAccesos" - coalesce(v."Descuento", 0), coalesce(v."PromoCode", ''), v."TipoPago",
         coalesce(v."Pais", ''), v."Confirmacion", coalesce(v."RefPago", ''), coalesce(v."AccesoID", 0),
         coalesce(v."CantidadAccesos", 0), coalesce(v."ISO", '')
  FROM dbo."VentasPlay" v JOIN dbo."VideoTitle" vt ON vt."ID" = v."VideoID"
  WHERE v."VideoID" = $1 AND v."Fecha" >= $2 AND v."Fecha" < $3
  ORDER BY v."Fecha" DESC, v."ID" DESC
$$;

-- DisponibilidadPorFuncion: the availability of each section of the show: its assigned and available
-- tickets, its tickets sold (Status 4, courtesy ones apart too), reserved (8), protected (7) and withdrawn by
-- the producer (13), its seats blocked for the show, its capacity, and its section and zone
-- (LorvitiaReporte checks assigned = capacity - blocked - withdrawn and assigned = sold + available).
CREATE FUNCTION dbo."DisponibilidadPorFuncion"("funcionID" integer)
RETURNS TABLE ("cantidadAsignada" integer, "cantidaddisponible" integer, "disponibilidadid" integer, "venta" integer,
               "retiroProductor" integer, "seleccionados" integer, "protegido" integer, "cortesia" integer,
               "aforo" integer, "sectionNombre" text, "mapawebid" integer, "zonaid" integer, "bloqueados" integer)
LANGUAGE sql STABLE AS $$
  SELECT d."CantidadAsignada", d."CantidadDisponible", d."ID",
         count(t."ID") FILTER (WHERE t."StatusID" = 4)::integer,
         count(t."ID") FILTER (WHERE t."StatusID" = 13)::integer,
         count(t."ID") FILTER (WHERE t."StatusID" = 8)::integer,
         count(t."ID") FILTER (WHERE t."StatusID" = 7)::integer,
         count(t."ID") FILTER (WHERE t."StatusID" = 4 AND te."EsCortesia")::integer,
         s."Capacidad", s."Nombre", z."ZonaWebID", s."ZonaID",
         (SELECT count(*) FROM dbo."Bloqueados" b JOIN dbo."Puesto" p ON p."ID" = b."PuestoID"
           WHERE b."FuncionID" = d."FuncionID" AND p."SeccionID" = s."ID")::integer
  FROM dbo."Disponibilidad" d
    JOIN dbo."Seccion" s ON s."ID" = d."SeccionID"
    JOIN dbo."Zona" z ON z."ID" = s."ZonaID"
    LEFT JOIN dbo."Etapa" e ON e."DisponibilidadID" = d."ID"
    LEFT JOIN dbo."TipoEntrada" te ON te."EtapaID" = e."ID"
    LEFT JOIN dbo."Ticket" t ON t."TipoEntradaID" = te."ID"
  WHERE d."FuncionID" = $1
  GROUP BY d."ID", s."ID", z."ID"
  ORDER BY d."ID"
$$;

-- ObtenerLeyenda: the legend of the show's seat map: each seat colour with the price of the active ticket
-- types of its seats, in the currency of the show's country (SgbDisponibilidad.preciosLeyenda).
CREATE FUNCTION dbo."ObtenerLeyenda"("funcionID" integer)
RETURNS TABLE ("color" varchar, "monto" numeric, "iso" varchar)
LANGUAGE sql STABLE AS $$
  SELECT DISTINCT p."Color", te."Precio",
         (SELECT pa."ISO" FROM dbo."FuncionCiudad" fc JOIN dbo."Pais" pa ON pa."ID" = fc."PaisID"
           WHERE fc."FuncionID" = d."FuncionID" ORDER BY fc."ID" LIMIT 1)
  FROM dbo."Disponibilidad" d
    JOIN dbo."Etapa" e ON e."DisponibilidadID" = d."ID"
    JOIN dbo."TipoEntrada" te ON te."EtapaID" = e."ID" AND te."StatusID" = 1
    JOIN dbo."TipoEntradaPorPuesto" tp ON tp."TipoentradaID" = te."ID"
    JOIN dbo."Puesto" p ON p."ID" = tp."PuestoID"
  WHERE d."FuncionID" = $1
  ORDER BY 2, 1
$$;
