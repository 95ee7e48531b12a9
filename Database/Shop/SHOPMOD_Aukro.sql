-- Auctions (082, Quaretix.InShop.Modules.Aukro): auction providers (accounts on the auction portal), the portal's
-- categories and attribute columns (sell-form fields) with their options, auctions with their parameters (one value
-- per portal attribute), mappings of portal categories to shop categories and the deals of sold auctions. The
-- provider AUKRO_CZ_PROVIDER ships with its predefined settings (global-setting section named by its UniqueID).
-- ISObject.intIDNest: the nest an object was created from; external IDs are looked up within a nest.
ALTER TABLE ISObject ADD intIDNest int NULL
GO
CREATE TABLE AUKRO_AuctionProvider (
	intIDProvider int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intCountryCode int NULL,
	strName nvarchar(200) NULL,
	strUserName nvarchar(200) NULL,
	strUserPassword nvarchar(200) NULL,
	strAttributeVersion nvarchar(100) NULL,
	strCategoryVersion nvarchar(100) NULL,
	strWebAPIkey nvarchar(200) NULL
)
GO
CREATE TABLE AUKRO_AuctionCategory (
	intIDAuctionCategory int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProvider int NOT NULL,
	intIDCategory_Aukro int NOT NULL,
	intIDParentCategory int NULL,
	strName nvarchar(500) NULL,
	intPosition int NULL
)
GO
CREATE TABLE AUKRO_AttributeColumn (
	intIDAttributeColumn int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProvider int NOT NULL,
	intAuctionFID int NOT NULL,
	intIDCategory int NULL,
	strTitle nvarchar(500) NULL,
	strDescription nvarchar(max) NULL,
	strUnit nvarchar(100) NULL,
	intIDResultType int NULL,
	intIDType int NULL,
	intPosition int NULL,
	bitRequired bit NOT NULL DEFAULT 0,
	strDefaultValue nvarchar(max) NULL
)
GO
CREATE TABLE AUKRO_AttributeColumnOption (
	intIDAttributeColumnOption int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDAttributeColumn int NOT NULL,
	strValue nvarchar(500) NULL,
	strDescription nvarchar(500) NULL,
	intPosition int NULL
)
GO
CREATE TABLE Aukro_Auction (
	intIDAuction int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intIDProvider int NOT NULL,
	intIDProduct int NULL,
	intIDProviderAuction bigint NULL,
	intIDAuctionCategory int NULL,
	intStatus int NOT NULL DEFAULT 0,
	intQuantityAct int NULL,
	intQuantityStart int NULL,
	dblPriceAct float NULL,
	dblPriceStart float NULL,
	dblPriceBuyNow float NULL,
	datBegin datetime NULL,
	datEnd datetime NULL
)
GO
CREATE TABLE Aukro_AuctionProperty (
	intIDAuctionProperty int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDAuction int NOT NULL,
	intIDProviderAttribute int NOT NULL,
	intIDAttributeColumn int NULL,
	strValue nvarchar(max) NULL
)
GO
CREATE TABLE AUKRO_CategoryMapping (
	intIDCategoryMapping int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDAuctionCategory int NULL,
	intIDInShopCategory int NULL
)
GO
CREATE TABLE AUKRO_AuctionDeal (
	intIDAuctionDeal int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intIDAuction int NOT NULL,
	intIDProvider int NOT NULL,
	intBuyerAukroID int NULL,
	intCount int NULL,
	dblUnitPrice float NULL,
	dblPrice float NULL,
	intIDOrder int NULL
)
GO
-- The auction of a provider by its number on the portal (Auction.LoadByProvider).
CREATE PROCEDURE sp_read_AUKRO_Auction_ByProvider @intIDProvider int, @intIDProviderAuction bigint AS
SELECT A.* FROM Aukro_Auction A
WHERE A.intIDProvider = @intIDProvider AND A.intIDProviderAuction = @intIDProviderAuction
GO
-- The provider of the auction portal aukro.cz and its predefined auction settings.
INSERT INTO ISObject (intIDISObjectType, strExternalID, strUniqueID) VALUES (7001, 'AUKRO_CZ_PROVIDER', '5b1e2a3c-0d4f-4e6a-9c7b-aukro0000001'); INSERT INTO AUKRO_AuctionProvider (intIDISObject, intCountryCode, strName) VALUES (SCOPE_IDENTITY(), 56, 'Aukro.cz')
GO
INSERT INTO ISObject (strTextID) VALUES ('AUKRO_CZ_PROVIDER_SETTINGS'); INSERT INTO GlobalSettSection (intIDISObject, strSectionCode) VALUES (SCOPE_IDENTITY(), '5b1e2a3c-0d4f-4e6a-9c7b-aukro0000001')
GO
INSERT INTO GlobalSettSubSection (intIDGlobalSettSection, strSubSectionCode) SELECT intIDGlobalSettSection, 'PREDEFINED' FROM GlobalSettSection WHERE strSectionCode = '5b1e2a3c-0d4f-4e6a-9c7b-aukro0000001'
GO
