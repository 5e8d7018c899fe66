-- ZALLADOR: the functions of DatabaseDataContext that the video services call (Montaje/LoginVideo,
-- Montaje/Video), as PostgreSQL functions; the convention is the one at the head of 020_funciones.sql.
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
