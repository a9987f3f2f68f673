-- Seed of the SQL Server stand-in (stubs/SqlServer, a stand-in for local runs and tests, not SQL Server):
-- the host Wawi tables and views the program reads, as plain SQLite tables. Columns are read off the table
-- and view classes in 010_DraderelWawiJTL (RegisterColumns): k* int keys, c* text, n* int, f* decimal,
-- d* datetime, b* bit. The key column of a table with an id is INTEGER PRIMARY KEY AUTOINCREMENT, so inserts
-- without a key get one. tBestellung, tKunde, tAdresse, tLaufendeNummern and tKategorieShop have no class
-- here: their columns come from the procedure parameters and callers (Procedures/Wawi.cs, JtlConnector.CheckFlags.cs).
-- Table-valued parameters of Kunde.spKunde*/spAdresse* fill tKunde/tAdresse by column position in this order.
-- Host views are plain tables here; the program's own draderel_* objects are not seeded.
CREATE TABLE IF NOT EXISTS [tArtikel] (
	[kArtikel] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cArtNr] NVARCHAR(255) COLLATE NOCASE,
	[fVKNetto] DECIMAL(25,13),
	[fUVP] DECIMAL(25,13),
	[cAnmerkung] NVARCHAR(255) COLLATE NOCASE,
	[cPreisliste] NVARCHAR(255) COLLATE NOCASE,
	[cAktiv] NVARCHAR(255) COLLATE NOCASE,
	[nLagerbestand] INT,
	[nMindestbestellmaenge] INT,
	[cBarcode] NVARCHAR(255) COLLATE NOCASE,
	[cErloeskonto] NVARCHAR(255) COLLATE NOCASE,
	[cTopArtikel] NVARCHAR(255) COLLATE NOCASE,
	[cInet] NVARCHAR(255) COLLATE NOCASE,
	[cDelInet] NVARCHAR(255) COLLATE NOCASE,
	[fGewicht] DECIMAL(25,13),
	[cNeu] NVARCHAR(255) COLLATE NOCASE,
	[cLagerArtikel] NVARCHAR(255) COLLATE NOCASE,
	[cTeilbar] NVARCHAR(255) COLLATE NOCASE,
	[cLagerAktiv] NVARCHAR(255) COLLATE NOCASE,
	[cLagerKleinerNull] NVARCHAR(255) COLLATE NOCASE,
	[nMidestbestand] INT,
	[fEKNetto] DECIMAL(25,13),
	[fEbayPreis] DECIMAL(25,13),
	[cLagerVariation] NVARCHAR(255) COLLATE NOCASE,
	[nDelete] INT,
	[dMod] DATETIME,
	[fPackeinheit] DECIMAL(25,13),
	[nVPE] INT,
	[fVPEWert] DECIMAL(25,13),
	[cSuchbegriffe] NVARCHAR(255) COLLATE NOCASE,
	[cTaric] NVARCHAR(255) COLLATE NOCASE,
	[cHerkunftsland] NVARCHAR(255) COLLATE NOCASE,
	[kSteuerklasse] INT,
	[dErstelldatum] DATETIME,
	[dErscheinungsdatum] DATETIME,
	[nSort] INT,
	[kVersandklasse] INT,
	[fArtGewicht] DECIMAL(25,13),
	[cHAN] NVARCHAR(255) COLLATE NOCASE,
	[cSerie] NVARCHAR(255) COLLATE NOCASE,
	[cISBN] NVARCHAR(255) COLLATE NOCASE,
	[cUNNummer] NVARCHAR(255) COLLATE NOCASE,
	[cGefahrnr] NVARCHAR(255) COLLATE NOCASE,
	[cASIN] NVARCHAR(255) COLLATE NOCASE,
	[kEigenschaftKombi] INT,
	[kVaterArtikel] INT,
	[nIstVater] INT,
	[nIstMindestbestand] INT,
	[fAbnahmeintervall] DECIMAL(25,13),
	[kStueckliste] INT,
	[cUPC] NVARCHAR(255) COLLATE NOCASE,
	[kWarengruppe] INT,
	[cEPID] NVARCHAR(255) COLLATE NOCASE,
	[nMHD] INT,
	[nCharge] INT,
	[nNichtBestellbar] INT,
	[fAmazonVK] DECIMAL(25,13),
	[nPufferTyp] INT,
	[nPuffer] INT,
	[nProzentualePreisStaffelAktiv] INT,
	[nSeriennummernVerfolgung] INT,
	[kHersteller] INT,
	[kLieferStatus] INT,
	[kMassEinheit] INT,
	[fMassMenge] DECIMAL(25,13),
	[kGrundPreisEinheit] INT,
	[fGrundpreisMenge] DECIMAL(25,13),
	[fBreite] DECIMAL(25,13),
	[fHoehe] DECIMAL(25,13),
	[fLaenge] DECIMAL(25,13),
	[kVPEEinheit] INT,
	[nLiefertageWennAusverkauft] INT,
	[kVerkaufsEinheit] INT,
	[nBearbeitungszeit] INT,
	[dZulaufVerfuegbarAm] DATETIME,
	[nAutomatischeLiefertageberechnung] INT,
	[fLetzterEK] DECIMAL(25,13),
	[dLetzterEK] DATETIME,
	[kBenutzerLetzteAenderung] INT,
	[nZulaufVerfuegbarMenge] INT,
	[dNeuImSortiment] DATETIME,
	[nEbayAbgleich] INT,
	[cAmazonFNSKU] NVARCHAR(255) COLLATE NOCASE,
	[kZustand] INT,
	[cJfpid] NVARCHAR(255) COLLATE NOCASE,
	[nPaketlaufzeitMin] INT,
	[nPaketlaufzeitMax] INT
);
CREATE TABLE IF NOT EXISTS [tArtikelAttribut] (
	[kArtikelAttribut] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kArtikel] INT,
	[kAttribut] INT,
	[kShop] INT
);
CREATE TABLE IF NOT EXISTS [tArtikelAttributSprache] (
	[kArtikelAttribut] INT,
	[kSprache] INT,
	[cWertVarchar] NVARCHAR(255) COLLATE NOCASE,
	[nWertInt] INT,
	[fWertDecimal] DECIMAL(25,13),
	[dWertDateTime] DATETIME
);
CREATE TABLE IF NOT EXISTS [tArtikelBeschreibung] (
	[kArtikel] INT,
	[kSprache] INT,
	[kPlattform] INT,
	[kShop] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cBeschreibung] NVARCHAR(255) COLLATE NOCASE,
	[cKurzBeschreibung] NVARCHAR(255) COLLATE NOCASE,
	[cUrlPfad] NVARCHAR(255) COLLATE NOCASE,
	[cTitleTag] NVARCHAR(255) COLLATE NOCASE,
	[cMetaKeywords] NVARCHAR(255) COLLATE NOCASE,
	[cMetaDescription] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tArtikelbildPlattform] (
	[kArtikelbildPlattform] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kBild] INT,
	[kArtikel] INT,
	[kPlattform] INT,
	[kShop] INT,
	[nNr] INT,
	[nInet] INT,
	[kEbayUser] INT,
	[cBildname] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tArtikelShop] (
	[kArtikel] INT,
	[kShop] INT,
	[cInet] NVARCHAR(255) COLLATE NOCASE,
	[cDelInet] NVARCHAR(255) COLLATE NOCASE,
	[nAktion] INT,
	[nInBearbeitung] INT
);
CREATE TABLE IF NOT EXISTS [tAttribut] (
	[kAttribut] INTEGER PRIMARY KEY AUTOINCREMENT,
	[nIstMehrsprachig] INT,
	[nIstFreifeld] INT,
	[nSortierung] INT,
	[cBeschreibung] NVARCHAR(255) COLLATE NOCASE,
	[nBezugstyp] INT,
	[nAusgabeweg] INT,
	[nIstStandard] INT,
	[kFeldTyp] INT,
	[cRegEx] NVARCHAR(255) COLLATE NOCASE,
	[cGruppeName] NVARCHAR(255) COLLATE NOCASE,
	[nReadOnly] INT
);
CREATE TABLE IF NOT EXISTS [tAttributShop] (
	[kAttribut] INT,
	[kShop] INT
);
CREATE TABLE IF NOT EXISTS [tAttributSprache] (
	[kAttribut] INT,
	[kSprache] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cWertListe] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tbenutzer] (
	[kBenutzer] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cLogin] NVARCHAR(255) COLLATE NOCASE,
	[cPasswort] NVARCHAR(255) COLLATE NOCASE,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[kFirma] INT,
	[cTel] NVARCHAR(255) COLLATE NOCASE,
	[cEMail] NVARCHAR(255) COLLATE NOCASE,
	[cAbteilung] NVARCHAR(255) COLLATE NOCASE,
	[cFax] NVARCHAR(255) COLLATE NOCASE,
	[cMobil] NVARCHAR(255) COLLATE NOCASE,
	[cHinweis] NVARCHAR(255) COLLATE NOCASE,
	[iSalt] INT
);
CREATE TABLE IF NOT EXISTS [tbenutzerrechte] (
	[kBenutzerRechte] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kBenutzer] INT,
	[nRechte] INT
);
CREATE TABLE IF NOT EXISTS [tbestelleigenschaft] (
	[kBestellEigenschaft] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kEigenschaftWert] INT,
	[kBestellPos] INT,
	[kArtikel] INT,
	[fNettoPreis] DECIMAL(25,13),
	[cWert] NVARCHAR(255) COLLATE NOCASE,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[kEigenschaft] INT
);
CREATE TABLE IF NOT EXISTS [tbestellpos] (
	[kBestellPos] INTEGER PRIMARY KEY AUTOINCREMENT,
	[tArtikel_kArtikel] INT,
	[tBestellung_kBestellung] INT,
	[fVKPreis] DECIMAL(25,13),
	[fMwSt] DECIMAL(25,13),
	[nAnzahl] INT,
	[fRabatt] DECIMAL(25,13),
	[cString] NVARCHAR(255) COLLATE NOCASE,
	[fVKNetto] DECIMAL(25,13),
	[cArtNr] NVARCHAR(255) COLLATE NOCASE,
	[nType] INT,
	[cHinweis] NVARCHAR(255) COLLATE NOCASE,
	[nHatUpload] INT,
	[cUnique] NVARCHAR(255) COLLATE NOCASE,
	[kKonfigitem] INT,
	[nDropshipping] INT,
	[fEKNetto] DECIMAL(25,13),
	[cOrderItemId] NVARCHAR(255) COLLATE NOCASE,
	[cItemID] NVARCHAR(255) COLLATE NOCASE,
	[cTransactionID] NVARCHAR(255) COLLATE NOCASE,
	[kAmazonBestellungPos] INT,
	[nSort] INT,
	[kBestellStueckliste] INT,
	[cStringStandard] NVARCHAR(255) COLLATE NOCASE,
	[cEinheit] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [teinstellungen] (
	[kEinstellungen] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cKopfPic] NVARCHAR(255) COLLATE NOCASE,
	[cDrucker] NVARCHAR(255) COLLATE NOCASE,
	[fMwSt] DECIMAL(25,13),
	[nZahlungsziel] INT,
	[cFax] NVARCHAR(255) COLLATE NOCASE,
	[cLagerbestand] NVARCHAR(255) COLLATE NOCASE,
	[cLootSize] NVARCHAR(255) COLLATE NOCASE,
	[cLagerKleinerNull] NVARCHAR(255) COLLATE NOCASE,
	[cFaxParam] NVARCHAR(255) COLLATE NOCASE,
	[cRechnung2x] NVARCHAR(255) COLLATE NOCASE,
	[cRechnungsDrucker] NVARCHAR(255) COLLATE NOCASE,
	[cUSt] NVARCHAR(255) COLLATE NOCASE,
	[cEtikettDrucker] NVARCHAR(255) COLLATE NOCASE,
	[nRunden] INT,
	[nLog] INT,
	[cLogPfad] NVARCHAR(255) COLLATE NOCASE,
	[cLieferschein2x] NVARCHAR(255) COLLATE NOCASE,
	[nLagerAnzahl] INT,
	[cBeschreibung] NVARCHAR(255) COLLATE NOCASE,
	[nAuftragAendern] INT,
	[nSNAbfragen] INT
);
CREATE TABLE IF NOT EXISTS [tFirmaUStIdNr] (
	[kFirmaUStIdNr] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kFirma] INT,
	[cLandISO] NVARCHAR(255) COLLATE NOCASE,
	[cUStId] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tHintergrundDienst] (
	[nSek] INT,
	[nKeinShop] INT,
	[nKundenupdate] INT,
	[nAktiv] INT,
	[nReDrucken] INT,
	[nWebshopAuftrag] INT,
	[nKeinEbay] INT,
	[nEbaySmall] INT,
	[nEbayAuftrag] INT,
	[nKeinAmazon] INT,
	[nAmazonAuftrag] INT,
	[nEbayBestand] INT,
	[nWaehrung] INT,
	[nRepricer] INT,
	[nRetourenErstellen] INT,
	[nUpdateBilderBeschreibung] INT,
	[nKeinFulfillment] INT,
	[nKeinZahlungsabgleich] INT
);
CREATE TABLE IF NOT EXISTS [tOptions] (
	[cKey] NVARCHAR(255) COLLATE NOCASE,
	[cValue] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tPreisDetail] (
	[kPreis] INT,
	[nAnzahlAb] INT,
	[fNettoPreis] DECIMAL(25,13),
	[fProzent] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [tPreis] (
	[kPreis] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kArtikel] INT,
	[kKundenGruppe] INT,
	[kShop] INT,
	[kKunde] INT
);
CREATE TABLE IF NOT EXISTS [tQueue] (
	[kShop] INT,
	[kPlattform] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[kWert] INT,
	[nAction] INT,
	[kOption1] INT,
	[kOption2] INT,
	[nInBearbeitung] INT
);
CREATE TABLE IF NOT EXISTS [trechnungsadresse] (
	[kRechnungsAdresse] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kKunde] INT,
	[cFirma] NVARCHAR(255) COLLATE NOCASE,
	[cAnrede] NVARCHAR(255) COLLATE NOCASE,
	[cTitel] NVARCHAR(255) COLLATE NOCASE,
	[cVorname] NVARCHAR(255) COLLATE NOCASE,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cStrasse] NVARCHAR(255) COLLATE NOCASE,
	[cPLZ] NVARCHAR(255) COLLATE NOCASE,
	[cOrt] NVARCHAR(255) COLLATE NOCASE,
	[cLand] NVARCHAR(255) COLLATE NOCASE,
	[cTel] NVARCHAR(255) COLLATE NOCASE,
	[cZusatz] NVARCHAR(255) COLLATE NOCASE,
	[cAdressZusatz] NVARCHAR(255) COLLATE NOCASE,
	[cPostID] NVARCHAR(255) COLLATE NOCASE,
	[cMobil] NVARCHAR(255) COLLATE NOCASE,
	[cMail] NVARCHAR(255) COLLATE NOCASE,
	[cFax] NVARCHAR(255) COLLATE NOCASE,
	[cBundesland] NVARCHAR(255) COLLATE NOCASE,
	[cISO] NVARCHAR(255) COLLATE NOCASE,
	[cKundenNr] NVARCHAR(255) COLLATE NOCASE,
	[cZHaenden] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tReserviert] (
	[kArtikel] INT,
	[fAnzahl] DECIMAL(25,13),
	[kKey] INT,
	[kPlattform] INT,
	[kBestellung] INT,
	[fBestandReserviert] DECIMAL(25,13),
	[fBestandReserviertEigen] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [tShop] (
	[kShop] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cAPIKey] NVARCHAR(255) COLLATE NOCASE,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cServerWeb] NVARCHAR(255) COLLATE NOCASE,
	[cBenutzerWeb] NVARCHAR(255) COLLATE NOCASE,
	[cPasswortWeb] NVARCHAR(255) COLLATE NOCASE,
	[nHttpPut] INT,
	[nShopAuftragsNr] INT,
	[nGesperrt] INT,
	[kFirma] INT,
	[nAngebot] INT,
	[kKategorie] INT,
	[nTyp] INT,
	[kAlterShop] INT
);
CREATE TABLE IF NOT EXISTS [tversandart] (
	[kVersandArt] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[fPrice] DECIMAL(25,13),
	[cAktiv] NVARCHAR(255) COLLATE NOCASE,
	[cInet] NVARCHAR(255) COLLATE NOCASE,
	[cZahlungsInfo] NVARCHAR(255) COLLATE NOCASE,
	[fMwSt] DECIMAL(25,13),
	[cDruckText] NVARCHAR(255) COLLATE NOCASE,
	[fVKFreiAB] DECIMAL(25,13),
	[cAuftragsText] NVARCHAR(255) COLLATE NOCASE,
	[fZusatzGewicht] DECIMAL(25,13),
	[nEigeneVersandart] INT,
	[kMainVersandart] INT,
	[nVerwiegePflicht] INT,
	[nTrackingIDEingabePflicht] INT,
	[nExpress] INT,
	[cTrackingIDRegex] NVARCHAR(255) COLLATE NOCASE,
	[nTrackingIDVon] INT,
	[nTrackingIDBis] INT,
	[nPrioritaet] INT,
	[nEtikettenDrucken] INT,
	[nEtikettenStartRueckfrage] INT,
	[kEtikettenFormular] INT,
	[nVersandMailSenden] INT,
	[nVersandSchnittstelle] INT,
	[cTrackingUrlTemplate] NVARCHAR(255) COLLATE NOCASE,
	[cAmazonCarrierCode] NVARCHAR(255) COLLATE NOCASE,
	[cEbayCarrierCode] NVARCHAR(255) COLLATE NOCASE,
	[kVersanddatenExportVorlage] INT,
	[kVersanddatenImportVorlage] INT,
	[nAmazonPrime] INT,
	[nVersanddienstleister] INT
);
CREATE TABLE IF NOT EXISTS [vLagerbestandEx] (
	[kArtikel] INT,
	[fLagerbestand] DECIMAL(25,13),
	[fVerfuegbar] DECIMAL(25,13),
	[fReserviert] DECIMAL(25,13),
	[fVerfuegbarGesperrt] DECIMAL(25,13),
	[fZulauf] DECIMAL(25,13),
	[fAufEinkaufsliste] DECIMAL(25,13),
	[dLieferdatum] DATETIME,
	[fEigenerBestand] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [vLagerbestandProLager] (
	[kArtikel] INT,
	[fBestand] DECIMAL(25,13),
	[kWarenlager] INT
);
CREATE TABLE IF NOT EXISTS [vLieferscheinPosDetail] (
	[kLieferschein] INT,
	[kLieferscheinPos] INT,
	[fAnzahl] DECIMAL(25,13),
	[kWarenlager] INT,
	[cWarenlagerName] NVARCHAR(255) COLLATE NOCASE,
	[cWarenlagerplatzName] NVARCHAR(255) COLLATE NOCASE,
	[cCharge] NVARCHAR(255) COLLATE NOCASE,
	[dMHD] DATETIME
);
CREATE TABLE IF NOT EXISTS [vStandardArtikel] (
	[kArtikel] INT,
	[cArtNr] NVARCHAR(255) COLLATE NOCASE,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cAktiv] NVARCHAR(255) COLLATE NOCASE,
	[cBarcode] NVARCHAR(255) COLLATE NOCASE,
	[fEKNetto] DECIMAL(25,13),
	[cHersteller] NVARCHAR(255) COLLATE NOCASE,
	[dErscheinungsdatum] DATETIME,
	[kVaterArtikel] INT,
	[cLagerAktiv] NVARCHAR(255) COLLATE NOCASE,
	[cLagerKleinerNull] NVARCHAR(255) COLLATE NOCASE,
	[cHAN] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tArtikelSichtbarkeit] (
	[kArtikel] INT,
	[kKundenGruppe] INT,
	[kShop] INT
);
CREATE TABLE IF NOT EXISTS [tfirma] (
	[kFirma] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cUnternehmer] NVARCHAR(255) COLLATE NOCASE,
	[cStrasse] NVARCHAR(255) COLLATE NOCASE,
	[cPLZ] NVARCHAR(255) COLLATE NOCASE,
	[cOrt] NVARCHAR(255) COLLATE NOCASE,
	[cLand] NVARCHAR(255) COLLATE NOCASE,
	[cTel] NVARCHAR(255) COLLATE NOCASE,
	[cFax] NVARCHAR(255) COLLATE NOCASE,
	[cEMail] NVARCHAR(255) COLLATE NOCASE,
	[cWWW] NVARCHAR(255) COLLATE NOCASE,
	[cBLZ] NVARCHAR(255) COLLATE NOCASE,
	[cKontoNr] NVARCHAR(255) COLLATE NOCASE,
	[cBank] NVARCHAR(255) COLLATE NOCASE,
	[cUSTID] NVARCHAR(255) COLLATE NOCASE,
	[cSteuerNr] NVARCHAR(255) COLLATE NOCASE,
	[cInet] NVARCHAR(255) COLLATE NOCASE,
	[cIntrashipKdNr] NVARCHAR(255) COLLATE NOCASE,
	[cUPSKdNr] NVARCHAR(255) COLLATE NOCASE,
	[cIBAN] NVARCHAR(255) COLLATE NOCASE,
	[cBIC] NVARCHAR(255) COLLATE NOCASE,
	[cKopfGrafik] NVARCHAR(255) COLLATE NOCASE,
	[cFusszeile] NVARCHAR(255) COLLATE NOCASE,
	[cKontoInhaber] NVARCHAR(255) COLLATE NOCASE,
	[cAktiv] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tLieferschein] (
	[kLieferschein] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kBestellung] INT,
	[kBenutzer] INT,
	[cLieferscheinNr] NVARCHAR(255) COLLATE NOCASE,
	[cHinweis] NVARCHAR(255) COLLATE NOCASE,
	[dMailVersand] DATETIME,
	[dErstellt] DATETIME,
	[dGedruckt] DATETIME,
	[nFulfillment] INT,
	[kLieferantenBestellung] INT
);
CREATE TABLE IF NOT EXISTS [tMandant] (
	[kMandant] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cDB] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tMedienDatei] (
	[kMedienDatei] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kArtikel] INT,
	[cPfad] NVARCHAR(255) COLLATE NOCASE,
	[cURL] NVARCHAR(255) COLLATE NOCASE,
	[cKategorie] NVARCHAR(255) COLLATE NOCASE,
	[cTyp] NVARCHAR(255) COLLATE NOCASE,
	[nSort] INT
);
CREATE TABLE IF NOT EXISTS [tMedienDateiShop] (
	[kMedienDatei] INT,
	[kShop] INT,
	[cInet] NVARCHAR(255) COLLATE NOCASE,
	[cDelInet] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tMedienDateiSprache] (
	[kMedienDatei] INT,
	[kSprache] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cBeschreibung] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tBestellung] (
	[kBestellung] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kRechnung] INT,
	[kBenutzer] INT,
	[kAdresse] INT,
	[kText] INT,
	[kKunde] INT,
	[cBestellNr] NVARCHAR(255) COLLATE NOCASE,
	[cType] NVARCHAR(255) COLLATE NOCASE,
	[cAnmerkung] NVARCHAR(255) COLLATE NOCASE,
	[dErstellt] DATETIME,
	[nZahlungsziel] INT,
	[kVersandArt] INT,
	[fVersandBruttoPreis] DECIMAL(25,13),
	[fRabatt] DECIMAL(25,13),
	[kInetBestellung] INT,
	[cVersandInfo] NVARCHAR(255) COLLATE NOCASE,
	[dVersandt] DATETIME,
	[cIdentCode] NVARCHAR(255) COLLATE NOCASE,
	[cBeschreibung] NVARCHAR(255) COLLATE NOCASE,
	[cInet] NVARCHAR(255) COLLATE NOCASE,
	[dLieferdatum] DATETIME,
	[kBestellHinweis] INT,
	[cErloeskonto] NVARCHAR(255) COLLATE NOCASE,
	[cWaehrung] NVARCHAR(255) COLLATE NOCASE,
	[fFaktor] DECIMAL(25,13),
	[kShop] INT,
	[kFirma] INT,
	[kLogistik] INT,
	[nPlatform] INT,
	[kSprache] INT,
	[fGutschein] DECIMAL(25,13),
	[dGedruckt] DATETIME,
	[dMailVersandt] DATETIME,
	[cInetBestellnr] NVARCHAR(255) COLLATE NOCASE,
	[kZahlungsArt] INT,
	[kLieferAdresse] INT,
	[kRechnungsAdresse] INT,
	[nIGL] INT,
	[nUStFrei] INT,
	[cStatus] NVARCHAR(255) COLLATE NOCASE,
	[dVersandMail] DATETIME,
	[dZahlungsMail] DATETIME,
	[cUserName] NVARCHAR(255) COLLATE NOCASE,
	[cVerwendungszweck] NVARCHAR(255) COLLATE NOCASE,
	[fSkonto] DECIMAL(25,13),
	[kColor] INT,
	[nStorno] INT,
	[cModulID] NVARCHAR(255) COLLATE NOCASE,
	[nZahlungsTyp] INT,
	[nHatUpload] INT,
	[fZusatzGewicht] DECIMAL(25,13),
	[nKomplettAusgeliefert] INT,
	[dBezahlt] DATETIME,
	[kSplitBestellung] INT,
	[cPUIZahlungsdaten] NVARCHAR(255) COLLATE NOCASE,
	[nPrio] INT,
	[cVersandlandISO] NVARCHAR(255) COLLATE NOCASE,
	[cUstId] NVARCHAR(255) COLLATE NOCASE,
	[nPremium] INT,
	[kRueckhalteGrund] INT,
	[cJfoid] NVARCHAR(255) COLLATE NOCASE,
	[kFulfillmentLieferant] INT,
	[cKundenauftragsnummer] NVARCHAR(255) COLLATE NOCASE,
	[cAmazonServiceLevel] NVARCHAR(255) COLLATE NOCASE,
	[nIstReadOnly] INT,
	[nIstExterneRechnung] INT,
	[cKampagne] NVARCHAR(255) COLLATE NOCASE,
	[cKampagneParam] NVARCHAR(255) COLLATE NOCASE,
	[cKampagneName] NVARCHAR(255) COLLATE NOCASE,
	[cUserAgent] NVARCHAR(255) COLLATE NOCASE,
	[cReferrer] NVARCHAR(255) COLLATE NOCASE,
	[nMaxLiefertage] INT
);
CREATE TABLE IF NOT EXISTS [tKunde] (
	[kKunde] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cKundenNr] NVARCHAR(255) COLLATE NOCASE,
	[kKundenGruppe] INT,
	[cDebitorennr] NVARCHAR(255) COLLATE NOCASE,
	[cEMail] NVARCHAR(255) COLLATE NOCASE,
	[cFirma] NVARCHAR(255) COLLATE NOCASE,
	[cAnrede] NVARCHAR(255) COLLATE NOCASE,
	[cTitel] NVARCHAR(255) COLLATE NOCASE,
	[cVorname] NVARCHAR(255) COLLATE NOCASE,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cStrasse] NVARCHAR(255) COLLATE NOCASE,
	[cPLZ] NVARCHAR(255) COLLATE NOCASE,
	[cOrt] NVARCHAR(255) COLLATE NOCASE,
	[cLand] NVARCHAR(255) COLLATE NOCASE,
	[cTel] NVARCHAR(255) COLLATE NOCASE,
	[cZusatz] NVARCHAR(255) COLLATE NOCASE,
	[cAdressZusatz] NVARCHAR(255) COLLATE NOCASE,
	[cPostID] NVARCHAR(255) COLLATE NOCASE,
	[cMobil] NVARCHAR(255) COLLATE NOCASE,
	[cFax] NVARCHAR(255) COLLATE NOCASE,
	[cBundesland] NVARCHAR(255) COLLATE NOCASE,
	[cISO] NVARCHAR(255) COLLATE NOCASE,
	[dErstellt] DATETIME
);
CREATE TABLE IF NOT EXISTS [tAdresse] (
	[kAdresse] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kKunde] INT,
	[nStandard] INT,
	[nTyp] INT,
	[cFirma] NVARCHAR(255) COLLATE NOCASE,
	[cAnrede] NVARCHAR(255) COLLATE NOCASE,
	[cTitel] NVARCHAR(255) COLLATE NOCASE,
	[cVorname] NVARCHAR(255) COLLATE NOCASE,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cStrasse] NVARCHAR(255) COLLATE NOCASE,
	[cPLZ] NVARCHAR(255) COLLATE NOCASE,
	[cOrt] NVARCHAR(255) COLLATE NOCASE,
	[cLand] NVARCHAR(255) COLLATE NOCASE,
	[cTel] NVARCHAR(255) COLLATE NOCASE,
	[cZusatz] NVARCHAR(255) COLLATE NOCASE,
	[cAdressZusatz] NVARCHAR(255) COLLATE NOCASE,
	[cPostID] NVARCHAR(255) COLLATE NOCASE,
	[cMobil] NVARCHAR(255) COLLATE NOCASE,
	[cMail] NVARCHAR(255) COLLATE NOCASE,
	[cFax] NVARCHAR(255) COLLATE NOCASE,
	[cBundesland] NVARCHAR(255) COLLATE NOCASE,
	[cISO] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tLaufendeNummern] (
	[kLaufendeNummer] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[kFirma] INT,
	[nNummer] INT,
	[cPrefix] NVARCHAR(255) COLLATE NOCASE,
	[cSuffix] NVARCHAR(255) COLLATE NOCASE,
	[cTable] NVARCHAR(255) COLLATE NOCASE,
	[cColumn] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tKategorieShop] (
	[kKategorie] INT,
	[kShop] INT,
	[cInet] NVARCHAR(255) COLLATE NOCASE,
	[nAktion] INT,
	[nInBearbeitung] INT
);
-- The Wawi's version row (TVersion); the program refuses a Wawi below 0.9.9924.
CREATE TABLE IF NOT EXISTS [tVersion] (
	[cVersion] NVARCHAR(255) COLLATE NOCASE
);
INSERT INTO [tVersion] ([cVersion]) SELECT '1.5.55.0' WHERE NOT EXISTS (SELECT 1 FROM [tVersion]);
-- Categories (TKategorie, TKategorieSprache, TKategorieArtikel) and the languages in use (TSpracheUsed);
-- the host view vStandardKategorie names each category in the standard language.
CREATE TABLE IF NOT EXISTS [tKategorie] (
	[kKategorie] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kOberKategorie] INT DEFAULT 0,
	[nSort] INT DEFAULT 0,
	[cAktiv] NVARCHAR(255) COLLATE NOCASE DEFAULT 'Y'
);
CREATE TABLE IF NOT EXISTS [tKategorieSprache] (
	[kKategorie] INT,
	[kSprache] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cBeschreibung] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tKategorieArtikel] (
	[kKategorieArtikel] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kArtikel] INT,
	[kKategorie] INT
);
CREATE TABLE IF NOT EXISTS [tSpracheUsed] (
	[kSprache] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cNameDeu] NVARCHAR(255) COLLATE NOCASE,
	[cISO] NVARCHAR(255) COLLATE NOCASE,
	[nStandard] INT
);
CREATE VIEW IF NOT EXISTS [vStandardKategorie] AS SELECT k.kKategorie, k.kOberKategorie, k.nSort, k.cAktiv, s.cName
	FROM tKategorie k LEFT JOIN tKategorieSprache s ON s.kKategorie = k.kKategorie
	AND s.kSprache = COALESCE((SELECT kSprache FROM tSpracheUsed WHERE nStandard = 1), 1);
