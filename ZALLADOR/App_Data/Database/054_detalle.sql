-- ZALLADOR: the functions of DatabaseDataContext that SgbEvento.CiudadesCategorias.cs calls, after the convention at the
-- head of 020_funciones.sql. "On sale" as in 046_eventos.sql: sold through channels, channel sale end ahead.
SET check_function_bodies = off;

-- ObtenerCiudad(PaisID): the cities of the country with a function on sale, one row each
-- (SgbEvento.ObtenerCiudad, when there is no PaisCiudadINT.json).
CREATE FUNCTION dbo."ObtenerCiudad"("PaisID" integer)
RETURNS TABLE ("Ciudad" text, "ID" integer)
LANGUAGE sql STABLE AS $$
  SELECT cr."Ciudad", cr."ID"
  FROM dbo."CiudadRecinto" cr
  WHERE cr."PaisID" = $1
    AND EXISTS (SELECT 1 FROM dbo."FuncionCiudad" fc JOIN dbo."Funcion" f ON f."ID" = fc."FuncionID"
                WHERE fc."CiudadRecintoID" = cr."ID" AND f."VentaPorCanales"
                  AND f."FechaFinVentaCanales" > timezone('UTC', now()))
  ORDER BY cr."Ciudad", cr."ID"
$$;

-- MegaMenu(paisid): per category, city and genre of the country, how many events have a function on sale
-- (SgbEvento.ObtenerCategorias, when there is no MegaMenuINT.json).
CREATE FUNCTION dbo."MegaMenu"(paisid integer)
RETURNS TABLE (categoria text, categoriaid integer, ciudadrecintoid integer, "CantidadEventos" integer,
               "CiudadNombre" text, genero text, generoid integer)
LANGUAGE sql STABLE AS $$
  SELECT c."Nombre", e."CategoriaID", fc."CiudadRecintoID", count(DISTINCT e."ID")::integer, cr."Ciudad",
         g."Nombre", e."GeneroID"
  FROM dbo."Funcion" f
    JOIN dbo."Evento" e ON e."ID" = f."EventoID"
    JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = f."ID"
    JOIN dbo."CiudadRecinto" cr ON cr."ID" = fc."CiudadRecintoID"
    JOIN dbo."Categoria" c ON c."ID" = e."CategoriaID"
    LEFT JOIN dbo."Genero" g ON g."ID" = e."GeneroID"
  WHERE f."VentaPorCanales" AND f."FechaFinVentaCanales" > timezone('UTC', now()) AND fc."PaisID" = $1
  GROUP BY c."Nombre", e."CategoriaID", fc."CiudadRecintoID", cr."Ciudad", g."Nombre", e."GeneroID"
  ORDER BY e."CategoriaID", fc."CiudadRecintoID", e."GeneroID"
$$;
