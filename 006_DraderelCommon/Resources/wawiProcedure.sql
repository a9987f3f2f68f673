-- Procedures of the add-on in the Wawi database: the change queue (read through one view per type) and marking articles and
-- categories of a shop as transferred. Deadlocks (error 1205) are retried up to five times.
IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_tChangeCache')
EXEC('
    CREATE TABLE draderel_tChangeCache (
        kId INT IDENTITY(1,1) PRIMARY KEY,
        kWawiId INT NULL,
        cStatus VARCHAR(10) NULL,
        cType VARCHAR(50) NULL,
        cProperty VARCHAR(50) NULL,
        dChangedDate DATETIME NOT NULL DEFAULT GETDATE())
');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vArtikel')
EXEC('CREATE VIEW draderel_vArtikel AS SELECT kId, kWawiId, cStatus, dChangedDate FROM draderel_tChangeCache WHERE cType = ''Artikel'';');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vArtikelQuick')
EXEC('CREATE VIEW draderel_vArtikelQuick AS SELECT kId, kWawiId, cStatus, dChangedDate FROM draderel_tChangeCache WHERE cType = ''ArtikelQuick'';');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vKategorie')
EXEC('CREATE VIEW draderel_vKategorie AS SELECT kId, kWawiId, cStatus, dChangedDate FROM draderel_tChangeCache WHERE cType = ''Kategorie'';');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vVersand')
EXEC('CREATE VIEW draderel_vVersand AS SELECT kId, kWawiId, cStatus, dChangedDate FROM draderel_tChangeCache WHERE cType = ''Versand'';');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spAddChangedWithRetry')
EXEC('
    CREATE PROCEDURE draderel_spAddChangedWithRetry @cStatus VARCHAR(10), @cType VARCHAR(50), @kWawiId INT
    AS
    BEGIN
        SET NOCOUNT ON
        DECLARE @nTry INT = 0
        WHILE @nTry < 5
        BEGIN
            BEGIN TRY
                IF NOT EXISTS (SELECT 1 FROM draderel_tChangeCache WHERE kWawiId = @kWawiId AND cType = @cType AND cStatus = @cStatus)
                    INSERT INTO draderel_tChangeCache (kWawiId, cStatus, cType, dChangedDate) VALUES (@kWawiId, @cStatus, @cType, GETDATE())
                RETURN;
            END TRY
            BEGIN CATCH
                SET @nTry = @nTry + 1;
                IF ERROR_NUMBER() <> 1205 OR @nTry = 5
                BEGIN
                    THROW;
                END
            END CATCH
        END
    END
');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spFinishMultiWithRetry')
EXEC('
    CREATE PROCEDURE draderel_spFinishMultiWithRetry @kWawiIdList VARCHAR(MAX), @kShopId INT
    AS
    BEGIN
        SET NOCOUNT ON
        DECLARE @nTry INT = 0
        WHILE @nTry < 5
        BEGIN
            BEGIN TRY
                UPDATE tArtikelShop SET cInet = ''N'', nAktion = 0
                WHERE kShop = @kShopId AND kArtikel IN (SELECT kId FROM draderel_fSplitIds(@kWawiIdList))
                RETURN;
            END TRY
            BEGIN CATCH
                SET @nTry = @nTry + 1;
                IF ERROR_NUMBER() <> 1205 OR @nTry = 5
                BEGIN
                    THROW;
                END
            END CATCH
        END
    END
');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spFinishMultiKatWithRetry')
EXEC('
    CREATE PROCEDURE draderel_spFinishMultiKatWithRetry @kWawiIdList VARCHAR(MAX), @kShopId INT
    AS
    BEGIN
        SET NOCOUNT ON
        DECLARE @nTry INT = 0
        WHILE @nTry < 5
        BEGIN
            BEGIN TRY
                UPDATE tKategorieShop SET cInet = ''N''
                WHERE kShop = @kShopId AND kKategorie IN (SELECT kId FROM draderel_fSplitIds(@kWawiIdList))
                RETURN;
            END TRY
            BEGIN CATCH
                SET @nTry = @nTry + 1;
                IF ERROR_NUMBER() <> 1205 OR @nTry = 5
                BEGIN
                    THROW;
                END
            END CATCH
        END
    END
');
