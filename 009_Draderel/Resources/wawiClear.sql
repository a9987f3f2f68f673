-- Removes the add-on's views, procedures and functions from the Wawi database, so the scripts
-- create them anew in their current form. The change cache table keeps its rows.
IF OBJECT_ID('draderel_vExistingArtikel', 'V') IS NOT NULL DROP VIEW draderel_vExistingArtikel;
IF OBJECT_ID('draderel_vExistingShopArtikel', 'V') IS NOT NULL DROP VIEW draderel_vExistingShopArtikel;
IF OBJECT_ID('draderel_vUnicornLagerbestandEx', 'V') IS NOT NULL DROP VIEW draderel_vUnicornLagerbestandEx;
IF OBJECT_ID('draderel_vUnicornArtikelShop', 'V') IS NOT NULL DROP VIEW draderel_vUnicornArtikelShop;
IF OBJECT_ID('draderel_vUnicornShop', 'V') IS NOT NULL DROP VIEW draderel_vUnicornShop;
IF OBJECT_ID('draderel_spAddChangedWithRetry', 'P') IS NOT NULL DROP PROCEDURE draderel_spAddChangedWithRetry;
IF OBJECT_ID('draderel_spFinishMultiWithRetry', 'P') IS NOT NULL DROP PROCEDURE draderel_spFinishMultiWithRetry;
IF OBJECT_ID('draderel_spFinishMultiKatWithRetry', 'P') IS NOT NULL DROP PROCEDURE draderel_spFinishMultiKatWithRetry;
IF OBJECT_ID('draderel_fSplitIds') IS NOT NULL DROP FUNCTION draderel_fSplitIds;
