-- ZALLADOR: the functions of DatabaseDataContext that the parts of SgbEvento call, after the convention at
-- the head of 020_funciones.sql. "On sale" is what the services count as such (SgbEvento.ObtenerEvento.cs, .7.svc.cs):
-- a function sold through channels whose channel sale end is still ahead (UTC, as the code stores it).
SET check_function_bodies = off;

-- ObtenerProximosEventosPorCiudad(ciudadID, paisID): one row per function on sale, with its event's
-- category and genre, its venue city and time zone; a ciudadID or paisID of 0 filters nothing
-- (SgbEvento.Proximos.cs ObtenerProximos, SgbEvento.MasVendidos.cs Categoriaporciudad).
CREATE FUNCTION dbo."ObtenerProximosEventosPorCiudad"("ciudadID" integer, "paisID" integer)
RETURNS TABLE ("eventoID" integer, "eventoNombre" text, "categoriaNombre" text, "categoriaNombreIngles" text,
               "categoriaID" integer, "ciudadrecintoID" integer, "funcionFecha" timestamp, "generoID" integer,
               "generoNombre" text, "generoNombreIngles" text, "timezoneNombre" text)
LANGUAGE sql STABLE AS $$
  SELECT e."ID", e."Nombre", c."Nombre", c."NombreIngles", e."CategoriaID", fc."CiudadRecintoID", f."Fecha",
         e."GeneroID", g."Nombre", g."NombreIngles", tz."Nombre"
  FROM dbo."Funcion" f
    JOIN dbo."Evento" e ON e."ID" = f."EventoID"
    JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = f."ID"
    LEFT JOIN dbo."Categoria" c ON c."ID" = e."CategoriaID"
    LEFT JOIN dbo."Genero" g ON g."ID" = e."GeneroID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
  WHERE f."VentaPorCanales" AND f."FechaFinVentaCanales" > timezone('UTC', now())
    AND (coalesce($1, 0) = 0 OR fc."CiudadRecintoID" = $1)
    AND (coalesce($2, 0) = 0 OR fc."PaisID" = $2)
  ORDER BY f."Fecha", f."ID"
$$;

-- ObtenerGratuitos(): the rows of ObtenerProximosEventosPorCiudad(0, 0) for the free functions only
-- (SgbEvento.MasVendidos.cs adds their events as free).
CREATE FUNCTION dbo."ObtenerGratuitos"()
RETURNS TABLE ("categoriaID" integer, "ciudadrecintoID" integer, "eventoID" integer, "categoriaNombre" text,
               "categoriaNombreIngles" text, "eventoNombre" text, "generoNombre" text, "generoNombreIngles" text,
               "timezoneNombre" text, "funcionFecha" timestamp, "generoID" integer)
LANGUAGE sql STABLE AS $$
  SELECT e."CategoriaID", fc."CiudadRecintoID", e."ID", c."Nombre", c."NombreIngles", e."Nombre", g."Nombre",
         g."NombreIngles", tz."Nombre", f."Fecha", e."GeneroID"
  FROM dbo."Funcion" f
    JOIN dbo."Evento" e ON e."ID" = f."EventoID"
    JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = f."ID"
    LEFT JOIN dbo."Categoria" c ON c."ID" = e."CategoriaID"
    LEFT JOIN dbo."Genero" g ON g."ID" = e."GeneroID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
  WHERE f."Gratuito" AND f."VentaPorCanales" AND f."FechaFinVentaCanales" > timezone('UTC', now())
  ORDER BY f."Fecha", f."ID"
$$;

-- ObtenerGratuitosPorCiudad(ciudadID): the free functions on sale in that venue city, with their date,
-- event and time zone (SgbEvento.GratuitosCine.cs ObtenerGratuitos).
CREATE FUNCTION dbo."ObtenerGratuitosPorCiudad"("ciudadID" integer)
RETURNS TABLE ("FuncionID" integer, "FuncionFecha" timestamp, "EventoID" integer, "timezone" varchar(50))
LANGUAGE sql STABLE AS $$
  SELECT f."ID", f."Fecha", f."EventoID", tz."Nombre"::varchar(50)
  FROM dbo."Funcion" f
    JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = f."ID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
  WHERE f."Gratuito" AND f."VentaPorCanales" AND f."FechaFinVentaCanales" > timezone('UTC', now())
    AND fc."CiudadRecintoID" = $1
  ORDER BY f."Fecha", f."ID"
