-- ZALLADOR: the reference data that the seat-map services (Servicios/Montaje/Mapa.cs, route Montaje/Mapa)
-- name. Mapa/test1 files a map's background image (imagen "referencial") under image type 1.
INSERT INTO dbo."TipoImagen" ("ID", "Nombre", "Description") VALUES (1, 'Referencial', 'Imagen referencial de un mapa')
ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."TipoImagen"', 'ID'), (SELECT max("ID") FROM dbo."TipoImagen"));
