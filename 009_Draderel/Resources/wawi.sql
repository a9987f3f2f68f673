-- Base script of the add-on in the Wawi database, run before the functions, views, procedures and
-- triggers; those scripts create every object themselves, so nothing is left to set up here.
SELECT 1;
