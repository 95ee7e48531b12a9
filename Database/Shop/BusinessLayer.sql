-- Business layer core (Quaretix.InShop.BusinessLayer): the shared ISObject record with its names in the languages
-- (ISObjectLanguageAttrs), currencies, languages, account groups, accounts with their subjects and contact
-- addresses, sessions and the server-garbage values (SVR_Garbage), the function rights of accounts and access groups
-- (AccountRight), nests, and the shop objects the Designer lists (delivery and payment methods, countries, VAT
-- rates, storerooms, price lists, manufacturers, generic groups, global-setting subsections); the catalogue (levels,
-- products, properties, URL references) is in CAT_Catalogue.sql.
-- The business objects reach these tables through businessobject_cfg.xml.
CREATE TABLE ISObject (
	intIDISObject int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObjectType int NULL,
	strTextID nvarchar(100) NULL,
	strExternalID nvarchar(100) NULL,
	strUniqueID nvarchar(100) NULL
)
GO
CREATE TABLE ISObjectLanguageAttrs (
	intIDLanguageAttrs int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NOT NULL,
	intIDLanguage int NOT NULL,
	strName nvarchar(200) NULL
)
GO
CREATE TABLE Currency (
	intIDCurrency int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strCode nvarchar(10) NOT NULL,
	strSymbol nvarchar(10) NULL,
	bitIsRoot bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE [Language] (
	intIDLanguage int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(100) NOT NULL,
	intIDCurrency int NULL,
	bitIsDefault bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE AccountGroup (
	intIDAccountGroup int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strName nvarchar(100) NOT NULL
)
GO
CREATE TABLE Account (
	intIDAccount int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strUsername nvarchar(100) NOT NULL,
	strHashPassword nvarchar(200) NULL,
	bitDisabled bit NOT NULL DEFAULT 0,
	bitIsAnonymous bit NOT NULL DEFAULT 0,
	intIDRole int NOT NULL,
	intIDAccessGroup int NULL,
	intIDSubject int NULL
)
GO
CREATE UNIQUE INDEX IX_Account_Username ON Account (strUsername)
GO
CREATE TABLE Subject (
	intIDSubject int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDContactAddress int NULL
)
GO
CREATE TABLE Address (
	intIDAddress int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strFirstName nvarchar(100) NULL,
	strSurname nvarchar(100) NULL
)
GO
CREATE TABLE [Session] (
	intIDSession int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDAccount int NOT NULL,
	datCreated datetime NOT NULL,
	strMachineName nvarchar(100) NULL,
	intIDNest int NULL
)
GO
CREATE TABLE SVR_Garbage (
	strKey nvarchar(200) NOT NULL PRIMARY KEY,
	strValue nvarchar(max) NULL
)
GO
-- The account of visitors who are not logged in; it has no password, so nobody can log in with it (the start data
-- makes it the visitors' Guest, which the shop manager logs visitors in with).
INSERT INTO Account (strUsername, bitIsAnonymous, intIDRole) VALUES ('anonymous', 1, 0)
GO
-- Rights to Designer functions (e.g. MANAGER.SETTING): given to one account or to an access group (Account.intIDAccessGroup).
CREATE TABLE AccountRight (
	intIDAccountRight int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDAccount int NULL,
	intIDAccountGroup int NULL,
	strFunctionClass nvarchar(100) NOT NULL
)
GO
CREATE TABLE Nest (
	intIDNest int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strTextID nvarchar(100) NOT NULL
)
GO
-- The nest the Designer works from (its login takes the session's nest "Server").
INSERT INTO Nest (strTextID) VALUES ('Server')
GO
CREATE TABLE GlobalSettSection (
	intIDGlobalSettSection int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strSectionCode nvarchar(100) NOT NULL
)
GO
CREATE TABLE GlobalSettSubSection (
	intIDGlobalSettSubSection int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDGlobalSettSection int NULL,
	strSubSectionCode nvarchar(200) NOT NULL
)
GO
CREATE TABLE GlobalSettValue (
	intIDGlobalSettValue int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDGlobalSettSubSection int NOT NULL,
	strKeyName nvarchar(200) NOT NULL,
	strValue nvarchar(max) NULL,
	strDefaultValue nvarchar(max) NULL,
	strValueType nvarchar(100) NULL
)
GO
CREATE TABLE [DeliveryMethod] (
	intIDDeliveryMethod int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	bitEnabled bit NOT NULL DEFAULT 1,
	strName nvarchar(200) NOT NULL
)
GO
CREATE TABLE [PaymentMethod] (
	intIDPaymentMethod int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	bitEnabled bit NOT NULL DEFAULT 1,
	strName nvarchar(200) NOT NULL
)
GO
CREATE TABLE [Country] (
	intIDCountry int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL
)
GO
CREATE TABLE [VATRate] (
	intIDVATRate int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL
)
GO
CREATE TABLE [Storeroom] (
	intIDStoreroom int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL
)
GO
CREATE TABLE [PriceList] (
	intIDPriceList int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL
)
GO
CREATE TABLE [Manufacturer] (
	intIDManufacturer int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL
)
GO
CREATE TABLE [GenericGroup] (
	intIDGenericGroup int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intGenericGroupType smallint NULL,
	strName nvarchar(200) NOT NULL
)
GO
