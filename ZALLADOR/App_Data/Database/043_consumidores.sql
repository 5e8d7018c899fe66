-- ZALLADOR: the stored procedures that Montaje/Membresia (SgbMembresia.svc.cs) calls, on the convention of
-- the head of 020_funciones.sql. A membership invoice is a FacturaMembresia (its amount, status, date and
-- extra), tied to its Factura (client, channel) and to the TicketMembresia rows it sold (their Membresia).
SET check_function_bodies = off;

-- Status 2 (Inactivo, as TM.Resources.SGB.SGBEstatuses names it): a membership group starts inactive
-- (SgbMembresia.AgregarAgrupacion); SgbConsumidor.Registrar refuses the password of a consumer with it.
INSERT INTO dbo."Status" ("ID", "Descripcion") VALUES (2, 'Inactivo')
ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Status"', 'ID'), (SELECT max("ID") FROM dbo."Status"));

-- SP_ObtenerFacturasMembresia(canalID, statusID, nombrecliente, Emailcliente): the membership invoices of
-- channel canalID and status statusID whose client's name and e-mail contain the texts given; a null or 0
-- id and a null or empty text filter nothing. One row an invoice: its membership, ticket count and extra.
CREATE FUNCTION dbo."SP_ObtenerFacturasMembresia"("canalID" integer, "statusID" integer, "nombrecliente" varchar, "Emailcliente" varchar)
RETURNS TABLE ("FacturaMembresiaID" integer, "CanalID" integer, "CantidadTickets" integer, "EmailCliente" text,
  "FechaCompra" timestamp, "MembresiaID" integer, "MontoAdicional" numeric(18,2), "MontoTotal" numeric(18,2),
  "NombreCliente" text, "NombreMembresia" text, "StatusID" integer, "membresiaadicionalID" integer)
LANGUAGE sql STABLE AS $$
  SELECT fm."ID", f."CanalID", t."Cantidad", f."EmailCliente", fm."Fecha", t."MembresiaID",
         coalesce(ma."Monto", 0), fm."Monto", f."NombreCliente", m."Membresia", fm."StatusID", fm."MembresiaAdicionalID"
  FROM dbo."FacturaMembresia" fm
    JOIN dbo."Factura" f ON f."ID" = fm."facturaID"
    LEFT JOIN LATERAL (SELECT count(*)::integer AS "Cantidad", min(tm."MembresiaID") AS "MembresiaID"
                       FROM dbo."TicketMembresia" tm WHERE tm."FacturaMembresiaID" = fm."ID") t ON true
    LEFT JOIN dbo."Membresia" m ON m."ID" = t."MembresiaID"
    LEFT JOIN dbo."MembresiaAdicionales" ma ON ma."ID" = fm."MembresiaAdicionalID"
  WHERE (coalesce($1, 0) = 0 OR f."CanalID" = $1)
    AND (coalesce($2, 0) = 0 OR fm."StatusID" = $2)
    AND (coalesce($3, '') = '' OR f."NombreCliente" ILIKE '%' || $3 || '%')
    AND (coalesce($4, '') = '' OR f."EmailCliente" ILIKE '%' || $4 || '%')
  ORDER BY fm."ID"
$$;

-- sp_ObtenerMembresiasPorID(membresiaID): the invoices that sold tickets of membership membresiaID, with
-- their Factura (client, channel), ticket count and extra (SgbMembresia takes the newest).
CREATE FUNCTION dbo."sp_ObtenerMembresiasPorID"("membresiaID" integer)
RETURNS TABLE ("FacturaMembresiaID" integer, "Adicional" numeric(18,2), "CantidadTickets" integer, "EmailCliente" text,
  "FacturaID" integer, "Fecha" timestamp, "Membresia" text, "MembresiaID" integer, "Monto" numeric(18,2),
  "NombreCliente" text, "StatusID" integer, "canalID" integer, "membresiaadicionalID" integer)
LANGUAGE sql STABLE AS $$
  SELECT fm."ID", coalesce(ma."Monto", 0), count(tm."ID")::integer, f."EmailCliente", fm."facturaID", fm."Fecha",
         m."Membresia", m."ID", fm."Monto", f."NombreCliente", fm."StatusID", f."CanalID", fm."MembresiaAdicionalID"
  FROM dbo."FacturaMembresia" fm
    JOIN dbo."TicketMembresia" tm ON tm."FacturaMembresiaID" = fm."ID"
    JOIN dbo."Membresia" m ON m."ID" = tm."MembresiaID"
    JOIN dbo."Factura" f ON f."ID" = fm."facturaID"
    LEFT JOIN dbo."MembresiaAdicionales" ma ON ma."ID" = fm."MembresiaAdicionalID"
  WHERE m."ID" = $1
  GROUP BY fm."ID", ma."Monto", f."ID", m."ID"
  ORDER BY fm."ID"
$$;
