-- Triggers of the add-on in the Wawi database. Changed articles are found through
-- tArtikelShop.cInet, so no general trigger is needed; the shipping trigger draderel_trVersand is
-- created only in logistics databases (by the program itself).
SELECT 1;
