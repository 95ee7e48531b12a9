-- Categories of the catalogue (the Designer's categories module, 078): the rules that set a flag of the products of a
-- level (ProductSaveRule: the flag by its ProductFlag name and its value, active or not), and the custom fields of any
-- ISObject (ISObjectOwnField: texts per language, numbers and dates under language 0), both saved with their object.
CREATE TABLE ProductSaveRule (
	intIDProductSaveRule int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intIDLevel int NOT NULL,
	strFlag nvarchar(100) NOT NULL,
	bitFlagValue bit NOT NULL DEFAULT 1,
	bitActive bit NOT NULL DEFAULT 1
)
GO
CREATE INDEX IX_ProductSaveRule_Level ON ProductSaveRule (intIDLevel)
GO
CREATE TABLE ISObjectOwnField (
	intIDISObjectOwnField int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NOT NULL,
	intIDLanguage int NOT NULL DEFAULT 0,
	strField nvarchar(50) NOT NULL,
	strValue nvarchar(max) NULL
)
GO
CREATE INDEX IX_ISObjectOwnField_ISObject ON ISObjectOwnField (intIDISObject)
GO
