-- ZALLADOR: the stored procedures and table-valued functions of DatabaseDataContext ([Function] in
-- src/Model/DatabaseDataContext.designer.cs), as PostgreSQL functions, for those that code in the build calls.
-- The SQL Server stand-in (stubs/SqlServer) turns LINQ to SQL's calls into calls of these functions.
-- Convention:
--   - name: exactly the [Function(Name="dbo.X")], in schema dbo, double-quoted: dbo."X".
--   - parameters: the [Parameter]'s Name (else the C# parameter's name), same case, double-quoted, in
--     the same order; the stand-in passes them by name (name => value), case-insensitively.
--   - a stored procedure returning ISingleResult<XResult>: RETURNS TABLE (...) with XResult's columns
--     (names of its [Column]s, types as in 010_tablas.sql); its return value (@RETURN_VALUE) is 0.
--   - an output parameter (ref in C#): an INOUT parameter of that name; the function returns one row and
--     the stand-in hands each column back to the output parameter of that name. A column (or OUT parameter)
--     named return_value becomes the procedure's return value.
--   - a stored procedure returning int and no rows: RETURNS integer, the value is its return value.
--   - a table-valued function (IsComposable, IQueryable<X>): RETURNS TABLE (...), called in the FROM of
--     LINQ to SQL's query; a scalar function (IsComposable, a scalar type): RETURNS that type.
-- Bodies refer to their parameters as $1, $2... so that no parameter name is taken for a column.
SET check_function_bodies = off;

-- sp_BuscarUsuariosFiltros(login, EmpresaProductora, Empresaid, ProductoraID): the IDs of the users whose
-- login contains login, whose company or producer name contains EmpresaProductora, of company Empresaid and
-- of producer ProductoraID; an empty text or a 0 id filters nothing (SgbUsuario.Buscar.cs joins them to Usuario).
CREATE FUNCTION dbo."sp_BuscarUsuariosFiltros"("login" varchar, "EmpresaProductora" varchar, "Empresaid" integer, "ProductoraID" integer)
RETURNS TABLE ("ID" integer) LANGUAGE sql STABLE AS $$
  SELECT u."ID" FROM dbo."Usuario" u
    LEFT JOIN dbo."Empresa" e ON e."ID" = u."EmpresaID"
    LEFT JOIN dbo."Productora" p ON p."ID" = u."ProductoraID"
  WHERE (coalesce($1, '') = '' OR u."Login" ILIKE '%' || $1 || '%')
    AND (coalesce($2, '') = '' OR e."Nombre" ILIKE '%' || $2 || '%' OR p."Nombre" ILIKE '%' || $2 || '%')
    AND (coalesce($3, 0) = 0 OR u."EmpresaID" = $3)
    AND (coalesce($4, 0) = 0 OR u."ProductoraID" = $4)
  ORDER BY u."ID"
$$;

-- ObtenerClave(password): the stored form of a password (Usuario.Password, UsuariosTour.Password are
-- varbinary): its SHA-256. SgbUsuario.Actualizar.cs and SgbUsuario.Agregar.cs store it, ValidarUsuario compares it.
CREATE FUNCTION dbo."ObtenerClave"("password" varchar) RETURNS bytea LANGUAGE sql IMMUTABLE AS $$
  SELECT sha256(convert_to($1, 'UTF8'))
$$;

-- ValidarUsuario(Usuario, Password): the user of that login (case-insensitive, as SQL Server compares)
-- whose stored password is ObtenerClave(Password); no row when they do not match (SgbUsuario.4 takes First()).
CREATE FUNCTION dbo."ValidarUsuario"("Usuario" varchar, "Password" varchar)
RETURNS TABLE ("AdministradorReportesIntranet" boolean, "Cargo" text, "EmpresaID" integer, "ID" integer,
               "Login" text, "PersonaID" integer, "ProductoraID" integer, "StatusID" integer)
LANGUAGE sql STABLE AS $$
  SELECT u."AdministradorReportesIntranet", u."Cargo", u."EmpresaID", u."ID", u."Login", u."PersonaID", u."ProductoraID", u."StatusID"
  FROM dbo."Usuario" u
  WHERE lower(u."Login") = lower($1) AND u."Password" = dbo."ObtenerClave"($2)
$$;

-- PaisesPorEmpresaIDOProductoraID(usuarioID): the countries where the functions of the user's company
-- or of the user's producer take place (SgbUsuario.Actualizar.cs: the user's PaisesConEventos).
CREATE FUNCTION dbo."PaisesPorEmpresaIDOProductoraID"("usuarioID" integer)
RETURNS TABLE ("ID" integer) LANGUAGE sql STABLE AS $$
  SELECT DISTINCT fc."PaisID"
  FROM dbo."Usuario" u
    JOIN dbo."Funcion" f ON f."EmpresaID" = u."EmpresaID" OR f."ProductoraID" = u."ProductoraID"
    JOIN dbo."FuncionCiudad" fc ON fc."FuncionID" = f."ID"
  WHERE u."ID" = $1
  ORDER BY 1
$$;
