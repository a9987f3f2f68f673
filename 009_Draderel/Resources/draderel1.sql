-- Tables of the unicorn database, one CREATE TABLE block per table (the schema check runs a block
-- when its table is missing and takes single column lines from it when a column is missing).

CREATE TABLE "tArtikel" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "bPlayground" BIT NULL,
    "cType" NVARCHAR(MAX) NULL,
    "kWawiArtId" INT NULL,
    "kSubWawiArtId" INT NULL,
    "cArtNr" NVARCHAR(MAX) NULL,
    "cStatus" NVARCHAR(MAX) NULL,
    "cShopArtId" NVARCHAR(MAX) NULL,
    "cShopArtSku" NVARCHAR(MAX) NULL,
    "cMessage" NVARCHAR(MAX) NULL,
    "dLastCheck" DATETIME NULL,
    "dLatestNextCheck" DATETIME NULL,
    "cHash" NVARCHAR(MAX) NULL,
    "kBestand" INT NULL,
    "fFinalPreis" FLOAT NULL,
    "cAction" NVARCHAR(MAX) NULL,
    "cError" NVARCHAR(MAX) NULL,
    "kPosition" INT NULL,
    "dSuppressUntil" DATETIME NULL,
    "dLastProcess" DATETIME NULL,
    "kErrorCount" INT NULL,
    "cEan" NVARCHAR(MAX) NULL,
    "cErrorCodes" NVARCHAR(MAX) NULL,
    "cHashArtikel" NVARCHAR(MAX) NULL,
    "cFlags" NVARCHAR(MAX) NULL,
    "dLastError" DATETIME NULL,
    "cPortalId" NVARCHAR(MAX) NULL,
    "bPortalIdSync" BIT NULL,
    "dDetectCreated" DATETIME NULL,
    "cOption1" NVARCHAR(MAX) NULL,
    "cOption2" NVARCHAR(MAX) NULL,
    "cOption3" NVARCHAR(MAX) NULL,
    "kCondition" INT NULL
);

CREATE TABLE "tBestellung" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "kWawiOrderId" INT NULL,
    "cMarketplaceOrderId" NVARCHAR(MAX) NULL,
    "cMarketplace" NVARCHAR(MAX) NULL,
    "dOrderDate" DATETIME NULL,
    "bPaid" BIT NULL,
    "bSend" BIT NULL,
    "bCanceled" BIT NULL,
    "bFinished" BIT NULL,
    "bStatistic" BIT NULL,
    "bLocked" BIT NULL,
    "cShopArtIds" NVARCHAR(MAX) NULL
);

CREATE TABLE "tBinariesShop" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "cKey" NVARCHAR(MAX) NULL,
    "xBinary" VARBINARY(MAX) NULL,
    "cVersion" NVARCHAR(MAX) NULL
);

CREATE TABLE "tDeletedObjects" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "bPlayground" BIT NULL,
    "cType" NVARCHAR(MAX) NULL,
    "kWawiArtId" INT NULL,
    "kSubWawiArtId" INT NULL,
    "kSubSubWawiArtId" INT NULL,
    "dDeletionDate" DATETIME NULL
);

CREATE TABLE "tDeletionQueue" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "cType" NVARCHAR(MAX) NULL,
    "kWawiId" INT NULL,
    "kSubWawiId" INT NULL,
    "cShopId" NVARCHAR(MAX) NULL,
    "dAddedToQueue" DATETIME NULL,
    "cOption1" NVARCHAR(MAX) NULL,
    "cOption2" NVARCHAR(MAX) NULL
);

CREATE TABLE "tEinstellungen" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cGroup" NVARCHAR(MAX) NULL,
    "cKey" NVARCHAR(MAX) NULL,
    "cValue" NVARCHAR(MAX) NULL
);

CREATE TABLE "tEinstellungenArtikel" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kWawiArtId" INT NULL,
    "kShopId" INT NULL,
    "cGroup" NVARCHAR(MAX) NULL,
    "cKey" NVARCHAR(MAX) NULL,
    "cValue" NVARCHAR(MAX) NULL
);

