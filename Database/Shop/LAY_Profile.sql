-- Profiles of the shop (the layout module, Quaretix.InShop.LayoutModule): each profile is one face of the shop with
-- its own languages (LAY_ProfileLanguage); the default profile is the Designer's active profile (a new shop gets one
-- from UpgradeDB/installdb.sql).
CREATE TABLE LAY_Profile (
	intIDProfile int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	strName nvarchar(100) NOT NULL,
	bitIsDefault bit NOT NULL DEFAULT 0,
	intIDDefaultLevel int NULL,
	intIDDefaultPriceList int NULL,
	intIDDefaultPaymentMethod int NULL,
	intIDDefaultDeliveryMethod int NULL
)
GO
CREATE TABLE LAY_ProfileLanguage (
	intIDProfileLanguage int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProfile int NOT NULL,
	intIDLanguage int NOT NULL,
	bitIsDefault bit NOT NULL DEFAULT 0
)
GO
