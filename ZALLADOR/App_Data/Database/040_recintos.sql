-- Venues (Montaje/Sala, Distribucion, Zona, Seccion): the status their updates write in the change
-- history (HistorialDeCambios.StatusID 19, Objetos.Status.Modificado and EstatusDato.Valido).
INSERT INTO dbo."Status" ("ID", "Descripcion") VALUES (19, 'Modificado')
ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Status"', 'ID'), (SELECT max("ID") FROM dbo."Status"));