-- Orders (005 TaskSyncBestellung*, 010 AddBestellung): payment, customer and order tables the order import writes;
-- tKunde/tBestellung/tAdresse get the columns their table classes name.
ALTER TABLE [tKunde] ADD COLUMN [kInetKunde] INT;
ALTER TABLE [tKunde] ADD COLUMN [kKundenKategorie] INT;
ALTER TABLE [tKunde] ADD COLUMN [cUSTID] NVARCHAR(255) COLLATE NOCASE;
ALTER TABLE [tKunde] ADD COLUMN [cZHaenden] NVARCHAR(255) COLLATE NOCASE;
ALTER TABLE [tKunde] ADD COLUMN [cSperre] NVARCHAR(255) COLLATE NOCASE;
ALTER TABLE [tKunde] ADD COLUMN [dGeburtstag] NVARCHAR(255);
ALTER TABLE [tKunde] ADD COLUMN [nBuyer] INT;
ALTER TABLE [tKunde] ADD COLUMN [nKreditlimit] INT;
ALTER TABLE [tKunde] ADD COLUMN [nDebitorennr] INT;
ALTER TABLE [tKunde] ADD COLUMN [kZahlungsart] INT;
ALTER TABLE [tKunde] ADD COLUMN [cNewsletter] NVARCHAR(255) COLLATE NOCASE;
ALTER TABLE [tKunde] ADD COLUMN [fRabatt] DECIMAL(25,13);
ALTER TABLE [tKunde] ADD COLUMN [nZahlungsziel] INT;
ALTER TABLE [tKunde] ADD COLUMN [nDrittland] INT;
ALTER TABLE [tKunde] ADD COLUMN [kSprache] INT;
ALTER TABLE [tKunde] ADD COLUMN [cAktiv] NVARCHAR(255) COLLATE NOCASE;
ALTER TABLE [tKunde] ADD COLUMN [nMahnstopp] INT;
ALTER TABLE [tKunde] ADD COLUMN [nMahnrhythmus] INT;
ALTER TABLE [tKunde] ADD COLUMN [cHerkunft] NVARCHAR(255) COLLATE NOCASE;
ALTER TABLE [tKunde] ADD COLUMN [cEbayName] NVARCHAR(255) COLLATE NOCASE;
ALTER TABLE [tBestellung] ADD COLUMN [tRechnung_kRechnung] INT;
ALTER TABLE [tBestellung] ADD COLUMN [tBenutzer_kBenutzer] INT;
ALTER TABLE [tBestellung] ADD COLUMN [tAdresse_kAdresse] INT;
ALTER TABLE [tBestellung] ADD COLUMN [tText_kText] INT;
ALTER TABLE [tBestellung] ADD COLUMN [tKunde_kKunde] INT;
ALTER TABLE [tBestellung] ADD COLUMN [tVersandArt_kVersandArt] INT;
ALTER TABLE [tAdresse] ADD COLUMN [kInetAdresse] INT;
CREATE TABLE IF NOT EXISTS [tZahlungsart] (
	[kZahlungsart] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[nLastschrift] INT,
	[nPrioritaet] INT,
	[nMahnwesenAktiv] INT,
	[nAusliefernVorZahlung] INT
);
CREATE TABLE IF NOT EXISTS [tZahlung] (
	[kZahlung] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kBestellung] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[dDatum] DATETIME,
	[fBetrag] DECIMAL(25,13),
	[kZahlungsart] INT,
	[nAnzahlung] INT,
	[cHinweis] NVARCHAR(255) COLLATE NOCASE,
	[nKeinExport] INT,
	[cSKRManuell] NVARCHAR(255) COLLATE NOCASE,
	[kBenutzer] INT,
	[kZahlungsabgleichUmsatz] INT,
	[nZuweisungstyp] INT,
	[nZahlungstyp] INT,
	[cExternalTransactionId] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tKontodaten] (
	[kKontoDaten] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kKunde] INT,
	[cBankName] NVARCHAR(255) COLLATE NOCASE,
	[cBLZ] NVARCHAR(255) COLLATE NOCASE,
	[cKontoNr] NVARCHAR(255) COLLATE NOCASE,
	[cInhaber] NVARCHAR(255) COLLATE NOCASE,
	[cKartenNr] NVARCHAR(255) COLLATE NOCASE,
	[cGueltigkeit] NVARCHAR(255) COLLATE NOCASE,
	[cCVV] NVARCHAR(255) COLLATE NOCASE,
	[cKartenTyp] NVARCHAR(255) COLLATE NOCASE,
	[cIBAN] NVARCHAR(255) COLLATE NOCASE,
	[cBIC] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tBestellungAttribut] (
	[kBestellungAttribut] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kBestellung] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cValue] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tBestellungAttributKey] (
	[kBestellungAttributKey] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tBestellungColor] (
	[kBestellungColor] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kColor] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tKundenAttribut] (
	[kKundenAttribut] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kKunde] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cValue] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tText] (
	[kText] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cTyp] NVARCHAR(255) COLLATE NOCASE,
	[cAktiv] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tLog] (
	[kLog] INTEGER PRIMARY KEY AUTOINCREMENT,
	[dDatum] DATETIME,
	[nTyp] INT,
	[kKey] INT,
	[cText] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tBestellHinweis] (
	[kBestellHinweis] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cHinweis] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tRueckhalteGrund] (
	[kRueckhalteGrund] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE
);
-- Article sync (005 TaskSyncArtikel): the tables the Wawi article read (TArtikel.UpdateArtikel) looks in; columns
-- from the table classes. German is the standard language, "Endkunden" the standard customer group; taxes:
-- class 1 is the standard class, zone 1 (Germany) charges 19 % on it.
CREATE TABLE IF NOT EXISTS [tSteuerzone] (
	[kSteuerzone] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kFirma] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cISO] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tSteuerzoneLand] (
	[kSteuerzone] INT,
	[cISO] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tSteuersatz] (
	[kSteuersatz] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kSteuerzone] INT,
	[kSteuerklasse] INT,
	[fSteuersatz] DECIMAL(25,13),
	[nPrio] INT
);
CREATE TABLE IF NOT EXISTS [tSteuerklasse] (
	[kSteuerklasse] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[nStandard] INT
);
CREATE TABLE IF NOT EXISTS [tHersteller] (
	[kHersteller] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cHomepage] NVARCHAR(255) COLLATE NOCASE,
	[nSortierung] INT
);
CREATE TABLE IF NOT EXISTS [tMassEinheit] (
	[kMassEinheit] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cCode] NVARCHAR(255) COLLATE NOCASE,
	[kBezugsMassEinheit] INT,
	[fBezugsMassEinheitFaktor] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [tSonderpreise] (
	[kArtikelSonderpreis] INT,
	[kKundenGruppe] INT,
	[kShop] INT,
	[fNettoPreis] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [tArtikelSonderpreis] (
	[kArtikelSonderpreis] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kArtikel] INT,
	[nAktiv] INT,
	[dStart] DATETIME,
	[dEnde] DATETIME,
	[nIstDatum] INT,
	[nIstAnzahl] INT,
	[nAnzahl] INT
);
CREATE TABLE IF NOT EXISTS [tliefartikel] (
	[kLiefArtikel] INTEGER PRIMARY KEY AUTOINCREMENT,
	[tArtikel_kArtikel] INT,
	[tLieferant_kLieferant] INT,
	[nDropShipping] INT,
	[fLagerbestand] DECIMAL(25,13),
	[nStandard] INT,
	[nLieferzeit] INT,
	[nLieferzeitDurchschnitt] INT
);
CREATE TABLE IF NOT EXISTS [tZustand] (
	[kZustand] INTEGER PRIMARY KEY AUTOINCREMENT,
	[nCode] INT,
	[nEbayCode] INT,
	[nAmazonCode] INT,
	[cSuffix] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tZustandSprache] (
	[kZustand] INT,
	[kSprache] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tArtikelMerkmal] (
	[kArtikel] INT,
	[kMerkmal] INT,
	[kMerkmalWert] INT
);
CREATE TABLE IF NOT EXISTS [tMerkmal] (
	[kMerkmal] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[nSort] INT
);
CREATE TABLE IF NOT EXISTS [tMerkmalSprache] (
	[kMerkmal] INT,
	[kSprache] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tMerkmalWertSprache] (
	[kMerkmalWert] INT,
	[kSprache] INT,
	[cWert] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tXSell] (
	[kXSell] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kArtikel] INT,
	[kXSellArtikel] INT,
	[kXSellGruppe] INT
);
CREATE TABLE IF NOT EXISTS [tStueckliste] (
	[kStueckliste] INT,
	[kArtikel] INT,
	[fAnzahl] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [tWarenLager] (
	[kWarenLager] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cLand] NVARCHAR(255) COLLATE NOCASE,
	[nAktiv] INT
);
CREATE TABLE IF NOT EXISTS [tWarenLagerPlatz] (
	[kWarenLagerPlatz] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kWarenLager] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tWarenLagerPlatzArtikel] (
	[kWarenLagerPlatz] INT,
	[kArtikel] INT,
	[fBestand] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [tShopSprache] (
	[kShop] INT,
	[kSprache] INT
);
CREATE TABLE IF NOT EXISTS [tKundenGruppe] (
	[kKundenGruppe] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[fRabatt] DECIMAL(25,13),
	[nStandard] INT,
	[cStandard] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tBild] (
	[kBild] INTEGER PRIMARY KEY AUTOINCREMENT,
	[nDateigroesse] INT,
	[cHash] NVARCHAR(255) COLLATE NOCASE,
	[dAenderung] DATETIME,
	[bBild] BLOB
);
CREATE TABLE IF NOT EXISTS [tEigenschaft] (
	[kEigenschaft] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kArtikel] INT,
	[cTyp] NVARCHAR(255) COLLATE NOCASE,
	[nSort] INT,
	[cAktiv] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tEigenschaftWert] (
	[kEigenschaftWert] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kEigenschaft] INT,
	[fAufpreis] DECIMAL(25,13),
	[cArtNr] NVARCHAR(255) COLLATE NOCASE,
	[fLagerbestand] DECIMAL(25,13),
	[fGewichtDiff] DECIMAL(25,13),
	[nSort] INT,
	[cAktiv] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tEigenschaftSprache] (
	[kEigenschaft] INT,
	[kSprache] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tEigenschaftWertSprache] (
	[kEigenschaftWert] INT,
	[kSprache] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tEigenschaftKombiWert] (
	[kEigenschaftKombi] INT,
	[kEigenschaft] INT,
	[kEigenschaftWert] INT
);
CREATE TABLE IF NOT EXISTS [tEigenschaftWertPict] (
	[kEigenschaftWertPict] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kEigenschaftWert] INT,
	[kBild] INT
);
CREATE TABLE IF NOT EXISTS [tKonfigitem] (
	[kKonfigitem] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kKonfiggruppe] INT,
	[kArtikel] INT,
	[nSort] INT,
	[bName] BIT,
	[bPreis] BIT
);
CREATE TABLE IF NOT EXISTS [tArtikelkonfiggruppe] (
	[kArtikelKonfiggruppe] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kArtikel] INT,
	[kKonfiggruppe] INT,
	[nSort] INT
);
CREATE TABLE IF NOT EXISTS [tWaehrung] (
	[kWaehrung] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cEAMapping] NVARCHAR(255) COLLATE NOCASE,
	[fFaktor] DECIMAL(25,13),
	[cStandard] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tlieferadresse] (
	[kLieferAdresse] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kKunde] INT,
	[cFirma] NVARCHAR(255) COLLATE NOCASE,
	[cZusatz] NVARCHAR(255) COLLATE NOCASE,
	[cTitel] NVARCHAR(255) COLLATE NOCASE,
	[cAnrede] NVARCHAR(255) COLLATE NOCASE,
	[cVorname] NVARCHAR(255) COLLATE NOCASE,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cStrasse] NVARCHAR(255) COLLATE NOCASE,
	[cPLZ] NVARCHAR(255) COLLATE NOCASE,
	[cOrt] NVARCHAR(255) COLLATE NOCASE,
	[cBundesland] NVARCHAR(255) COLLATE NOCASE,
	[cLand] NVARCHAR(255) COLLATE NOCASE,
	[cISO] NVARCHAR(255) COLLATE NOCASE,
	[cTel] NVARCHAR(255) COLLATE NOCASE,
	[cMobil] NVARCHAR(255) COLLATE NOCASE,
	[cFax] NVARCHAR(255) COLLATE NOCASE,
	[cMail] NVARCHAR(255) COLLATE NOCASE,
	[cAdressZusatz] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tinetzahlungsinfo] (
	[kInetZahlungsInfo] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kInetBestellung] INT,
	[cBankName] NVARCHAR(255) COLLATE NOCASE,
	[cBLZ] NVARCHAR(255) COLLATE NOCASE,
	[cKontoNr] NVARCHAR(255) COLLATE NOCASE,
	[cKartenNr] NVARCHAR(255) COLLATE NOCASE,
	[cGueltigkeit] NVARCHAR(255) COLLATE NOCASE,
	[cCVV] NVARCHAR(255) COLLATE NOCASE,
	[cKartenTyp] NVARCHAR(255) COLLATE NOCASE,
	[cInhaber] NVARCHAR(255) COLLATE NOCASE,
	[kBestellung] INT,
	[kShop] INT,
	[cIBAN] NVARCHAR(255) COLLATE NOCASE,
	[cBIC] NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS [tBestellungEckDaten] (
	[kBestellung] INTEGER PRIMARY KEY AUTOINCREMENT,
	[fWert] DECIMAL(25,13),
	[fZahlung] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [tLieferscheinPos] (
	[kLieferscheinPos] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kLieferschein] INT,
	[kBestellPos] INT,
	[fAnzahl] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [tVersand] (
	[kVersand] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kLieferschein] INT,
	[kVersandArt] INT,
	[cIdentCode] NVARCHAR(255) COLLATE NOCASE,
	[dVersendet] DATETIME,
	[fGewicht] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [tKategorieRabatt] (
	[kKategorie] INT,
	[kKundenGruppe] INT,
	[kShop] INT,
	[fRabatt] DECIMAL(25,13)
);
CREATE TABLE IF NOT EXISTS [tLieferStatus] (
	[kLieferStatus] INT,
	[kSprache] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE
);
INSERT INTO [tSpracheUsed] ([kSprache], [cNameDeu], [cISO], [nStandard]) SELECT 1, 'Deutsch', 'ger', 1 WHERE NOT EXISTS (SELECT 1 FROM [tSpracheUsed]);
INSERT INTO [tSpracheUsed] ([kSprache], [cNameDeu], [cISO], [nStandard]) SELECT 2, 'Englisch', 'eng', 0 WHERE NOT EXISTS (SELECT 1 FROM [tSpracheUsed] WHERE [kSprache] = 2);
INSERT INTO [tKundenGruppe] ([kKundenGruppe], [cName], [fRabatt], [nStandard]) SELECT 1, 'Endkunden', 0, 1 WHERE NOT EXISTS (SELECT 1 FROM [tKundenGruppe]);
INSERT INTO [tSteuerklasse] ([kSteuerklasse], [cName], [nStandard]) SELECT 1, 'Normaler Steuersatz', 1 WHERE NOT EXISTS (SELECT 1 FROM [tSteuerklasse]);
INSERT INTO [tfirma] ([kFirma], [cName]) SELECT 1, 'Werkzeughandel' WHERE NOT EXISTS (SELECT 1 FROM [tfirma]);
INSERT INTO [tSteuerzone] ([kSteuerzone], [kFirma], [cName], [cISO]) SELECT 1, 1, 'Deutschland', 'DE' WHERE NOT EXISTS (SELECT 1 FROM [tSteuerzone]);
INSERT INTO [tSteuerzoneLand] ([kSteuerzone], [cISO]) SELECT 1, 'DE' WHERE NOT EXISTS (SELECT 1 FROM [tSteuerzoneLand]);
INSERT INTO [tSteuersatz] ([kSteuerzone], [kSteuerklasse], [fSteuersatz], [nPrio]) SELECT 1, 1, 19, 0 WHERE NOT EXISTS (SELECT 1 FROM [tSteuersatz]);
-- 001 add-ons: the old-schema name/value attribute of an article (the catalogue lookup keeps its date stamp here)
CREATE TABLE IF NOT EXISTS [tArtikelAttribute] (
	[kArtikelAttribute] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kArtikel] INT,
	[cName] NVARCHAR(255) COLLATE NOCASE,
	[cValue] NVARCHAR(255) COLLATE NOCASE
);
-- 001 add-ons (catalogue data): the old-schema picture row with its data, as the catalogue lookup writes it
CREATE TABLE IF NOT EXISTS [tArtikelbild] (
	[kArtikelbild] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kArtikel] INT,
	[nNr] INT,
	[cPfad] NVARCHAR(255) COLLATE NOCASE,
	[bBild] BLOB,
	[nSize] INT,
	[cDelInet] NVARCHAR(255) COLLATE NOCASE,
	[cInet] NVARCHAR(255) COLLATE NOCASE,
	[cInetPict] NVARCHAR(255) COLLATE NOCASE,
	[dMod] NVARCHAR(255) COLLATE NOCASE,
	[kMainArtikelbild] INT,
	[nArtikelBildLfd] INT
);
-- 004 Etsy orders (cancellations): the pick-list row an order may stand on (a cancellation checks it)
CREATE TABLE IF NOT EXISTS [tPicklistePos] (
	[kPicklistePos] INTEGER PRIMARY KEY AUTOINCREMENT,
	[kBestellung] INT,
	[kArtikel] INT
);
-- 009 article page (article rules): the old-schema shipping classes
CREATE TABLE IF NOT EXISTS [tVersandklasse] (
	[kVersandklasse] INTEGER PRIMARY KEY AUTOINCREMENT,
	[cName] NVARCHAR(255) COLLATE NOCASE
);
-- 009 shop page (settings panel): the customer groups a shop sells to
CREATE TABLE IF NOT EXISTS [tShopKundenGruppe] (
	[kShop] INT,
	[kKundenGruppe] INT
);
