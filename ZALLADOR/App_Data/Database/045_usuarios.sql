-- Users (Montaje/Usuario) and form fields (Montaje/Campo): the functions of DatabaseDataContext that
-- their services call (convention: head of 020_funciones.sql), and the status a field's insertion
-- writes in its change history.

-- HistorialDeCambios.StatusID 18 (Receptor.ModelStatus.HistorialDeCambioInsercion, Objetos
-- Enumeracion.Status.Creado): Montaje/Campo/Agregar logs the new field with it.
INSERT INTO dbo."Status" ("ID", "Descripcion") VALUES (18, 'Creado')
ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Status"', 'ID'), (SELECT max("ID") FROM dbo."Status"));

-- ValidarUsuarioPais(Usuario, Password, pais): the user that ValidarUsuario accepts, with the country
-- pais chosen at the box office (its ID and names) and the names of the user's company and producer;
-- no row when the credentials do not match or the country does not exist (SgbUsuario.LoginTaquilla and
-- CambiarContrasenaTaquilla take First()). No table holds VentaEntradaEspecial: false.
CREATE FUNCTION dbo."ValidarUsuarioPais"("Usuario" varchar, "Password" varchar, "pais" integer)
RETURNS TABLE ("ID" integer, "Login" text, "Password" bytea, "Cargo" text, "VentaEntradaEspecial" boolean,
               "PersonaID" integer, "EmpresaID" integer, "ProductoraID" integer, "StatusID" integer,
               "AdministradorReportesIntranet" boolean, "paisid" integer, "paisnombre" varchar,
               "paisnombreespanol" varchar, "productora" varchar, "empresa" text)
LANGUAGE sql STABLE AS $$
  SELECT u."ID", u."Login", u."Password", u."Cargo", false, u."PersonaID", u."EmpresaID", u."ProductoraID",
         u."StatusID", u."AdministradorReportesIntranet", pa."ID", pa."Nombre", pa."NombreEspañol", p."Nombre", e."Nombre"
  FROM dbo."ValidarUsuario"($1, $2) v
    JOIN dbo."Usuario" u ON u."ID" = v."ID"
    JOIN dbo."Pais" pa ON pa."ID" = $3
    LEFT JOIN dbo."Empresa" e ON e."ID" = u."EmpresaID"
    LEFT JOIN dbo."Productora" p ON p."ID" = u."ProductoraID"
$$;

-- SPAPI_ObteneReportesPorUsuario(UsuarioID): one row for each group of the user (UsuarioGrupo) and
-- each intranet report of that group (Grupos_ReportesIntranet); SgbUsuario.LoginDashboard groups them
-- back. The report's filter columns (reporte_Funcion ... reporte_FuncionActicvos) are in no table: null.
CREATE FUNCTION dbo."SPAPI_ObteneReportesPorUsuario"("UsuarioID" integer)
RETURNS TABLE ("grupo_ID" integer, "grupo_Nombre" text, "reporte_Categoria" text, "reporte_Empresa" text,
               "reporte_Evento" text, "reporte_EventosActivos" text, "reporte_FechaFin" text,
               "reporte_Fechainicio" text, "reporte_Funcion" text, "reporte_FuncionActicvos" text,
               "reporte_Idioma" text, "reporte_Nombre" text, "reporte_Pais" text, "reporte_Usuario" text,
               "reporte_top" text, "reporte_ID" integer)
LANGUAGE sql STABLE AS $$
  SELECT g."ID", g."nombre", NULL::text, NULL::text, NULL::text, NULL::text, NULL::text, NULL::text,
         NULL::text, NULL::text, NULL::text, r."Nombre", NULL::text, NULL::text, NULL::text, r."ID"
  FROM dbo."UsuarioGrupo" ug
    JOIN dbo."Grupo" g ON g."ID" = ug."GrupoID"
    JOIN dbo."Grupos_ReportesIntranet" gr ON gr."GruposID" = g."ID"
    JOIN dbo."ReporteIntranet" r ON r."ID" = gr."ReportesIntranetID"
  WHERE ug."UsuarioID" = $1
  ORDER BY g."ID", r."ID"
$$;
