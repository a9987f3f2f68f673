-- Views of the unicorn database: the settings rows with group and key (read by VEinstellungen).
IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vEinstellungen')
EXEC('
    CREATE VIEW draderel_vEinstellungen
    AS
        SELECT * FROM tEinstellungen WITH (NOLOCK) WHERE cGroup IS NOT NULL AND cKey IS NOT NULL;
');
