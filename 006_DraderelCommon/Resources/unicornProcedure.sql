-- Procedures of the unicorn database: clean-up of printed labels (older than 30 days) and of the
-- monitor samples (older than 7 days).
IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spDeleteOldLabels')
EXEC('
    CREATE PROCEDURE draderel_spDeleteOldLabels
    AS
        DELETE FROM tLabel WHERE dDateTime < DATEADD(DAY, -30, GETDATE()) AND bInProcess = 0;
');

IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spDeleteOldMonitor')
EXEC('
    CREATE PROCEDURE draderel_spDeleteOldMonitor
    AS
        DELETE FROM tMonitor WHERE dDatetime < DATEADD(DAY, -7, GETDATE());
');
