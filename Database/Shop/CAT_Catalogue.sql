-- Catalogue (Quaretix.InShop.BusinessLayer): the level tree (Level with its language attributes LevelLangAttrs; the
-- root of type 4 is created here), products (Product, a variant of ProductBase with its language attributes
-- ProductBaseLangAttrs), products placed in levels (Inlevels), coupled products, prices, product properties and
-- property text values, discounts and component groups of products, product categories of comparison services,
-- suppliers, and the URL references of any ISObject with their language attributes. ISObject gains the draft link
-- (bitIsDraft, intIDRefObject), the flags of automatically created objects, the deleted flag and the creation and
-- change times that the catalogue's queries use.
-- The business objects reach these tables through businessobject_cfg.xml.
ALTER TABLE ISObject ADD bitIsDeleted bit NOT NULL DEFAULT 0
GO
ALTER TABLE ISObject ADD bitIsDraft bit NOT NULL DEFAULT 0
GO
ALTER TABLE ISObject ADD intIDRefObject int NULL
GO
ALTER TABLE ISObject ADD bitIsAutocreated bit NOT NULL DEFAULT 0
GO
ALTER TABLE ISObject ADD bitHasUserModifications bit NOT NULL DEFAULT 0
GO
ALTER TABLE ISObject ADD datCreatedOn datetime NULL
GO
ALTER TABLE ISObject ADD datChangedOn datetime NULL
GO
CREATE TABLE [Level] (
	intIDLevel int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intIDParentLevel int NULL,
	intType tinyint NOT NULL DEFAULT 1,
	intOrdering int NULL,
	bitHidden bit NOT NULL DEFAULT 0,
	bitSaleForbidden bit NOT NULL DEFAULT 0,
	strThumbnail nvarchar(255) NULL,
	strIDThumbnail nvarchar(50) NULL,
	strPicture nvarchar(255) NULL,
	strIDPicture nvarchar(50) NULL,
	strPropertyKinds nvarchar(100) NULL,
	strExternalCategoryForGoogleCZ nvarchar(500) NULL,
	strExternalCategoryForGoogleSK nvarchar(500) NULL,
	strExternalCategoryForHeurekaCZ nvarchar(500) NULL,
	strExternalCategoryForHeurekaSK nvarchar(500) NULL,
	strExternalCategoryForZboziCZ nvarchar(500) NULL
)
GO
CREATE INDEX IX_Level_Parent ON [Level] (intIDParentLevel)
GO
CREATE TABLE LevelLangAttrs (
	intIDRow int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDLevel int NOT NULL,
	intIDLanguage int NOT NULL,
	strName nvarchar(200) NULL,
	strDescription nvarchar(max) NULL,
	strEnhancedDescription nvarchar(max) NULL,
	strKeywords nvarchar(1000) NULL,
	strTitle nvarchar(500) NULL,
	strPageDescription nvarchar(1000) NULL,
	strFriendlyName nvarchar(200) NULL,
	strAutoFriendlyName nvarchar(200) NULL,
	strOldUrl nvarchar(500) NULL,
	strBanner nvarchar(255) NULL,
	strIDBanner nvarchar(50) NULL
)
GO
-- The root of the level tree ("all"), under which the departments are created.
INSERT INTO ISObject (strTextID) VALUES ('LEVELROOT'); INSERT INTO [Level] (intIDISObject, intType) VALUES (SCOPE_IDENTITY(), 4)
GO
CREATE TABLE ProductBase (
	intIDProductBase int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strCatalogueNumber nvarchar(100) NULL,
	Type smallint NOT NULL DEFAULT 0,
	strOldUrl nvarchar(500) NULL,
	intIDLanguage int NULL
)
GO
CREATE INDEX IX_ProductBase_CatalogueNumber ON ProductBase (strCatalogueNumber)
GO
CREATE TABLE ProductBaseLangAttrs (
	intIDRow int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProductBase int NOT NULL,
	intIDLanguage int NOT NULL,
	strName nvarchar(500) NULL,
	strDescription nvarchar(max) NULL,
	strFriendlyName nvarchar(500) NULL,
	strAutoFriendlyName nvarchar(500) NULL,
	strOldUrl nvarchar(500) NULL,
	EnhancedDescription nvarchar(max) NULL
)
GO
CREATE TABLE Product (
	intIDProduct int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intIDProductBase int NOT NULL,
	intIDManufacturer int NULL,
	intIDSupplier int NULL,
	intIDVATRate int NULL,
	intIDCurrency int NULL,
	dblAmountInStore float NULL,
	dblReservedAmount float NULL,
	bitSubtractReservedFromAmountInStore bit NOT NULL DEFAULT 0,
	bitSaleForbidden bit NOT NULL DEFAULT 0,
	bitForbidden bit NOT NULL DEFAULT 0,
	bitAGHidden bit NOT NULL DEFAULT 0,
	bitNotInStore bit NOT NULL DEFAULT 0,
	bitSoldOut bit NOT NULL DEFAULT 0,
	strThumbnail nvarchar(255) NULL,
	strPicture nvarchar(255) NULL,
	intAGIDTemplateProduct int NULL,
	intCanBuyForPoints smallint NULL,
	dblPriceInPoints float NULL,
	intPointsGain int NULL,
	dblActionDiscountValue float NULL,
	strAuctionTitle nvarchar(500) NULL,
	strAuctionDescription nvarchar(max) NULL,
	dblAuctionPrice float NULL,
	strAuctionPicture nvarchar(255) NULL,
	datAddedOn datetime NULL
)
GO
CREATE TABLE Inlevels (
	intIDInlevels int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProduct int NOT NULL,
	intIDLevel int NOT NULL,
	bitInherited bit NOT NULL DEFAULT 0,
	bitHidden bit NOT NULL DEFAULT 0
)
GO
CREATE INDEX IX_Inlevels_Product ON Inlevels (intIDProduct)
GO
CREATE INDEX IX_Inlevels_Level ON Inlevels (intIDLevel)
GO
CREATE TABLE CoupledProduct (
	intIDRow int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProduct int NOT NULL,
	intIDCoupledProduct int NOT NULL,
	intSignificance int NOT NULL DEFAULT 0,
	bitAutocreated bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE Price (
	intIDPrice int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProduct int NOT NULL,
	intIDPriceList int NULL,
	dblValue float NULL
)
GO
CREATE TABLE ProductInDiscount (
	intIDProductInDiscount int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProduct int NOT NULL,
	intIDDiscount int NOT NULL
)
GO
CREATE TABLE ComponentGroupForProduct (
	intIDComponentGroupForProduct int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProduct int NOT NULL,
	strName nvarchar(200) NULL,
	intOrdering int NULL
)
GO
CREATE TABLE ExternalCategoryForProduct (
	intIDExternalCategoryForProduct int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProduct int NOT NULL,
	strServiceName nvarchar(100) NOT NULL,
	strCategoryPath nvarchar(1000) NULL
)
GO
CREATE TABLE [Property] (
	intIDProperty int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL,
	intType int NULL,
	strDescription nvarchar(1000) NULL
)
GO
CREATE TABLE PropertyTextValue (
	intIDPropertyTextValue int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intIDProperty int NOT NULL,
	intOrdering int NULL
)
GO
CREATE TABLE PropertyTextValueLangAttrs (
	intIDRow int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDPropertyTextValue int NOT NULL,
	intIDLanguage int NOT NULL,
	strValue nvarchar(1000) NULL
)
GO
CREATE TABLE ProductPropertyRefinement (
	intIDProductPropertyRefinement int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProduct int NOT NULL,
	intIDProperty int NOT NULL,
	intIDDefaultPropertyTextValue int NULL,
	bitSelectable bit NOT NULL DEFAULT 0,
	bitAutoCreated bit NOT NULL DEFAULT 0,
	intOrdering int NULL
)
GO
CREATE TABLE ProductPropertyTextValueRefinement (
	intIDRow int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProductPropertyRefinement int NOT NULL,
	intIDPropertyTextValue int NOT NULL,
	bitIsDefault bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE Supplier (
	intIDSupplier int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL
)
GO
CREATE TABLE URLReference (
	intIDURLReference int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NOT NULL,
	intReferenceType smallint NOT NULL DEFAULT 0,
	bitProtected bit NOT NULL DEFAULT 0,
	bitLangInDependent bit NOT NULL DEFAULT 0,
	strURLAddress nvarchar(1000) NULL,
	strDescription nvarchar(1000) NULL,
	intWindowType smallint NOT NULL DEFAULT 0,
	intOrdering int NULL,
	strGuid nvarchar(50) NULL,
	strIcon nvarchar(255) NULL,
	strIconGuid nvarchar(50) NULL,
	strFileList nvarchar(max) NULL
)
GO
CREATE INDEX IX_URLReference_ISObject ON URLReference (intIDISObject)
GO
CREATE TABLE URLReferenceLangAttrs (
	intIDRow int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDURLReference int NOT NULL,
	intIDLanguage int NOT NULL,
	strFileList nvarchar(max) NULL,
	strURLAddress nvarchar(1000) NULL,
	strDescription nvarchar(1000) NULL
)
GO
