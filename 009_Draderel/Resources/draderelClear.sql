-- Removes the view, procedures and trigger of the unicorn database, so the scripts create them
-- anew in their current form.
IF OBJECT_ID('draderel_vEinstellungen', 'V') IS NOT NULL DROP VIEW draderel_vEinstellungen;
IF OBJECT_ID('draderel_spDeleteOldLabels', 'P') IS NOT NULL DROP PROCEDURE draderel_spDeleteOldLabels;
IF OBJECT_ID('draderel_spDeleteOldMonitor', 'P') IS NOT NULL DROP PROCEDURE draderel_spDeleteOldMonitor;
IF OBJECT_ID('trDeleteOnArtikel', 'TR') IS NOT NULL DROP TRIGGER trDeleteOnArtikel;
