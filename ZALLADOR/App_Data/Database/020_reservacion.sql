-- Reservations (Model/DemonioHandler): the ticket and record statuses the code writes, and the two
-- table-valued functions it calls (DatabaseDataContext.ValidarCanal, DatabaseDataContext.EtapaActiva).
INSERT INTO dbo."Status" ("ID", "Descripcion") VALUES
  (1, 'Activo'), (4, 'Vendido'), (7, 'Protegido'), (8, 'Reservado'), (10, 'Devuelto'), (13, 'Retiro'),
  (20, 'Eliminado')
ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Status"', 'ID'), (SELECT max("ID") FROM dbo."Status"));

-- The active sales channels with this user and password (stored as ObtenerClave gives it, as
-- SgbSubdominio.svc.cs stores a new channel's).
CREATE OR REPLACE FUNCTION dbo."ValidarCanal"("Usuario" text, "Password" text)
RETURNS TABLE ("ID" integer) LANGUAGE sql STABLE AS $$
  SELECT c."ID" FROM dbo."Canal" c WHERE c."Usuario" = $1 AND c."Password" = dbo."ObtenerClave"($2) AND c."StatusID" = 1
$$;

-- The availability (stage) of the section in the show whose sale window holds the present UTC time.
CREATE OR REPLACE FUNCTION dbo."EtapaActiva"("funcionID" integer, "seccionID" integer)
RETURNS TABLE ("ID" integer) LANGUAGE sql STABLE AS $$
  SELECT d."ID" FROM dbo."Disponibilidad" d
   WHERE d."FuncionID" = $1 AND d."SeccionID" = $2
     AND d."InicioFechaVenta" <= timezone('UTC', now()) AND d."FinFechaVenta" >= timezone('UTC', now())
   ORDER BY d."InicioFechaVenta", d."ID"
   LIMIT 1
$$;
