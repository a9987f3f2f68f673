-- Views of the add-on in the Wawi database: the shops that belong to the add-on (API key
-- 'draderel'), their articles and stock, and the articles already listed.
IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornShop')
EXEC('
    CREATE VIEW draderel_vUnicornShop
    AS
        SELECT kShop, cName FROM tShop WHERE cAPIKey = ''draderel'';
');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornArtikelShop')
EXEC('
    CREATE VIEW draderel_vUnicornArtikelShop
    AS
        SELECT tArtikelShop.kArtikel AS kArtikel, tArtikel.cArtNr AS cArtNr, tArtikelShop.kShop AS kShop
        FROM tArtikelShop
        INNER JOIN draderel_vUnicornShop ON tArtikelShop.kShop = draderel_vUnicornShop.kShop
        INNER JOIN tArtikel ON tArtikel.kArtikel = tArtikelShop.kArtikel;
');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornLagerbestandEx')
EXEC('
    CREATE VIEW draderel_vUnicornLagerbestandEx
    AS
        SELECT draderel_vUnicornArtikelShop.kArtikel AS kArtikel, tArtikel.kVaterArtikel AS kVaterArtikel,
               draderel_vUnicornArtikelShop.cArtNr AS cArtNr, draderel_vUnicornArtikelShop.kShop AS kShop,
               vLagerbestandEx.fVerfuegbar AS fVerfuegbar, tArtikel.cLagerAktiv AS cLagerAktiv,
               tArtikel.cLagerKleinerNull AS cLagerKleinerNull
        FROM vLagerbestandEx
        INNER JOIN draderel_vUnicornArtikelShop ON draderel_vUnicornArtikelShop.kArtikel = vLagerbestandEx.kArtikel
        INNER JOIN tArtikel ON tArtikel.kArtikel = draderel_vUnicornArtikelShop.kArtikel;
');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vExistingShopArtikel')
EXEC('
    CREATE VIEW draderel_vExistingShopArtikel
    AS
        SELECT kArtikel AS kWawiId, kShop FROM draderel_vUnicornArtikelShop;
');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vExistingArtikel')
EXEC('
    CREATE VIEW draderel_vExistingArtikel
    AS
        SELECT DISTINCT kArtikel AS kWawiId FROM draderel_vUnicornArtikelShop;
');
