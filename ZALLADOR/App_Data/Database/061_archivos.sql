-- ZALLADOR: the functions of DatabaseDataContext that the file-generation handlers (ApiHandlers/GenerarArchivos)
-- call, after the convention at the head of 020_funciones.sql. "On sale" as in 046_eventos.sql.
SET check_function_bodies = off;

-- sp_EventosMasVendidos(): the events with a function on sale, the one with most tickets sold (Status 4) over
-- all its functions first (GenerarArchivos writes them as MasVendidosINT.json, which SgbEvento.MasVendidos reads).
CREATE FUNCTION dbo."sp_EventosMasVendidos"()
RETURNS TABLE ("ID" integer, "Nombre" text, "URL" text, "CategoriaID" integer, "CategoriaNombre" text)
LANGUAGE sql STABLE AS $$
  SELECT e."ID", e."Nombre", e."URL", e."CategoriaID", c."Nombre"
  FROM dbo."Evento" e
    LEFT JOIN dbo."Categoria" c ON c."ID" = e."CategoriaID"
  WHERE EXISTS (SELECT 1 FROM dbo."Funcion" f JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = f."ID"
                WHERE f."EventoID" = e."ID" AND f."VentaPorCanales" AND f."FechaFinVentaCanales" > timezone('UTC', now()))
  ORDER BY (SELECT count(*) FROM dbo."Funcion" f
              JOIN dbo."FacturaFuncion" ff ON ff."FuncionID" = f."ID"
              JOIN dbo."Ticket" t ON t."FacturaFuncionID" = ff."ID" AND t."StatusID" = 4
            WHERE f."EventoID" = e."ID") DESC, e."ID"
$$;
