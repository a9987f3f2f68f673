-- Tables of the program's own database DRADEREL (tLicence, of LICENCE, is in licence.sql), one block per table class
-- in Draderel.Common.Database.Unicorn/.Licence, columns as registered there; types follow the name prefix
-- (k int, c text, b bit, d datetime, f decimal, x binary). Each block ends with the line holding its
-- closing bracket, the format the program's table repair reads; runs on a new database or the stand-in.

CREATE TABLE "tArtikel" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "bPlayground" BIT NULL,
    "cType" NVARCHAR(255) NULL,
    "kWawiArtId" INT NULL,
    "kSubWawiArtId" INT NULL,
    "cArtNr" NVARCHAR(255) NULL,
    "cStatus" NVARCHAR(255) NULL,
    "cShopArtId" NVARCHAR(255) NULL,
    "cShopArtSku" NVARCHAR(255) NULL,
    "cMessage" NVARCHAR(MAX) NULL,
    "dLastCheck" DATETIME NULL,
    "dLatestNextCheck" DATETIME NULL,
    "cHash" NVARCHAR(255) NULL,
    "kBestand" INT NULL,
    "fFinalPreis" DECIMAL(18,4) NULL,
    "cAction" NVARCHAR(255) NULL,
    "cError" NVARCHAR(255) NULL,
    "kPosition" INT NULL,
    "dSuppressUntil" DATETIME NULL,
    "dLastProcess" DATETIME NULL,
    "kErrorCount" INT NULL,
    "cEan" NVARCHAR(255) NULL,
    "cErrorCodes" NVARCHAR(MAX) NULL,
    "cHashArtikel" NVARCHAR(255) NULL,
    "cFlags" NVARCHAR(255) NULL,
    "dLastError" DATETIME NULL,
    "cPortalId" NVARCHAR(255) NULL,
    "bPortalIdSync" BIT NULL,
    "dDetectCreated" DATETIME NULL,
    "cOption1" NVARCHAR(255) NULL,
    "cOption2" NVARCHAR(255) NULL,
    "cOption3" NVARCHAR(255) NULL,
    "kCondition" INT NULL,
    "cInactiveReason" NVARCHAR(255) NULL
);

CREATE TABLE "tBestellung" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "kWawiOrderId" INT NULL,
    "cMarketplaceOrderId" NVARCHAR(255) NULL,
    "cMarketplace" NVARCHAR(255) NULL,
    "dOrderDate" DATETIME NULL,
    "bPaid" BIT NULL,
    "bSend" BIT NULL,
    "bCanceled" BIT NULL,
    "bFinished" BIT NULL,
    "bStatistic" BIT NULL,
    "bLocked" BIT NULL,
    "cShopArtIds" VARCHAR(5000) NULL
);

CREATE TABLE "tBinariesShop" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "cKey" NVARCHAR(255) NULL,
    "xBinary" VARBINARY(MAX) NULL,
    "cVersion" NVARCHAR(255) NULL
);

CREATE TABLE "tDeletedObjects" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "bPlayground" BIT NULL,
    "cType" NVARCHAR(255) NULL,
    "kWawiArtId" INT NULL,
    "kSubWawiArtId" INT NULL,
    "kSubSubWawiArtId" INT NULL,
    "dDeletionDate" DATETIME NULL
);

CREATE TABLE "tDeletionQueue" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "cType" NVARCHAR(255) NULL,
    "kWawiId" INT NULL,
    "kSubWawiId" INT NULL,
    "cShopId" NVARCHAR(255) NULL,
    "dAddedToQueue" DATETIME NULL,
    "cOption1" NVARCHAR(255) NULL,
    "cOption2" NVARCHAR(255) NULL
);

CREATE TABLE "tEinstellungen" (
    "kId" INT PRIMARY KEY IDENTITY,
    "cGroup" NVARCHAR(255) NULL,
    "cKey" NVARCHAR(255) NULL,
    "cValue" NVARCHAR(MAX) NULL
);

CREATE TABLE "tEinstellungenArtikel" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kWawiArtId" INT NULL,
    "kShopId" INT NULL,
    "cGroup" NVARCHAR(255) NULL,
    "cKey" NVARCHAR(255) NULL,
    "cValue" NVARCHAR(MAX) NULL
);

CREATE TABLE "tEinstellungenKategorie" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kWawiKatId" INT NULL,
    "kShopId" INT NULL,
    "cGroup" NVARCHAR(255) NULL,
    "cKey" NVARCHAR(255) NULL,
    "cValue" NVARCHAR(MAX) NULL
);