$$;

-- sp_BuscarEventosFiltrosSGBLight(nombre, empresaid, statusid, eventoid, productoraid): the IDs of the events
-- whose name contains nombre, of that status and ID, with a function of that company and of that producer;
-- an empty text or a 0 filters nothing (SgbEvento.FiltroSGB.cs ObtenerFiltroSGBLight pages them).
CREATE FUNCTION dbo."sp_BuscarEventosFiltrosSGBLight"("nombre" varchar, "empresaid" integer, "statusid" integer,
                                                      "eventoid" integer, "productoraid" integer)
RETURNS TABLE ("id" integer) LANGUAGE sql STABLE AS $$
  SELECT e."ID" FROM dbo."Evento" e
  WHERE (coalesce($1, '') = '' OR e."Nombre" ILIKE '%' || $1 || '%')
    AND (coalesce($3, 0) = 0 OR e."StatusID" = $3)
    AND (coalesce($4, 0) = 0 OR e."ID" = $4)
    AND (coalesce($2, 0) = 0 OR EXISTS (SELECT 1 FROM dbo."Funcion" f WHERE f."EventoID" = e."ID" AND f."EmpresaID" = $2))
    AND (coalesce($5, 0) = 0 OR EXISTS (SELECT 1 FROM dbo."Funcion" f WHERE f."EventoID" = e."ID" AND f."ProductoraID" = $5))
  ORDER BY e."ID"
$$;

-- sp_ObtenerEventoPorID(ID, Idioma): the event with its category, rating, genre and description in the
-- language asked ('en': the English names where there are some, else the Spanish), and its performers'
-- names joined by ", " (SgbEvento.Skin.cs DetallesSkin).
CREATE FUNCTION dbo."sp_ObtenerEventoPorID"("ID" integer, "Idioma" varchar)
RETURNS TABLE ("ID" integer, "CategoriaNombre" text, "CensuraNombre" text, "Descripcion" text, "GeneroNombre" text,
               "Nombre" text, "TalentoNombre" text, "VideoUrl" text)
LANGUAGE sql STABLE AS $$
  SELECT e."ID",
         CASE WHEN lower($2) = 'en' THEN coalesce(c."NombreIngles", c."Nombre") ELSE c."Nombre" END,
         CASE WHEN lower($2) = 'en' THEN coalesce(ce."NombreIngles", ce."Nombre") ELSE ce."Nombre" END,
         CASE WHEN lower($2) = 'en' THEN coalesce(e."DescripcionIngles", e."Descripcion") ELSE e."Descripcion" END,
         CASE WHEN lower($2) = 'en' THEN coalesce(g."NombreIngles", g."Nombre") ELSE g."Nombre" END,
         e."Nombre",
         (SELECT string_agg(t."Nombre", ', ' ORDER BY t."Nombre") FROM dbo."EventoTalento" et
            JOIN dbo."Talento" t ON t."ID" = et."TalentoID" WHERE et."EventoID" = e."ID"),
         e."VideoUrl"
  FROM dbo."Evento" e
    LEFT JOIN dbo."Categoria" c ON c."ID" = e."CategoriaID"
    LEFT JOIN dbo."Censura" ce ON ce."ID" = e."CensuraID"
    LEFT JOIN dbo."Genero" g ON g."ID" = e."GeneroID"
  WHERE e."ID" = $1
$$;

