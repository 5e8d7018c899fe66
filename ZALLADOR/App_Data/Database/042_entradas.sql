-- Promo codes (Servicios/Montaje/SgbPromoCode): the status that the change history
-- (DemonioHandler.HistoriaDeCambios) records with each changed field, EstatusDato.Valido.
INSERT INTO dbo."Status" ("ID", "Descripcion") VALUES (19, 'Valido') ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Status"', 'ID'), (SELECT max("ID") FROM dbo."Status"));
