-- ZALLADOR: what the seat-map pages (Pages/FrameWebSeats*, mapasWep*, FrameMapasWeb, Colony, Selvotor,
-- valvivelCenter, FrameWebDisponible) need of the database, after the convention at the head of 020_funciones.sql.
SET check_function_bodies = off;

-- sp_ObtenerDisponibidadSeccion(funcionid): each section of show funcionid with what its availability on sale now
-- (the one EtapaActiva picks) has left; FrameWebSeats and FrameWebSeatsGroup check a reservation's quantities by it.
CREATE FUNCTION dbo."sp_ObtenerDisponibidadSeccion"("funcionid" integer)
RETURNS TABLE ("Disponible" integer, "Id" integer) LANGUAGE sql STABLE AS $$
  SELECT d."CantidadDisponible", d."SeccionID" FROM dbo."Disponibilidad" d
  WHERE d."FuncionID" = $1 AND d."ID" = (SELECT e."ID" FROM dbo."EtapaActiva"($1, d."SeccionID") e)
  ORDER BY d."SeccionID"
$$;

-- The web sales channels that the pages reserve through (the Canal each one names in ReservarPuesto, and web.config's
-- canalUsuario/canalPassword that FrameWebDisponible and FrameMapasWeb read); without them ValidarCanal finds nothing
-- and DemonioHandler reserves, updates and cancels nothing.
INSERT INTO dbo."Canal" ("StatusID", "Ente", "Usuario", "Password") VALUES
  (1, 'FrameWebSeats', '<canal-user>', dbo."ObtenerClave"('<canal-password>')),
  (1, 'FrameWebSeatsGroup', 'rennemex', dbo."ObtenerClave"('<canal-password>')),
  (1, 'mapasWep', 'YOUR_CHANNEL_USER', dbo."ObtenerClave"('YOUR_CHANNEL_PASSWORD')),
  (1, 'mapasWep2', 'WEB_CHANNEL_USER', dbo."ObtenerClave"('WEB_CHANNEL_PASSWORD')),
  (1, 'mapasWepTemp', 'rennemex', dbo."ObtenerClave"('CHANNEL_PASSWORD')),
  (1, 'Colony', 'USUARIO_CANAL_PLACEHOLDER', dbo."ObtenerClave"('PASSWORD_CANAL_PLACEHOLDER')),
  (1, 'Selvotor', 'CHANNEL_USER', dbo."ObtenerClave"('CHANNEL_PASSWORD')),
  (1, 'valvivelCenter', 'webchannel', dbo."ObtenerClave"('CHANNEL_PASSWORD_PLACEHOLDER')),
  (1, 'FrameMapasWeb', 'sample-web-user', dbo."ObtenerClave"('<password>')),
  (1, 'Web', 'web', dbo."ObtenerClave"('web'));