-- FuncionPorEventoConAgotados(eventoID): the event's functions on sale, the sold-out ones too, with their venue
-- (through the distribution's hall), city and country (FuncionCiudad), the country's currency display, the
-- venue's address, and the tickets left in all of the function's sections (SgbEvento.Europa.cs ObtenerEuropa
-- marks a function with none left as Agotado). No table holds ReservacionGratuito or the season-ticket
-- descriptions: they come back null.
CREATE FUNCTION dbo."FuncionPorEventoConAgotados"("eventoID" integer)
RETURNS TABLE ("funcionID" integer, "mapawebid" integer, "eventoid" integer, "extra" text, "fecha" timestamp,
               "ciudadID" integer, "cidudadNombre" text, "recintoNombre" text, "recintoID" integer, "timezonenombre" text,
               "Gratuito" boolean, "ReservacionGratuito" boolean, "iso" text, "mostrardecimal" boolean,
               "PaisNombreEspanol" text, "PaisNombreIngles" text, "paisID" integer, "calle1" text, "calle2" text,
               "zipcode" text, "googleMaps" text, "CantidadMaximaEntradas" integer, "CantidadDisponible" integer,
               "DescripcionAbonadoEspanol" varchar(100), "DescripcionAbonadoIngles" varchar(100), "FuncionAbonada" boolean,
               "MapaWebNew" integer, "eventoNombre" text)
LANGUAGE sql STABLE AS $$
  SELECT f."ID", d."MapaWebID", f."EventoID", f."Extra", f."Fecha", fc."CiudadRecintoID", fc."Ciudad", r."Nombre", r."ID",
         tz."Nombre", f."Gratuito", NULL::boolean, p."ISO", p."MostrarDecimales", p."NombreEspañol", p."Nombre", fc."PaisID",
         di."Calle1", di."Calle2", di."Zipcode", r."GoogleMaps", f."CantidadMaximaEntradas",
         (SELECT coalesce(sum(ds."CantidadDisponible"), 0)::integer FROM dbo."Disponibilidad" ds WHERE ds."FuncionID" = f."ID"),
         NULL::varchar(100), NULL::varchar(100), f."FuncionAbonada", d."MapaWebIDNew", e."Nombre"
  FROM dbo."Funcion" f
    JOIN dbo."Evento" e ON e."ID" = f."EventoID"
    LEFT JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = f."ID"
    LEFT JOIN dbo."Pais" p ON p."ID" = fc."PaisID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
    LEFT JOIN dbo."Distribucion" d ON d."ID" = f."DistribucionID"
    LEFT JOIN dbo."Sala" s ON s."ID" = d."SalaID"
    LEFT JOIN dbo."Recinto" r ON r."ID" = s."RecintoID"
    LEFT JOIN dbo."Direccion" di ON di."ID" = r."DireccionID"
  WHERE f."EventoID" = $1 AND f."VentaPorCanales" AND f."FechaFinVentaCanales" > timezone('UTC', now())
  ORDER BY f."Fecha", f."ID"
$$;

-- FuncionPorEventoConAgotadosSkin(eventoID): the rows of FuncionPorEventoConAgotados with the map, the hall and
-- the lowest price of the function's ticket types (SgbEvento.Skin.cs prueba2); no table holds the short
-- description.
CREATE FUNCTION dbo."FuncionPorEventoConAgotadosSkin"("eventoID" integer)
RETURNS TABLE ("funcionID" integer, "mapawebid" integer, "eventoid" integer, "extra" text, "fecha" timestamp,
               "cidudadNombre" text, "recintoNombre" text, "timezonenombre" text, "Gratuito" boolean,
               "ReservacionGratuito" boolean, "iso" text, "mostrardecimal" boolean, "calle1" text, "calle2" text,
               "zipcode" text, "googleMaps" text, "CantidadMaximaEntradas" integer, "CantidadDisponible" integer,
               "DescripcionAbonadoEspanol" varchar(100), "DescripcionAbonadoIngles" varchar(100), "FuncionAbonada" boolean,
               "MapaWebNew" integer, "eventoNombre" text, "mapasvgid" integer, "recintoid" integer, "paisNombre" varchar(50),
               "precio" numeric(19,4), "descripcionCorta" varchar(200), "SalaNombre" varchar(100))
LANGUAGE sql STABLE AS $$
  SELECT a."funcionID", a."mapawebid", a."eventoid", a."extra", a."fecha", a."cidudadNombre", a."recintoNombre",
         a."timezonenombre", a."Gratuito", a."ReservacionGratuito", a."iso", a."mostrardecimal", a."calle1", a."calle2",
         a."zipcode", a."googleMaps", a."CantidadMaximaEntradas", a."CantidadDisponible", a."DescripcionAbonadoEspanol",
         a."DescripcionAbonadoIngles", a."FuncionAbonada", a."MapaWebNew", a."eventoNombre", d."MapaSVGID", a."recintoID",
         a."PaisNombreIngles"::varchar(50),
         (SELECT min(te."Precio") FROM dbo."Disponibilidad" ds JOIN dbo."Etapa" et ON et."DisponibilidadID" = ds."ID"
            JOIN dbo."TipoEntrada" te ON te."EtapaID" = et."ID" WHERE ds."FuncionID" = a."funcionID")::numeric(19,4),
         NULL::varchar(200), s."Nombre"::varchar(100)
  FROM dbo."FuncionPorEventoConAgotados"($1) a
    JOIN dbo."Funcion" f ON f."ID" = a."funcionID"
    LEFT JOIN dbo."Distribucion" d ON d."ID" = f."DistribucionID"
    LEFT JOIN dbo."Sala" s ON s."ID" = d."SalaID"
$$;

-- FuncionEventoconAgotadosPorRecintoParaCine(recintoid, fecha): one row per ticket type of each function held
-- in that venue from the day before fecha on (SgbEvento.GratuitosCine.cs ObtenerEventoCineFunciones keeps those of the
-- asked day in the venue's time zone, and marks sold out what is off sale by any of these dates or has no
-- tickets left), with the event's English description and rating; no table holds a duration.
CREATE FUNCTION dbo."FuncionEventoconAgotadosPorRecintoParaCine"("recintoid" integer, "fecha" timestamp)
RETURNS TABLE ("funcionID" integer, "mapawebid" integer, "eventoid" integer, "fecha" timestamp, "timezonenombre" text,
               "CantidadDisponible" integer, "MapaWebNew" integer, "censura" varchar(50), "duracion" integer,
               "url" varchar(100), "descripcion" text, "nombre" text, "teinicioventa" timestamp, "tefinventa" timestamp,
               "fnfechafinventacanales" timestamp, "disInicioFechaVenta" timestamp, "etFinFechaVenta" timestamp,
               "etInicioFechaVenta" timestamp)
LANGUAGE sql STABLE AS $$
  SELECT f."ID", d."MapaWebID", f."EventoID", f."Fecha", tz."Nombre", ds."CantidadDisponible", d."MapaWebIDNew",
         ce."NombreIngles"::varchar(50), NULL::integer, e."VideoUrl"::varchar(100), e."DescripcionIngles", e."Nombre",
         te."FechaInicioVenta", te."FechaFinVenta", f."FechaFinVentaCanales", ds."InicioFechaVenta", et."FinFechaVenta",
         et."InicioFechaVenta"
  FROM dbo."Funcion" f
    JOIN dbo."Evento" e ON e."ID" = f."EventoID"
    JOIN dbo."Distribucion" d ON d."ID" = f."DistribucionID"
    JOIN dbo."Sala" s ON s."ID" = d."SalaID"
    JOIN dbo."Disponibilidad" ds ON ds."FuncionID" = f."ID"
    JOIN dbo."Etapa" et ON et."DisponibilidadID" = ds."ID"
    JOIN dbo."TipoEntrada" te ON te."EtapaID" = et."ID"
    LEFT JOIN dbo."Censura" ce ON ce."ID" = e."CensuraID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
  WHERE s."RecintoID" = $1 AND f."Fecha" >= $2 - interval '1 day' AND f."VentaPorCanales"
  ORDER BY f."Fecha", f."ID"
$$;
