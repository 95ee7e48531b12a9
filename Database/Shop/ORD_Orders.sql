-- Orders, customers, prices, discounts and settings of the business layer (Quaretix.InShop.BusinessLayer): the
-- columns these add to the core tables (built-in objects, names of currencies, account preferences, rights holders, address details,
-- firms, countries, global-setting sections), account groups and memberships, rights holders with their discounts, roles, orders with
-- ordered products, components of sets and chosen properties, custom order states, discount kinds and the VAT
-- rates of countries, invoices, parcel services. The business objects reach these tables through businessobject_cfg.xml.
ALTER TABLE ISObject ADD bitBuiltIn bit NOT NULL DEFAULT 0
GO
ALTER TABLE Account ADD intIDLanguage int NULL, intIDCurrency int NULL, intIDDeliveryMethod int NULL,
	intIDPaymentMethod int NULL, intIDPreSelectPriceList int NULL, intIDRightsHolder int NULL, strNote nvarchar(max) NULL,
	bitSendNews bit NOT NULL DEFAULT 0, bitPublicDeliveryAddress bit NOT NULL DEFAULT 0, datLastAccess datetime NULL,
	intPointsAccountAccess int NULL, bitIsDealer bit NOT NULL DEFAULT 0, datPasswordValidTo datetime NULL, intVersion int NULL
GO
ALTER TABLE AccountGroup ADD intIDISObject int NULL, intType smallint NOT NULL DEFAULT 0, intIDRightsHolder int NULL
GO
ALTER TABLE Subject ADD intIDDeliveryAddress int NULL, intIDInvoiceAddress int NULL, intIDFirm int NULL
GO
ALTER TABLE Address ADD strPreAcademic nvarchar(50) NULL, strPostAcademic nvarchar(50) NULL, strFirmName nvarchar(200) NULL,
	strStreet nvarchar(200) NULL, strStreetNo nvarchar(20) NULL, strStreetNo2 nvarchar(20) NULL, strCity nvarchar(100) NULL,
	strZipCode nvarchar(20) NULL, strState nvarchar(100) NULL, intIDCountry int NULL, strEmail nvarchar(200) NULL,
	strPhone nvarchar(50) NULL, strCellPhone nvarchar(50) NULL, strFax nvarchar(50) NULL, strTaxID nvarchar(50) NULL,
	strVerifiedTaxID nvarchar(50) NULL, intTaxPayerVerification smallint NOT NULL DEFAULT 0, datTaxPayerVerifiedOn datetime NULL,
	intTaxIDVerificationState int NOT NULL DEFAULT 0
GO
ALTER TABLE GlobalSettSection ADD intIDISObject int NULL, datChangedOn datetime NULL, bitChangedAndNotSend bit NOT NULL DEFAULT 0,
	intVersion int NULL