CREATE TABLE "tEinstellungenMarketplace" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kMarketplaceId" INT NULL,
    "cGroup" NVARCHAR(255) NULL,
    "cKey" NVARCHAR(255) NULL,
    "cValue" NVARCHAR(MAX) NULL
);

CREATE TABLE "tEinstellungenShop" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "cGroup" NVARCHAR(255) NULL,
    "cKey" NVARCHAR(255) NULL,
    "cValue" NVARCHAR(MAX) NULL
);

CREATE TABLE "tFilterArtikel" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "nPosition" INT NULL,
    "bActive" BIT NULL,
    "nType" INT NULL,
    "nTarget" INT NULL,
    "nAction" INT NULL,
    "cOptions" NVARCHAR(MAX) NULL
);

CREATE TABLE "tHeartbeat" (
    "kId" INT PRIMARY KEY IDENTITY,
    "cName" NVARCHAR(255) NULL,
    "dHeartbeat" DATETIME NULL
);

CREATE TABLE "tKategorie" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "bPlayground" BIT NULL,
    "cType" NVARCHAR(255) NULL,
    "kWawiKatId" INT NULL,
    "cShopKatId" NVARCHAR(255) NULL,
    "cStatus" NVARCHAR(255) NULL,
    "cAction" NVARCHAR(255) NULL,
    "cHash" NVARCHAR(255) NULL,
    "dLastCheck" DATETIME NULL,
    "cMessage" NVARCHAR(MAX) NULL,
    "cError" NVARCHAR(255) NULL,
    "cErrorCodes" NVARCHAR(MAX) NULL,
    "kErrorCount" INT NULL,
    "dSuppressUntil" DATETIME NULL
);

CREATE TABLE "tKurs" (
    "kId" INT PRIMARY KEY IDENTITY,
    "cWaehrung" NVARCHAR(255) NULL,
    "fKurs" DECIMAL(18,4) NULL
);

CREATE TABLE "tLabel" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "kWawiId" INT NULL,
    "cLieferscheinNr" NVARCHAR(255) NULL,
    "dDateTime" DATETIME NULL,
    "cComputerName" NVARCHAR(255) NULL,
    "bInProcess" BIT NULL,
    "bAbort" BIT NULL,
    "bPrint" BIT NULL,
    "bError" BIT NULL,
    "xLabel" VARBINARY(MAX) NULL,
    "cMessage" NVARCHAR(MAX) NULL
);

CREATE TABLE "tLastError" (
    "kId" INT PRIMARY KEY IDENTITY,
    "cType" NVARCHAR(255) NULL,
    "cMessage" NVARCHAR(MAX) NULL,
    "dOccurred" DATETIME NULL
);

CREATE TABLE "tLinkCache" (
    "kId" INT PRIMARY KEY IDENTITY,
    "cUrl" VARCHAR(2000) NULL,
    "bOnline" BIT NULL,
    "bJtlShop" BIT NULL,
    "dChecked" DATETIME NULL
);

CREATE TABLE "tLog" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kLogType" INT NULL,
    "dOccurred" DATETIME NULL,
    "kMessage" INT NULL,
    "kMarketplaceId" INT NULL,
    "kShopId" INT NULL,
    "cShopName" NVARCHAR(255) NULL,
    "bUploaded" BIT NULL
);

CREATE TABLE "tLogMessage" (
    "kId" INT PRIMARY KEY IDENTITY,
    "cMessage" NVARCHAR(MAX) NULL
);

CREATE TABLE "tMapping" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kArtId" INT NULL,
    "cArtNr" NVARCHAR(255) NULL,
    "kShopId" INT NULL
);

CREATE TABLE "tMonitor" (
    "kShopId" INT NULL,
    "kCount" INT NULL,
    "dDatetime" DATETIME NULL
);

CREATE TABLE "tNamen" (
    "kId" INT PRIMARY KEY IDENTITY,
    "cName" NVARCHAR(255) NULL,
    "cSex" NVARCHAR(255) NULL
);

