-- ZALLADOR: the functions of DatabaseDataContext that Montaje/Venta (SgbVenta.cs) calls, after the convention at
-- the head of 020_funciones.sql.
SET check_function_bodies = off;

-- sp_ObtenerOrdenesnoEnviadas(): the orders whose confirmation mail has not gone out: the transactions whose
-- payment paid a show's invoice and that are not marked CorreoEnviado (SgbVenta.EnviarEmailConfirmacion marks
-- them); obtenerOrdenesaReenviar mails each again.
CREATE FUNCTION dbo."sp_ObtenerOrdenesnoEnviadas"()
RETURNS TABLE ("ID" integer)
LANGUAGE sql STABLE AS $$
  SELECT DISTINCT t."ID"
  FROM dbo."Transaccion" t
    JOIN dbo."Pago" p ON p."TransaccionID" = t."ID"
    JOIN dbo."FacturaPago" fp ON fp."PagoID" = p."ID"
    JOIN dbo."FacturaFuncion" ff ON ff."FacturaID" = fp."FacturaID"
  WHERE t."CorreoEnviado" IS NOT TRUE
  ORDER BY t."ID"
$$;
