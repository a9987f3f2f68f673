-- Functions of the add-on in the Wawi database. The script runs as one batch, so every CREATE is
-- wrapped in EXEC behind an existence check.
IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_fSplitIds')
EXEC('
    CREATE FUNCTION draderel_fSplitIds (@cList VARCHAR(MAX))
    RETURNS @ids TABLE (kId INT)
    AS
    BEGIN
        DECLARE @nPos INT
        DECLARE @cItem VARCHAR(50)
        SET @cList = ISNULL(@cList, '''') + '',''
        WHILE LEN(@cList) > 0
        BEGIN
            SET @nPos = CHARINDEX('','', @cList)
            SET @cItem = LTRIM(RTRIM(LEFT(@cList, @nPos - 1)))
            IF @cItem <> '''' INSERT INTO @ids (kId) VALUES (CAST(@cItem AS INT))
            SET @cList = SUBSTRING(@cList, @nPos + 1, LEN(@cList))
        END
        RETURN
    END
');