CREATE TABLE "tEinstellungenKategorie" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kWawiKatId" INT NULL,
    "kShopId" INT NULL,
    "cGroup" NVARCHAR(MAX) NULL,
    "cKey" NVARCHAR(MAX) NULL,
    "cValue" NVARCHAR(MAX) NULL
);

CREATE TABLE "tEinstellungenMarketplace" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kMarketplaceId" INT NULL,
    "cGroup" NVARCHAR(MAX) NULL,
    "cKey" NVARCHAR(MAX) NULL,
    "cValue" NVARCHAR(MAX) NULL
);

CREATE TABLE "tEinstellungenShop" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "cGroup" NVARCHAR(MAX) NULL,
    "cKey" NVARCHAR(MAX) NULL,
    "cValue" NVARCHAR(MAX) NULL
);

CREATE TABLE "tHeartbeat" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cName" NVARCHAR(MAX) NULL,
    "dHeartbeat" DATETIME NULL
);

CREATE TABLE "tKategorie" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "bPlayground" BIT NULL,
    "cType" NVARCHAR(MAX) NULL,
    "kWawiKatId" INT NULL,
    "cShopKatId" NVARCHAR(MAX) NULL,
    "cStatus" NVARCHAR(MAX) NULL,
    "cAction" NVARCHAR(MAX) NULL,
    "cHash" NVARCHAR(MAX) NULL,
    "dLastCheck" DATETIME NULL,
    "cMessage" NVARCHAR(MAX) NULL,
    "cError" NVARCHAR(MAX) NULL,
    "cErrorCodes" NVARCHAR(MAX) NULL,
    "kErrorCount" INT NULL,
    "dSuppressUntil" DATETIME NULL
);

CREATE TABLE "tKurs" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cWaehrung" NVARCHAR(MAX) NULL,
    "fKurs" FLOAT NULL
);

CREATE TABLE "tLabel" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "kWawiId" INT NULL,
    "cLieferscheinNr" NVARCHAR(MAX) NULL,
    "dDateTime" DATETIME NULL,
    "cComputerName" NVARCHAR(MAX) NULL,
    "bInProcess" BIT NULL,
    "bAbort" BIT NULL,
    "bPrint" BIT NULL,
    "bError" BIT NULL,
    "xLabel" VARBINARY(MAX) NULL,
    "cMessage" NVARCHAR(MAX) NULL
);

CREATE TABLE "tMonitor" (
    "kShopId" INT NULL,
    "kCount" INT NULL,
    "dDatetime" DATETIME NULL
);

CREATE TABLE "tLastError" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cType" NVARCHAR(MAX) NULL,
    "cMessage" NVARCHAR(MAX) NULL,
    "dOccurred" DATETIME NULL
);

CREATE TABLE "tLinkCache" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cUrl" NVARCHAR(MAX) NULL,
    "bOnline" BIT NULL,
    "bJtlShop" BIT NULL,
    "dChecked" DATETIME NULL
);

CREATE TABLE "tMapping" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kArtId" INT NULL,
    "cArtNr" NVARCHAR(MAX) NULL,
    "kShopId" INT NULL
);

CREATE TABLE "tNamen" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cName" NVARCHAR(MAX) NULL,
    "cSex" NVARCHAR(MAX) NULL
);

CREATE TABLE "tPortal" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kEAN" INT NULL,
    "bSync" BIT NULL,
    "cMarketplace" NVARCHAR(MAX) NULL,
    "cPortalID" NVARCHAR(MAX) NULL,
    "cPortalName" NVARCHAR(MAX) NULL,
    "cMPN" NVARCHAR(MAX) NULL,
    "cHersteller" NVARCHAR(MAX) NULL,
    "cArtNr" NVARCHAR(MAX) NULL,
    "cArtikelname" NVARCHAR(MAX) NULL,
    "cKategorie" NVARCHAR(MAX) NULL,
    "cSuchbegriffe" NVARCHAR(MAX) NULL
);

CREATE TABLE "tRequestHash" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "cKey" NVARCHAR(MAX) NULL,
    "cHash" NVARCHAR(MAX) NULL,
    "dCreated" DATETIME NULL
);

