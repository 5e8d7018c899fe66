-- ZALLADOR: the table-valued functions of the tour dashboard (Montaje/Tour, LORVITIATuor.svc.cs:
-- CalcularTour, GenerarArchivoTour), by the convention at the head of 020_funciones.sql.
-- A tour (TourDashboard) is a set of shows (TourFuncion) of a company (EmpresaID) or producer (ProductoraID).
SET check_function_bodies = off;

-- UsariosPorTour(tourID): the users who may see the tour: those already given it (UsuarioTour_Tour) and the
-- dashboard users (UsuariosTour, whose ID is the user's, SgbUsuario.Agregar.cs) of the tour's company or
-- producer. GenerarArchivoTour gives the tour to each of them.
CREATE FUNCTION dbo."UsariosPorTour"("tourID" integer)
RETURNS TABLE ("UsuarioID" integer) LANGUAGE sql STABLE AS $$
  SELECT utt."UsuarioID" FROM dbo."UsuarioTour_Tour" utt WHERE utt."TourID" = $1
  UNION
  SELECT ut."ID" FROM dbo."TourDashboard" td
    JOIN dbo."Usuario" u ON u."EmpresaID" = td."EmpresaID" OR u."ProductoraID" = td."ProductoraID"
    JOIN dbo."UsuariosTour" ut ON ut."ID" = u."ID"
  WHERE td."ID" = $1
  ORDER BY 1
$$;

-- DashboardTour(tourID): per country where the tour's shows take place (FuncionCiudad), the tickets sold
-- (Status 4) for those shows and what they brought in (their price); a country with no sale yet reads 0.
CREATE FUNCTION dbo."DashboardTour"("tourID" integer)
RETURNS TABLE ("CantidadTicket" integer, "ISO" varchar, "PaisNombre" varchar, "PaisNombreEspanol" varchar,
               "recaudado_Ticket" numeric)
LANGUAGE sql STABLE AS $$
  SELECT count(t."ID")::integer, p."ISO", p."Nombre", p."NombreEspañol", coalesce(sum(t."Precio"), 0)
  FROM dbo."Pais" p
    JOIN (SELECT DISTINCT fc."PaisID", fc."FuncionID" FROM dbo."TourFuncion" tf
            JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = tf."FuncionID"
          WHERE tf."TourID" = $1) f ON f."PaisID" = p."ID"
    LEFT JOIN dbo."FacturaFuncion" ff ON ff."FuncionID" = f."FuncionID"
    LEFT JOIN dbo."Ticket" t ON t."FacturaFuncionID" = ff."ID" AND t."StatusID" = 4
  GROUP BY p."ID", p."ISO", p."Nombre", p."NombreEspañol"
  ORDER BY p."Nombre"
$$;
