-- Removes the view, procedures and trigger of the unicorn database, so the scripts create them
-- anew in their current form.
IF EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vEinstellungen') DROP VIEW draderel_vEinstellungen;
IF EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spDeleteOldLabels') DROP PROCEDURE draderel_spDeleteOldLabels;
IF EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spDeleteOldMonitor') DROP PROCEDURE draderel_spDeleteOldMonitor;
IF EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'trDeleteOnArtikel') DROP TRIGGER trDeleteOnArtikel;
