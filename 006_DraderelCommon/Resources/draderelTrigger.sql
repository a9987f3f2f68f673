-- Triggers of the unicorn database: deleting an article row removes its variants, mappings and
-- descriptions of the same shop (as in release 2.1.0.22).
IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'trDeleteOnArtikel')
EXEC('
    CREATE TRIGGER trDeleteOnArtikel ON tArtikel
    FOR DELETE
    AS
        DELETE tArtikel FROM tArtikel INNER JOIN deleted ON tArtikel.kWawiArtId = deleted.kWawiArtId AND tArtikel.kShopId = deleted.kShopId AND tArtikel.cType <> deleted.cType WHERE deleted.cType = ''Artikel''
        DELETE tMapping FROM tMapping INNER JOIN deleted ON tMapping.kArtId = deleted.kWawiArtId AND tMapping.kShopId = deleted.kShopId WHERE deleted.cType = ''Artikel''
        DELETE tArtikelbeschreibung FROM tArtikelbeschreibung INNER JOIN deleted ON tArtikelbeschreibung.kWawiArtId = deleted.kWawiArtId AND tArtikelbeschreibung.kShopId = deleted.kShopId WHERE deleted.cType = ''Artikel''
        DELETE tVariant FROM tVariant INNER JOIN deleted ON tVariant.kWawiArtId = deleted.kWawiArtId AND tVariant.kShopId = deleted.kShopId WHERE deleted.cType = ''Artikel''
');
