-- Categories of the catalogue (the Designer's categories module, 078): the custom fields of any ISObject
-- (ISObjectOwnField: texts per language, numbers and dates under language 0), saved with their object. The product
-- save rules of a level are ProductSaveRule rows (SM_ShopManager.sql) whose intIDISObject is the level's ISObject.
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
