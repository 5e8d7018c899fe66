-- ZALLADOR: the stored procedures and table-valued functions of DatabaseDataContext that the invoicing
-- services (Servicios/Montaje/SgbFacturacion.svc.cs, SgbFacturaDigital.svc.cs) call, as PostgreSQL functions,
-- by the convention at the head of 020_funciones.sql.
SET check_function_bodies = off;

-- EventosByUsuarioID(usuarioID): the events that have a show (Funcion) of the user's company
-- (Funcion.EmpresaID) or of the user's producer (Funcion.ProductoraID), once each
-- (SgbFacturacion.ObtenerEventos lists them by name).
CREATE FUNCTION dbo."EventosByUsuarioID"("usuarioID" integer)
RETURNS TABLE ("ID" integer, "Nombre" text) LANGUAGE sql STABLE AS $$
  SELECT e."ID", e."Nombre" FROM dbo."Evento" e
  WHERE EXISTS (SELECT 1 FROM dbo."Usuario" u JOIN dbo."Funcion" f
                  ON f."EmpresaID" = u."EmpresaID" OR f."ProductoraID" = u."ProductoraID"
                WHERE u."ID" = $1 AND f."EventoID" = e."ID")
  ORDER BY e."ID"
$$;
