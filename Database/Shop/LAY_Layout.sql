-- The layout of the shop (the layout module, Quaretix.InShop.LayoutModule), beside its profiles (LAY_Profile.sql):
-- configuration tags in tag groups, their typed properties with a value per profile (TagPropertiesValues), per
-- language (TagPropertyLangValue) and a default per template set; user texts in text groups with their text per
-- profile and language; skins (a template set and a schema) with the conditions under which they are used, template
-- sets, schemas and the images of the layout. Names and columns as the shop's own queries use them.
CREATE TABLE TagGroups (
	intIDTagGroups int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL,
	strDescription nvarchar(1000) NULL,
	intPriority int NOT NULL DEFAULT 0,
	datLastModification datetime NULL
)
GO
CREATE TABLE Tag (
	intIDTag int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDTagGroups int NOT NULL,
	strName nvarchar(200) NOT NULL,
	strDescription nvarchar(1000) NULL,
	intPriority int NOT NULL DEFAULT 0
)
GO
CREATE TABLE TagProperties (
	intIDTagProperties int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDTag int NOT NULL,
	strName nvarchar(200) NOT NULL,
	strDescription nvarchar(1000) NULL,
	strType nvarchar(200) NOT NULL,
	strDefaultValue nvarchar(max) NULL,
	strTextID nvarchar(200) NULL,
	strPossibleValues nvarchar(max) NULL,
	strPossibleTexts nvarchar(max) NULL,
	bitLangDependant bit NOT NULL DEFAULT 0,
	bitHidden bit NOT NULL DEFAULT 0,
	bitManagerHidden bit NOT NULL DEFAULT 0,
	bitIsRequired bit NOT NULL DEFAULT 0,
	intPriority int NOT NULL DEFAULT 0
)
GO
CREATE TABLE TagPropertiesValues (
	intIDTagPropertiesValues int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDTagProperties int NOT NULL,
	intIDProfile int NOT NULL,
	strValue nvarchar(max) NULL
)
GO
CREATE TABLE TagPropertyLangValue (
	intIDTagPropertyLangValue int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDTagProperties int NOT NULL,
	intIDProfile int NOT NULL,
	intIDLanguage int NOT NULL,
	strValue nvarchar(max) NULL,
	bitIsDefault bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE TagPropertiesDefValueForTemplate (
	intIDTagPropertiesDefValueForTemplate int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDTagProperties int NOT NULL,
	intIDTemplateSet int NOT NULL,
	strDefaultValue nvarchar(max) NULL,
	strPossibleValues nvarchar(max) NULL,
	strPossibleTexts nvarchar(max) NULL
)
GO
CREATE TABLE TextGroup (
	intIDTextGroup int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intIDParentTextGroup int NULL,
	strName nvarchar(200) NOT NULL,
	intPriority int NOT NULL DEFAULT 0,
	datLastModification datetime NULL
)
GO
CREATE TABLE UserText (
	intIDUserText int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strUserTextIdentifier nvarchar(200) NOT NULL,
	intCategory int NOT NULL DEFAULT 0
)
GO
CREATE UNIQUE INDEX IX_UserText_Identifier ON UserText (strUserTextIdentifier)
GO
CREATE TABLE UserTextInTextGroup (
	intIDUserTextInTextGroup int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDUserText int NOT NULL,
	intIDTextGroup int NOT NULL
)
GO
CREATE TABLE UserLanguageText (
	intIDUserLanguageText int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDUserText int NOT NULL,
	intIDProfile int NOT NULL,
	intIDLanguage int NOT NULL,
	strText nvarchar(max) NULL,
	strDefaultText nvarchar(max) NULL,
	bitUseUserText bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE TemplateSet (
	intIDTemplateSet int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL,
	strDirectory nvarchar(400) NULL
)
GO
CREATE TABLE [Schema] (
	intIDSchema int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL,
	strDirectory nvarchar(400) NULL,
	intIDOriginalSchema int NULL,
	strLayoutIdentifiers nvarchar(200) NULL,
	strPossibleSchemata nvarchar(2000) NULL,
	strInsertedLayoutCss nvarchar(200) NULL,
	intSelectedLayout int NOT NULL DEFAULT 0,
	strFilesPath nvarchar(400) NULL
)
GO
CREATE TABLE SchemaForTemplateSet (
	intIDSchemaForTemplateSet int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDTemplateSet int NOT NULL,
	intIDSchema int NOT NULL
)
GO
CREATE TABLE Skin (
	intIDSkin int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(200) NOT NULL,
	intIDTemplateSet int NULL,
	intIDDefaultTemplateSet int NULL,
	intIDSchema int NULL,
	intIDDefaultSchema int NULL
)
GO
CREATE TABLE SkinUsageCondition (
	intIDSkinUsageCondition int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDSkin int NOT NULL,
	intIDProfile int NULL,
	intIDLanguage int NULL,
	intIDLevel int NULL,
	intIDManufacturer int NULL,
	bitIsDefault bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE [Image] (
	intIDImage int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intIDSchema int NULL,
	strGuid nvarchar(100) NULL,
	strPath nvarchar(400) NULL,
	intWidth int NULL,
	intHeight int NULL
)
GO
-- places for the skin images (051, the Designer's "Skins" module): an identifier's image is the Image whose ISObject
-- ExternalID is the identifier's name, in the active skin's schema or inherited
CREATE TABLE ImageIdentifier (
	intIDImageIdentifier int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strName nvarchar(200) NOT NULL,
	strDescription nvarchar(1000) NULL,
	intPriority int NOT NULL DEFAULT 0
)
GO
