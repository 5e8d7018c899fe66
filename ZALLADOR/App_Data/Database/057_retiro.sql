-- ZALLADOR: what the box office's exchange of orders (Servicios/Montaje/SgbRetiro.cs, route Montaje/Retiro) and
-- its reprints (SgbReimpresion.cs, route Montaje/Reimpresion) need: the table-valued functions of
-- DatabaseDataContext they call, by the convention at the head of 020_funciones.sql, the redemption's date of an
-- invoice and the box-office role.
SET check_function_bodies = off;

-- The role (Comun.ROLES.BOLETERIA) that a user needs to record a reprint or resend (SgbReimpresion.ValidarReimpresion).
INSERT INTO dbo."Rol" ("ID", "Nombre", "Descripcion", "SGBLight", "Reportes") VALUES (3, 'Boleteria', 'Taquilla de boletería', false, false)
ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Rol"', 'ID'), (SELECT max("ID") FROM dbo."Rol"));

-- When an order's invoice was exchanged at the box office (RetiroSGB marks it; Factura.CanjeFecha in the model,
-- Objetos.Factura.CanjeFecha): null while its tickets have not been collected.
ALTER TABLE dbo."Factura" ADD COLUMN IF NOT EXISTS "CanjeFecha" timestamp;

-- The shows of an order and whether the clerk usuario may exchange it: a web order is the transaction that paid
-- it (Pago.TransaccionID), a cash order the payment itself (Pago.ID, efectivo); one row per show of its invoices
-- (FacturaPago, FacturaFuncion) held in country pais (FuncionCiudad), with the show's company, producer and event.
-- habilitarcanje: the invoice not yet exchanged (CanjeFecha null) and the show one the clerk sells (of the
-- clerk's producer and company where the clerk has one, as EventosTaquillaPorPais chooses them). No row for an
-- unknown order or clerk.
CREATE FUNCTION dbo."RetiroOrden"(efectivo boolean, pais integer, orden integer, usuario integer)
RETURNS TABLE ("EmpresaID" integer, "ProductoraID" integer, "FuncionID" integer, "EventoID" integer, "habilitarcanje" boolean)
LANGUAGE sql STABLE AS $$
  SELECT f."EmpresaID", f."ProductoraID", f."ID", f."EventoID",
         fa."CanjeFecha" IS NULL AND (u."ProductoraID" IS NULL OR f."ProductoraID" = u."ProductoraID")
           AND (u."EmpresaID" IS NULL OR f."EmpresaID" = u."EmpresaID")
  FROM dbo."Pago" p
    JOIN dbo."FacturaPago" fp ON fp."PagoID" = p."ID"
    JOIN dbo."Factura" fa ON fa."ID" = fp."FacturaID"
    JOIN dbo."FacturaFuncion" ff ON ff."FacturaID" = fa."ID"
    JOIN dbo."Funcion" f ON f."ID" = ff."FuncionID"
    JOIN dbo."Usuario" u ON u."ID" = $4
  WHERE CASE WHEN $1 THEN p."ID" = $3 ELSE p."TransaccionID" = $3 END
    AND EXISTS (SELECT 1 FROM dbo."FuncionCiudad" fc WHERE fc."FuncionID" = f."ID" AND fc."PaisID" = $2)
$$;

-- CanjeTaquillaWeb(paisid, orden, usuarioid), CanjeTaquillaWebEfectivo(paisid, orden, usuarioid): a web or a cash
-- order in that country (SgbRetiro.CanjeTaquillaWebPorPais).
CREATE FUNCTION dbo."CanjeTaquillaWeb"("paisid" integer, "orden" integer, "usuarioid" integer)
RETURNS TABLE ("EmpresaID" integer, "ProductoraID" integer, "FuncionID" integer, "EventoID" integer, "habilitarcanje" boolean)
LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo."RetiroOrden"(false, $1, $2, $3)
$$;

CREATE FUNCTION dbo."CanjeTaquillaWebEfectivo"("paisid" integer, "orden" integer, "usuarioid" integer)
RETURNS TABLE ("EmpresaID" integer, "ProductoraID" integer, "FuncionID" integer, "EventoID" integer, "habilitarcanje" boolean)
LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo."RetiroOrden"(true, $1, $2, $3)
$$;

-- CanjeTaquillaWebChile(orden, usuarioid), CanjeTaquillaEfectivoWebChile(orden, usuarioid): the same in Chile
-- (SgbRetiro.CanjeTaquillaWebChile, CanjeTaquillaEfectivoWebChile).
CREATE FUNCTION dbo."CanjeTaquillaWebChile"("orden" integer, "usuarioid" integer)
RETURNS TABLE ("EmpresaID" integer, "ProductoraID" integer, "FuncionID" integer, "EventoID" integer, "habilitarcanje" boolean)
LANGUAGE sql STABLE AS $$
  SELECT r.* FROM dbo."Pais" p, dbo."RetiroOrden"(false, p."ID", $1, $2) r WHERE p."Nombre" = 'Chile'
$$;

CREATE FUNCTION dbo."CanjeTaquillaEfectivoWebChile"("orden" integer, "usuarioid" integer)
RETURNS TABLE ("EmpresaID" integer, "ProductoraID" integer, "FuncionID" integer, "EventoID" integer, "habilitarcanje" boolean)
LANGUAGE sql STABLE AS $$
  SELECT r.* FROM dbo."Pais" p, dbo."RetiroOrden"(true, p."ID", $1, $2) r WHERE p."Nombre" = 'Chile'
$$;