GO
ALTER TABLE Currency ADD strName nvarchar(100) NULL
GO
ALTER TABLE Country ADD strTextCode nvarchar(10) NULL, intIDCurrency int NULL, intIDDefaultLanguage int NULL
GO
CREATE TABLE Firm (
	intIDFirm int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strCompanyName nvarchar(200) NULL,
	strCompanyID nvarchar(50) NULL,
	strTaxID nvarchar(50) NULL,
	bitTaxPayer bit NOT NULL DEFAULT 0,
	strVerifiedTaxID nvarchar(50) NULL,
	intTaxPayerVerification smallint NOT NULL DEFAULT 0,
	datTaxPayerVerifiedOn datetime NULL,
	intTaxIDVerificationState int NOT NULL DEFAULT 0,
	intIDFirmAddress int NULL
)
GO
CREATE TABLE AccountInAccountGroup (
	intIDAccountInAccountGroup int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDAccount int NOT NULL,
	intIDAccountGroup int NOT NULL
)
GO
-- Holder of rights and discounts: 1 account, 2 account group, 3 role.
CREATE TABLE RightsHolder (
	intIDRightsHolder int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intRightsHolderType smallint NOT NULL DEFAULT 0
)
GO
-- Roles of accounts, keyed by EnumRole, each with its rights holder.
CREATE TABLE [Role] (
	intIDRole int NOT NULL PRIMARY KEY,
	strName nvarchar(100) NULL,
	intIDRightsHolder int NULL
)
GO
INSERT INTO RightsHolder (intRightsHolderType) VALUES (3)
INSERT INTO [Role] (intIDRole, strName, intIDRightsHolder) VALUES (0, 'ANONYMOUSROLE', SCOPE_IDENTITY())
INSERT INTO RightsHolder (intRightsHolderType) VALUES (3)
INSERT INTO [Role] (intIDRole, strName, intIDRightsHolder) VALUES (1, 'Customer', SCOPE_IDENTITY())
INSERT INTO RightsHolder (intRightsHolderType) VALUES (3)
INSERT INTO [Role] (intIDRole, strName, intIDRightsHolder) VALUES (2, 'Reseller', SCOPE_IDENTITY())
INSERT INTO RightsHolder (intRightsHolderType) VALUES (3)
INSERT INTO [Role] (intIDRole, strName, intIDRightsHolder) VALUES (3, 'Administrator', SCOPE_IDENTITY())
GO
-- Kinds of discounts (EnumDiscountType); those above 100 are the groups of order surcharges.
CREATE TABLE DiscountType (
	intIDDiscountType int NOT NULL PRIMARY KEY,
	strDescription nvarchar(200) NULL
)
GO
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (1, 'Osobní sleva')
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (2, 'Speciální sleva na kategorii')
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (3, 'Objemová sleva')
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (4, 'Sleva z nákupní ceny')
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (5, 'Sleva z doporučené ceny')
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (6, 'Sleva z minimální nákupní ceny')
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (101, 'Recyklační poplatek')
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (102, 'Autorský poplatek')
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (103, 'Uživatelský příplatek 1')
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (104, 'Uživatelský příplatek 2')
INSERT INTO DiscountType (intIDDiscountType, strDescription) VALUES (105, 'Uživatelský příplatek 3')
GO
CREATE TABLE Discount (
	intIDDiscount int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intDiscountType smallint NOT NULL,
	numValue float NOT NULL DEFAULT 0,
	numValueWithVat float NOT NULL DEFAULT 0,
	bitIsAbsolute bit NOT NULL DEFAULT 0,
	bitCustomerDiscount bit NOT NULL DEFAULT 0,
	numMinimumPrice float NOT NULL DEFAULT 0,
	numMaximumPrice float NOT NULL DEFAULT 0,
	intIDLevel int NULL,
	datValidSince datetime NULL,
	datValidThru datetime NULL,
	intVersion int NULL
)
GO
CREATE TABLE DiscountForRightsHolder (
	intIDDiscountForRightsHolder int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDDiscount int NOT NULL,
	intIDRightsHolder int NOT NULL
)
GO
CREATE TABLE [Order] (
	intIDOrder int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strOrderNumber nvarchar(50) NULL,
	intIDAccount int NULL,
	intState smallint NOT NULL DEFAULT 0,
	datCreatedOn datetime NULL,
	intIDDeliveryAddress int NULL,
	intIDInvoiceAddress int NULL,
	intIDDeliveryMethod int NULL,
	intIDPaymentMethod int NULL,
	intIDCurrency int NULL,
	numGainedPoints float NOT NULL DEFAULT 0,
	numUsedPoints float NOT NULL DEFAULT 0,
	strNote nvarchar(max) NULL,
	intVersion int NULL
)
GO
CREATE TABLE OrderedProduct (
	intIDOrderedProduct int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDOrder int NOT NULL,
	intIDProduct int NULL,
	bitIsComponent bit NOT NULL DEFAULT 0,
	strProductNameForCust nvarchar(400) NULL,
	strProductNameForMerch nvarchar(400) NULL,
	strCatalogueNumber nvarchar(100) NULL,
	numPieces float NOT NULL DEFAULT 0,
	strMeasurementUnit nvarchar(50) NULL,
	numPiecePrice float NOT NULL DEFAULT 0,
	numPiecePriceWithVAT float NOT NULL DEFAULT 0,
	numVATRateValue float NOT NULL DEFAULT 0
)
GO
CREATE TABLE ComponentOfOrderedProduct (
	intIDComponentOfOrderedProduct int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDOrderedProduct int NOT NULL,
	intIDOrderedProductBase int NOT NULL,
	intIDComponentGroup int NULL,
	strComponentGroupNameForCust nvarchar(200) NULL,
	strComponentGroupNameForMerch nvarchar(200) NULL
)
GO
CREATE TABLE DecidedProductProperty (
	intIDDecidedProductProperty int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDOrderedProduct int NOT NULL,
	strPropertyNameForCust nvarchar(200) NULL,
	strPropertyNameForMerch nvarchar(200) NULL,
	strValueForMerch nvarchar(max) NULL
)
GO
-- Custom order states (codes above the built-in EnumOrderState, each standing for a built-in inner state) and the
-- names given to states.
CREATE TABLE OrderStateMapping (
	intIDOrderStateMapping int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intState smallint NOT NULL,
	intInnerState smallint NOT NULL DEFAULT -1,
	strName nvarchar(200) NULL
)
GO
CREATE UNIQUE INDEX IX_OrderStateMapping_State ON OrderStateMapping (intState)
GO
CREATE TABLE CountryVATRate (
	intIDCountryVATRate int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDCountry int NOT NULL,
	intIDVATRate int NOT NULL,
	numValue float NOT NULL DEFAULT 0
)
GO
CREATE TABLE Invoice (
	intIDInvoice int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strInvoiceNumber nvarchar(50) NULL,
	intIDOrder int NULL,
	intIDAccount int NULL,
	datIssuedOn datetime NULL,
	datDueDate datetime NULL,
	numTotalPrice float NOT NULL DEFAULT 0,
	numTotalPriceWithVat float NOT NULL DEFAULT 0,
	intIDCurrency int NULL,
	bitPaid bit NOT NULL DEFAULT 0
)
GO
-- Parcel services (e.g. BALIKOBOT): merchant attributes, carriers, the delivery methods a service is used for, parcel
-- sets (collections ordered from a carrier; a negative status is a failed request) and parcels of orders.
CREATE TABLE ParcelService (
	intIDParcelService int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strCode nvarchar(50) NOT NULL,
	bitActive bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE ParcelServiceAttr (
	intIDParcelServiceAttr int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDParcelService int NOT NULL,
	strName nvarchar(200) NOT NULL,
	strValue nvarchar(max) NULL
)
GO
CREATE TABLE ParcelServiceCarrier (
	intIDCarrier int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDParcelService int NOT NULL,
	strCode nvarchar(50) NOT NULL,
	strName nvarchar(200) NULL
)
GO
CREATE TABLE ParcelServiceForDeliveryMethod (
	intIDParcelServiceForDeliveryMethod int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDParcelService int NOT NULL,
	intIDDeliveryMethod int NOT NULL,
	intIDCarrier int NULL,
	strServiceType nvarchar(100) NULL
)
GO
CREATE TABLE DeliveringParcelSet (
	intIDDeliveringParcelSet int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDCarrier int NULL,
	intStatus smallint NOT NULL DEFAULT 0,
	strErrors nvarchar(max) NULL,
	datCreated datetime NULL,
	datLastRequestOn datetime NULL,
	bitIsClosed bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE DeliveringParcel (
	intIDDeliveringParcel int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDOrder int NULL,
	intIDCarrier int NULL,
	intIDDeliveringParcelSet int NULL,
	intStatus smallint NOT NULL DEFAULT 0,
	bitRegistered bit NOT NULL DEFAULT 0,
	datCreated datetime NULL,
	datLastRequestOn datetime NULL
)
GO
