-- ZALLADOR: the functions of DatabaseDataContext that the video services call (Montaje/LoginVideo,
-- Montaje/Video) and the shows (Montaje/Funcion), as PostgreSQL functions; the convention is the one at the head
-- of 020_funciones.sql.
SET check_function_bodies = off;

-- ValidarVideoLogin(email, Password): the user of that e-mail (case-insensitive, as SQL Server compares)
-- whose stored password is ObtenerClave(Password), with the author and biography of his first author
-- (LoginVideo); no row when they do not match. SgbLoginVideo.Login answers with it, CambiarContrasena
-- changes that user's password.
CREATE FUNCTION dbo."ValidarVideoLogin"("email" varchar, "Password" varchar)
RETURNS TABLE ("Author" text, "AuthorBio" text, "Correo" text, "ID" integer)
LANGUAGE sql STABLE AS $$
  SELECT DISTINCT ON (u."ID") lv."Author", lv."AuthorBio", u."Correo", u."ID"
  FROM dbo."Usuario" u
    LEFT JOIN dbo."LoginVideo" lv ON lv."UsuarioID" = u."ID"
  WHERE lower(u."Correo") = lower($1) AND u."Password" = dbo."ObtenerClave"($2)
  ORDER BY u."ID", lv."ID"
$$;

-- DashBoardObtenerVideoPorProductoraEmpresa(UsuarioID): the videos (VideoTitle) of the user's company or
-- of the user's producer, newest first (SgbVideo.ObtenerPorUsuario).
CREATE FUNCTION dbo."DashBoardObtenerVideoPorProductoraEmpresa"("UsuarioID" integer)
RETURNS TABLE ("ID" integer, "Nombre" varchar(100))
LANGUAGE sql STABLE AS $$
  SELECT v."ID", v."videotitle"::varchar(100)
  FROM dbo."Usuario" u
    JOIN dbo."VideoTitle" v ON v."EmpresaID" = u."EmpresaID" OR v."ProductoraID" = u."ProductoraID"
  WHERE u."ID" = $1
  ORDER BY v."ID" DESC
$$;

-- FuncionesByUsuarioID(usuarioID): the shows (Funcion) of the user's company or of the user's producer
-- (SgbFuncion.FuncionesActuales/FuncionesAnteriores join them to Funcion).
CREATE FUNCTION dbo."FuncionesByUsuarioID"("usuarioID" integer)
RETURNS TABLE ("ID" integer) LANGUAGE sql STABLE AS $$
  SELECT f."ID"
  FROM dbo."Usuario" u
    JOIN dbo."Funcion" f ON f."EmpresaID" = u."EmpresaID" OR f."ProductoraID" = u."ProductoraID"
  WHERE u."ID" = $1
  ORDER BY f."ID"
$$;

-- FuncionesByUsuarioIDEventoIDSinStatus(usuarioID, eventoID): those shows of one event, whatever their
-- status, with their date (UTC) and the name of their time zone (SgbFuncion.FuncionesTotalesReportes).
CREATE FUNCTION dbo."FuncionesByUsuarioIDEventoIDSinStatus"("usuarioID" integer, "eventoID" integer)
RETURNS TABLE ("fecha" timestamp, "ID" integer, "TimeZone" text)
LANGUAGE sql STABLE AS $$
  SELECT f."Fecha", f."ID", tz."Nombre"::text
  FROM dbo."FuncionesByUsuarioID"($1) fu
    JOIN dbo."Funcion" f ON f."ID" = fu."ID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
  WHERE f."EventoID" = $2
  ORDER BY f."Fecha"
$$;

-- FuncionesByUsuarioIDEventoID(usuarioID, eventoID): the active ones among them (status 1, Activo), for
-- the handhelds that check tickets at the door (SgbFuncion.ObtenerFuncionesPorEventoIDHandhelp).
CREATE FUNCTION dbo."FuncionesByUsuarioIDEventoID"("usuarioID" integer, "eventoID" integer)
RETURNS TABLE ("fecha" timestamp, "ID" integer, "TimeZone" text)
LANGUAGE sql STABLE AS $$
  SELECT s."fecha", s."ID", s."TimeZone"
  FROM dbo."FuncionesByUsuarioIDEventoIDSinStatus"($1, $2) s
    JOIN dbo."Funcion" f ON f."ID" = s."ID"
  WHERE f."StatusID" = 1
  ORDER BY s."fecha"
$$;

