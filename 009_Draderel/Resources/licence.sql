-- Table of the licence database; its values are kept encrypted as text.

CREATE TABLE "tLicence" (
    "id" INT PRIMARY KEY IDENTITY,
    "cLicenceKey" NVARCHAR(1000) NULL,
    "cKdNr" NVARCHAR(1000) NULL,
    "cInhaber" NVARCHAR(1000) NULL,
    "cFirma" NVARCHAR(1000) NULL,
    "cEMail" NVARCHAR(1000) NULL,
    "bActive" NVARCHAR(1000) NULL,
    "bTrial" NVARCHAR(1000) NULL,
    "bStartup" NVARCHAR(1000) NULL,
    "cMarketplace" NVARCHAR(1000) NULL,
    "bBrandfree" NVARCHAR(1000) NULL,
    "bMultishop" NVARCHAR(1000) NULL,
    "bTextSpinning" NVARCHAR(1000) NULL,
    "ckomBASSerial" NVARCHAR(1000) NULL,
    "bKatalogdaten" NVARCHAR(1000) NULL,
    "bEANVerwaltung" NVARCHAR(1000) NULL,
    "bBenachrichtigung" NVARCHAR(1000) NULL,
    "bPreisanpassung" NVARCHAR(1000) NULL,
    "cInactiveReason" NVARCHAR(1000) NULL,
    "dLastValidate" NVARCHAR(1000) NULL,
    "kSyncFailure" NVARCHAR(1000) NULL,
    "kPruefsumme" NVARCHAR(1000) NULL
);
