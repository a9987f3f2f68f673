-- Table of the licence database.

CREATE TABLE "tLicence" (
    "id" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cLicenceKey" NVARCHAR(MAX) NULL,
    "cKdNr" NVARCHAR(MAX) NULL,
    "cInhaber" NVARCHAR(MAX) NULL,
    "cFirma" NVARCHAR(MAX) NULL,
    "cEMail" NVARCHAR(MAX) NULL,
    "bActive" BIT NULL,
    "bTrial" BIT NULL,
    "bStartup" BIT NULL,
    "cMarketplace" NVARCHAR(MAX) NULL,
    "bBrandfree" BIT NULL,
    "bMultishop" BIT NULL,
    "bTextSpinning" BIT NULL,
    "ckomBASSerial" NVARCHAR(MAX) NULL,
    "bKatalogdaten" BIT NULL,
    "bEANVerwaltung" BIT NULL,
    "bBenachrichtigung" BIT NULL,
    "bPreisanpassung" BIT NULL,
    "cInactiveReason" NVARCHAR(MAX) NULL,
    "dLastValidate" DATETIME NULL,
    "kSyncFailure" INT NULL,
    "kPruefsumme" INT NULL
);
