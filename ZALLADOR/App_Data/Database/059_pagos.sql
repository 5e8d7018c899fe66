-- ZALLADOR: the merchants that the payment frames (Pages/FrameWebPaid*, FramePaidTB) write by fixed ID in a
-- transaction: Payeezy 1, Transbank 3, PayU Chile 4 and USA 5, Authorize.Net (Chase) 6.
INSERT INTO dbo."Merchant" ("ID") VALUES (1), (3), (4), (5), (6) ON CONFLICT ("ID") DO NOTHING;
SELECT setval(pg_get_serial_sequence('dbo."Merchant"', 'ID'), (SELECT max("ID") FROM dbo."Merchant"));
