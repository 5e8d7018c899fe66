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

-- SPApi_ObtenerValoresComisionPorDetalleRegistroID(DetalleRegistroID): the service fee of each ticket of a
-- web purchase (DetalleRegistro.Tickets: the ticket ids, comma-separated, as SgbTransaccion reads them), for
-- its digital invoice (SgbFacturaDigital.GenerarFacturaDigital): the ticket, the fee of its ticket type (the
-- web fee ComisionWebID, else ComisionID: ID, value and whether it is a percentage), the type's name and
-- VAT exemption, the ticket's price, and the VAT rate that the ticket's fee bore (ComisionIVA over Comision,
-- in whole percent; 0 when exempt or without fee).
CREATE FUNCTION dbo."SPApi_ObtenerValoresComisionPorDetalleRegistroID"("DetalleRegistroID" integer)
RETURNS TABLE ("TicketId" integer, "ID" integer, "Nombre" varchar, "ValorBoleto" numeric, "PorcentajeComision" numeric,
               "EsPorcentual" boolean, "ExcentoIVA" boolean, "PorcentajeIva" numeric)
LANGUAGE sql STABLE AS $$
  SELECT t."ID", c."ID", coalesce(te."Nombre", '')::varchar, t."Precio", c."Valor", c."EsPorcentual", te."ExcentoIVA",
         CASE WHEN te."ExcentoIVA" OR t."Comision" = 0 THEN 0 ELSE round(t."ComisionIVA" * 100 / t."Comision") END
  FROM dbo."DetalleRegistro" dr
    CROSS JOIN LATERAL unnest(string_to_array(dr."Tickets", ',')) AS id(texto)
    JOIN dbo."Ticket" t ON id.texto ~ '^\s*\d+\s*$' AND t."ID" = trim(id.texto)::integer
    JOIN dbo."TipoEntrada" te ON te."ID" = t."TipoEntradaID"
    JOIN dbo."Comision" c ON c."ID" = coalesce(te."ComisionWebID", te."ComisionID")
  WHERE dr."ID" = $1
  ORDER BY t."ID"
$$;