CREATE TABLE "tPortal" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kEAN" NVARCHAR(1000) NULL,
    "bSync" BIT NULL,
    "cMarketplace" NVARCHAR(255) NULL,
    "cPortalID" NVARCHAR(255) NULL,
    "cPortalName" NVARCHAR(255) NULL,
    "cMPN" NVARCHAR(255) NULL,
    "cHersteller" NVARCHAR(255) NULL,
    "cArtNr" NVARCHAR(255) NULL,
    "cArtikelname" NVARCHAR(255) NULL,
    "cKategorie" NVARCHAR(255) NULL,
    "cSuchbegriffe" NVARCHAR(MAX) NULL
);

CREATE TABLE "tPortalNeu" (
    "kId" INT PRIMARY KEY IDENTITY,
    "cMarketplace" NVARCHAR(255) NULL,
    "cPortalId" NVARCHAR(255) NULL,
    "cEan" NVARCHAR(255) NULL,
    "bSync" BIT NULL
);

CREATE TABLE "tRequestHash" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "cKey" NVARCHAR(255) NULL,
    "cHash" NVARCHAR(255) NULL,
    "dCreated" DATETIME NULL
);

CREATE TABLE "tShop" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kMarketplaceId" INT NULL,
    "cName" NVARCHAR(255) NULL,
    "bIsLogistican" BIT NULL,
    "bIsRestoreable" BIT NULL
);

CREATE TABLE "tStorage" (
    "kId" INT PRIMARY KEY IDENTITY,
    "cHash" NVARCHAR(255) NULL,
    "cLink" VARCHAR(150) NULL,
    "dCreated" DATETIME NULL
);

CREATE TABLE "tTask" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "cType" NVARCHAR(255) NULL,
    "cSyncType" NVARCHAR(255) NULL,
    "cModulo" NVARCHAR(255) NULL,
    "cExecutor" NVARCHAR(255) NULL,
    "cStatus" NVARCHAR(255) NULL,
    "cCurrentThread" NVARCHAR(255) NULL,
    "dLastUpdate" DATETIME NULL,
    "cCurrentJob" NVARCHAR(MAX) NULL
);

CREATE TABLE "tTemplate" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "cName" NVARCHAR(255) NULL,
    "cCode" NVARCHAR(MAX) NULL,
    "bActive" BIT NULL
);

CREATE TABLE "tTemplateVars" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "cVariable" NVARCHAR(255) NULL,
    "cWert" NVARCHAR(255) NULL
);

CREATE TABLE "tTranslation" (
    "kId" INT PRIMARY KEY IDENTITY,
    "cHash" NVARCHAR(255) NULL,
    "cSprache" NVARCHAR(255) NULL,
    "cTranslation" NVARCHAR(MAX) NULL,
    "dCreated" DATETIME NULL
);

CREATE TABLE "tVariant" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "bPlayground" BIT NULL,
    "cType" NVARCHAR(255) NULL,
    "kWawiArtId" INT NULL,
    "kSubWawiArtId" INT NULL,
    "kSubSubWawiArtId" INT NULL,
    "cStatus" NVARCHAR(255) NULL,
    "cShopArtId" NVARCHAR(255) NULL,
    "cShopSku" NVARCHAR(255) NULL,
    "cShopSubId" NVARCHAR(255) NULL,
    "cShopSubSku" NVARCHAR(255) NULL,
    "cMessage" NVARCHAR(MAX) NULL,
    "dLastCheck" DATETIME NULL,
    "dLatestNextCheck" DATETIME NULL,
    "cHash" NVARCHAR(255) NULL,
    "kBestand" INT NULL,
    "fFinalPreis" DECIMAL(18,4) NULL,
    "cAction" NVARCHAR(255) NULL,
    "cError" NVARCHAR(255) NULL,
    "dSuppressUntil" DATETIME NULL,
    "kErrorCount" INT NULL,
    "cErrorCodes" NVARCHAR(MAX) NULL,
    "cFlags" NVARCHAR(255) NULL,
    "cOption1" NVARCHAR(255) NULL,
    "cOption2" NVARCHAR(255) NULL,
    "cInactiveReason" NVARCHAR(255) NULL
);

CREATE TABLE "tVersand" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "cMarketplaceOrderId" NVARCHAR(255) NULL,
    "cTrackingNummer" NVARCHAR(255) NULL,
    "cVersanddienstleister" NVARCHAR(255) NULL,
    "dSent" DATETIME NULL
);

CREATE TABLE "tWawiDeletion" (
    "kId" INT PRIMARY KEY IDENTITY,
    "kShopId" INT NULL,
    "kWawiId" INT NULL,
    "cArtNr" NVARCHAR(255) NULL,
    "dDeletionDate" DATETIME NULL
);