CREATE TABLE "tShop" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kMarketplaceId" INT NULL,
    "cName" NVARCHAR(MAX) NULL,
    "bIsLogistican" BIT NULL,
    "bIsRestoreable" BIT NULL
);

CREATE TABLE "tStorage" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cHash" NVARCHAR(MAX) NULL,
    "cLink" NVARCHAR(MAX) NULL,
    "dCreated" DATETIME NULL
);

CREATE TABLE "tTask" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "cType" NVARCHAR(MAX) NULL,
    "cSyncType" NVARCHAR(MAX) NULL,
    "cModulo" NVARCHAR(MAX) NULL,
    "cExecutor" NVARCHAR(MAX) NULL,
    "cStatus" NVARCHAR(MAX) NULL,
    "cCurrentThread" NVARCHAR(MAX) NULL,
    "dLastUpdate" DATETIME NULL,
    "cCurrentJob" NVARCHAR(MAX) NULL
);

CREATE TABLE "tTemplateVars" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "cVariable" NVARCHAR(MAX) NULL,
    "cWert" NVARCHAR(MAX) NULL
);

CREATE TABLE "tTranslation" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cHash" NVARCHAR(MAX) NULL,
    "cSprache" NVARCHAR(MAX) NULL,
    "cTranslation" NVARCHAR(MAX) NULL,
    "dCreated" DATETIME NULL
);

CREATE TABLE "tVariant" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "bPlayground" BIT NULL,
    "cType" NVARCHAR(MAX) NULL,
    "kWawiArtId" INT NULL,
    "kSubWawiArtId" INT NULL,
    "kSubSubWawiArtId" INT NULL,
    "cStatus" NVARCHAR(MAX) NULL,
    "cShopArtId" NVARCHAR(MAX) NULL,
    "cShopSku" NVARCHAR(MAX) NULL,
    "cShopSubId" NVARCHAR(MAX) NULL,
    "cShopSubSku" NVARCHAR(MAX) NULL,
    "cMessage" NVARCHAR(MAX) NULL,
    "dLastCheck" DATETIME NULL,
    "dLatestNextCheck" DATETIME NULL,
    "cHash" NVARCHAR(MAX) NULL,
    "kBestand" INT NULL,
    "fFinalPreis" FLOAT NULL,
    "cAction" NVARCHAR(MAX) NULL,
    "cError" NVARCHAR(MAX) NULL,
    "dSuppressUntil" DATETIME NULL,
    "kErrorCount" INT NULL,
    "cErrorCodes" NVARCHAR(MAX) NULL,
    "cFlags" NVARCHAR(MAX) NULL,
    "cOption1" NVARCHAR(MAX) NULL,
    "cOption2" NVARCHAR(MAX) NULL
);

CREATE TABLE "tVersand" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kShopId" INT NULL,
    "cMarketplaceOrderId" NVARCHAR(MAX) NULL,
    "cTrackingNummer" NVARCHAR(MAX) NULL,
    "cVersanddienstleister" NVARCHAR(MAX) NULL,
    "dSent" DATETIME NULL
);

CREATE TABLE "tWawiDeletion" (
    "kShopId" INT NULL,
    "kWawiId" INT NULL,
    "cArtNr" NVARCHAR(MAX) NULL,
    "dDeletionDate" DATETIME NULL
);

CREATE TABLE "tLogMessage" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cMessage" NVARCHAR(MAX) NULL
);

CREATE TABLE "tLog" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "kLogType" INT NULL,
    "dOccurred" DATETIME NULL,
    "kMessage" INT NULL,
    "kMarketplaceId" INT NULL,
    "kShopId" INT NULL,
    "cShopName" NVARCHAR(MAX) NULL,
    "bUploaded" BIT NULL
);

CREATE TABLE "tPortalNeu" (
    "kId" INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    "cMarketplace" NVARCHAR(MAX) NULL,
    "cPortalId" NVARCHAR(MAX) NULL,
    "cEan" NVARCHAR(MAX) NULL,
    "bSync" BIT NULL
);
