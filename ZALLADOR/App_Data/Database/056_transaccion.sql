-- ZALLADOR: the purchase and payment services (Montaje/Transaccion: Servicios/Montaje/SgbTransaccion*.cs;
-- IntegracionJs/PagoJs: SgbPagoJS.svc.cs): the merchant they record besides those of 053 (6, the card
-- gateway of PaidChase, Authorize.Net) and the two stored procedures that SgbTransaccion calls.
INSERT INTO dbo."Merchant" ("ID") VALUES (6) ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Merchant"', 'ID'), (SELECT max("ID") FROM dbo."Merchant"));

-- CustomerPuedeComprarTickets(customerEmail, functionId): the orders of this e-mail for the show that are
-- not paid yet, newest first, each with the tickets the customer has already bought for the show
-- (CantidadTicket, its paid orders), the show's most tickets a customer may buy, what is left of them,
-- and whether the order still fits (ActualizarDetalleRegistro refuses it when it does not).
CREATE OR REPLACE FUNCTION dbo."CustomerPuedeComprarTickets"("customerEmail" varchar, "functionId" integer)
RETURNS TABLE ("CantidadTicket" integer, "Email" text, "DetalleRegistroId" integer, "FuncionId" integer, "CantidadTickets" integer,
  "CantidadMaximaEntradasUsuario" integer, "CantidadEntradasDisponible" integer, "PuedeComprar" boolean)
LANGUAGE sql STABLE AS $$
  WITH compradas AS (
    SELECT coalesce(sum(d."CantidadTickets"), 0)::integer AS n FROM dbo."DetalleRegistro" d
     WHERE d."Email" = $1 AND d."FuncionID" = $2 AND d."Aprobado")
  SELECT c.n, d."Email", d."ID", d."FuncionID", d."CantidadTickets", f."CantidadMaximaEntradas",
         f."CantidadMaximaEntradas" - c.n, c.n + d."CantidadTickets" <= f."CantidadMaximaEntradas"
    FROM dbo."DetalleRegistro" d JOIN dbo."Funcion" f ON f."ID" = d."FuncionID" CROSS JOIN compradas c
   WHERE d."Email" = $1 AND d."FuncionID" = $2 AND NOT d."Aprobado"
   ORDER BY d."ID" DESC
$$;

-- sp_transaccionesSinRegistro(): the card payments the bank approved for an order (DetalleRegistro) that
-- were never invoiced (no Pago of theirs), oldest first (TransaccioncionesSinDeterminar). The result's
-- NOT NULL text columns come back empty where the transaction left them out.
CREATE OR REPLACE FUNCTION dbo."sp_transaccionesSinRegistro"()
RETURNS TABLE ("ID" integer, "Fecha" timestamp, "NumeroTarjeta" varchar, "Tarjetahabiente" varchar, "Monto" numeric,
  "BankMessage" text, "BankResponseCode" varchar, "CorrelationId" varchar, "Currency" varchar, "ErrorMessages" text,
  "GatewayMessage" text, "MethodType" varchar, "ParsedBankResponseCode" varchar, "ParsedGatewayResponseCode" varchar,
  "ParsedMethodType" varchar, "ParsedTransactionStatus" varchar, "ParsedTransactionType" varchar, "TransactionId" varchar,
  "TransactionStatus" varchar, "TransactionTag" varchar, "TransactionType" varchar, "ValidationStatus" varchar,
  "Codigo" varchar, "DetalleRegistroID" integer, "MerchantID" integer, "telefono" varchar, "StatusID" integer)
LANGUAGE sql STABLE AS $$
  SELECT t."ID", t."Fecha", coalesce(t."NumeroTarjeta", ''), t."Tarjetahabiente", t."Monto", t."BankMessage",
         coalesce(t."BankResponseCode", ''), coalesce(t."CorrelationId", ''), coalesce(t."Currency", ''), t."ErrorMessages",
         coalesce(t."GatewayMessage", ''), coalesce(t."MethodType", ''), coalesce(t."ParsedBankResponseCode", ''),
         coalesce(t."ParsedGatewayResponseCode", ''), coalesce(t."ParsedMethodType", ''), coalesce(t."ParsedTransactionStatus", ''),
         coalesce(t."ParsedTransactionType", ''), coalesce(t."TransactionId", ''), coalesce(t."TransactionStatus", ''),
         coalesce(t."TransactionTag", ''), coalesce(t."TransactionType", ''), coalesce(t."ValidationStatus", ''),
         t."Codigo", t."DetalleRegistroID", coalesce(t."MerchantID", 0), t."telefono", coalesce(t."StatusID", 0)
    FROM dbo."Transaccion" t
   WHERE t."BankMessage" = 'Approved' AND t."DetalleRegistroID" IS NOT NULL
     AND NOT EXISTS (SELECT 1 FROM dbo."Pago" p WHERE p."TransaccionID" = t."ID")
   ORDER BY t."ID"
$$;
