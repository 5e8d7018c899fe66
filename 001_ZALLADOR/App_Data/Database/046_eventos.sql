-- ZALLADOR: the functions of DatabaseDataContext that the parts of SgbEvento call, after the convention at
-- the head of 020_funciones.sql. "On sale" is what the services count as such (SgbEvento.svc.cs, .7.svc.cs):
-- a function sold through channels whose channel sale end is still ahead (UTC, as the code stores it).
SET check_function_bodies = off;

-- ObtenerProximosEventosPorCiudad(ciudadID, paisID): one row per function on sale, with its event's
-- category and genre, its venue city and time zone; a ciudadID or paisID of 0 filters nothing
-- (SgbEvento.3.svc.cs ObtenerProximos, SgbEvento.7.svc.cs Categoriaporciudad).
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
-- (SgbEvento.7.svc.cs adds their events as free).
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
-- event and time zone (VELMERO.asmx.cs ObtenerGratuitos).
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
-- an empty text or a 0 filters nothing (SgbEvento.4.svc.cs ObtenerFiltroSGBLight pages them).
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
-- names joined by ", " (SgbEvento.8.svc.cs DetallesSkin).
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
