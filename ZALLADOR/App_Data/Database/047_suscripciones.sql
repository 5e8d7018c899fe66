-- Subscriptions (Montaje/Suscripcion): the status that Agregar and AgregarGruposuscripcion write in
-- the change history of an insertion (HistorialDeCambios.StatusID 18, Enumeracion.Status.Creado).
INSERT INTO dbo."Status" ("ID", "Descripcion") VALUES (18, 'Creado') ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Status"', 'ID'), (SELECT max("ID") FROM dbo."Status"));
