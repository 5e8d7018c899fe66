-- ZALLADOR: the rows that Servicios/Montaje/SgbTransaccionSkin.svc.cs writes by fixed ID when it records
-- a payment through the Luka gateway: the online order's status (CompraCanal), the merchants
-- (ObtenerMerchant: payeezy 1, paypal 7, bluesnap 8, any other 9) and the payment types (total, promotion).
INSERT INTO dbo."Status" ("ID", "Descripcion") VALUES (5, 'Orden Online Completada') ON CONFLICT ("ID") DO NOTHING;
INSERT INTO dbo."Merchant" ("ID") VALUES (1), (7), (8), (9) ON CONFLICT ("ID") DO NOTHING;
INSERT INTO dbo."TipoPago" ("ID", "StatusID", "Nombre", "NombreEspanol") VALUES
  (1, 1, 'Total payment', 'Pago total'), (4, 1, 'Promotion discount', 'Monto descuento promoción')
ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Status"', 'ID'), (SELECT max("ID") FROM dbo."Status"));
SELECT setval(pg_get_serial_sequence('dbo."Merchant"', 'ID'), (SELECT max("ID") FROM dbo."Merchant"));
SELECT setval(pg_get_serial_sequence('dbo."TipoPago"', 'ID'), (SELECT max("ID") FROM dbo."TipoPago"));