-- FuncionesByUsuarioIDEventoIDAutoGestion(usuarioID, eventoID): the shows of one event for the producer's
-- self-service, whatever their status, with the status and the country the show takes place in
-- (FuncionCiudad), by which SgbFuncion.ObtenerFuncionesPorEventoIDAutoGestion reads that country's settings.
CREATE FUNCTION dbo."FuncionesByUsuarioIDEventoIDAutoGestion"("usuarioID" integer, "eventoID" integer)
RETURNS TABLE ("ID" integer, "PaisID" integer, "TimeZone" text, "fecha" timestamp, "statusid" integer)
LANGUAGE sql STABLE AS $$
  SELECT DISTINCT ON (s."fecha", s."ID") s."ID", fc."PaisID", s."TimeZone", s."fecha", f."StatusID"
  FROM dbo."FuncionesByUsuarioIDEventoIDSinStatus"($1, $2) s
    JOIN dbo."Funcion" f ON f."ID" = s."ID"
    LEFT JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = f."ID"
  ORDER BY s."fecha", s."ID", fc."ID"
$$;

-- SP_ObtenerMenorPrecioPorFuncion(fnID): the lowest price of the show's active ticket types (TipoEntrada
-- of the stages of its availabilities: TipoEntrada -> Etapa -> Disponibilidad.FuncionID); SgbFuncion's
-- ObtenerFuncionesPorEventoIDSkinV2 shows it as the show's price "from".
CREATE FUNCTION dbo."SP_ObtenerMenorPrecioPorFuncion"("fnID" integer)
RETURNS TABLE ("Precio" numeric(18,2)) LANGUAGE sql STABLE AS $$
  SELECT te."Precio"
  FROM dbo."Disponibilidad" d
    JOIN dbo."Etapa" e ON e."DisponibilidadID" = d."ID"
    JOIN dbo."TipoEntrada" te ON te."EtapaID" = e."ID"
  WHERE d."FuncionID" = $1 AND te."StatusID" = 1
  ORDER BY te."Precio"
  LIMIT 1
$$;

-- FuncionPorEventoConAgotadosSkinV2(eventoID): the event's active shows still to come, sold out ones too
-- (CantidadDisponible, the sum of their availabilities, is then 0), each with its venue (room, address,
-- city, country), time zone and seat maps, for the sales site's listing (ObtenerFuncionesPorEventoIDSkinV2).
-- No table records whether a show takes PayPal: paypal stays empty.
CREATE FUNCTION dbo."FuncionPorEventoConAgotadosSkinV2"("eventoID" integer)
RETURNS TABLE ("CantidadDisponible" integer, "SalaNombre" text, "calle1" text, "calle2" text, "cidudadNombre" text,
               "descripcionCorta" text, "eventoNombre" text, "eventoid" integer, "extra" text, "fecha" timestamp,
               "funcionID" integer, "googleMaps" text, "iso" text, "mapasvgid" integer, "mapawebid" integer,
               "paisNombre" text, "paypal" boolean, "recintoNombre" text, "recintoid" integer,
               "timezonenombre" text, "zipcode" text)
LANGUAGE sql STABLE AS $$
  SELECT coalesce((SELECT sum(d."CantidadDisponible") FROM dbo."Disponibilidad" d WHERE d."FuncionID" = f."ID"), 0)::integer,
         s."Nombre", di."Calle1", di."Calle2", cr."Ciudad", ev."Subtitulo", ev."Nombre", ev."ID", f."Extra", f."Fecha",
         f."ID", r."GoogleMaps"::text, p."ISO"::text, dis."MapaSVGID", dis."MapaWebID", p."Nombre"::text, NULL::boolean,
         r."Nombre"::text, r."ID", tz."Nombre"::text, di."Zipcode"
  FROM dbo."Funcion" f
    JOIN dbo."Evento" ev ON ev."ID" = f."EventoID"
    JOIN dbo."Distribucion" dis ON dis."ID" = f."DistribucionID"
    JOIN dbo."Sala" s ON s."ID" = dis."SalaID"
    JOIN dbo."Recinto" r ON r."ID" = s."RecintoID"
    LEFT JOIN dbo."Direccion" di ON di."ID" = r."DireccionID"
    LEFT JOIN dbo."CiudadRecinto" cr ON cr."ID" = di."CiudadRecintoID"
    LEFT JOIN dbo."Pais" p ON p."ID" = cr."PaisID"
    LEFT JOIN dbo."TimeZone" tz ON tz."ID" = f."TimeZoneID"
  WHERE f."EventoID" = $1 AND f."StatusID" = 1 AND f."Fecha" >= (now() AT TIME ZONE 'UTC')
  ORDER BY f."Fecha"
$$;
