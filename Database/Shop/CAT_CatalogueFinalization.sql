-- The catalogue's finalization after an import or a grouping (the autogrouping module 047 and the shop manager's
-- CatalogueFinalization call it): the product signs (new, action, tip, preparing, sale, hidden, Sign1-10), the order
-- of products by price and the delivery time (days), the inherited level memberships (a product of a level is in its
-- ancestors too, Inlevels.bitInherited) and the prefilled tables of the shop's lists: counts of visible products per
-- level (Ex: with the products shown only through their main product), the properties, their values and the
-- manufacturers used in a level, and the products with a sign or added lately.
ALTER TABLE Product ADD bitNewbie bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitAction bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitTip bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitPreparing bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSale bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitHidden bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSign1 bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSign2 bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSign3 bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSign4 bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSign5 bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSign6 bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSign7 bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSign8 bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSign9 bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD bitSign10 bit NOT NULL DEFAULT 0
GO
ALTER TABLE Product ADD numOrderingQByPrice float NULL
GO
ALTER TABLE ProductBase ADD numDeliveryTime float NULL
GO
CREATE TABLE ProductCountInLevel (
	intIDLevel int NOT NULL PRIMARY KEY,
	intProductCount int NOT NULL DEFAULT 0,
	intProductCountEx int NOT NULL DEFAULT 0
)
GO
CREATE TABLE PropertyUsedInLevel (
	intIDLevel int NOT NULL,
	intIDProperty int NOT NULL
)
GO
CREATE TABLE PropertyTextValueUsedInLevel (
	intIDLevel int NOT NULL,
	intIDPropertyTextValue int NOT NULL
)
GO
CREATE TABLE ManufacturerUsedInLevel (
	intIDLevel int NOT NULL,
	intIDManufacturer int NOT NULL
)
GO
CREATE TABLE SignedProduct (
	strSign nvarchar(20) NOT NULL,
	intIDProduct int NOT NULL
)
GO
CREATE PROCEDURE sp_update_all_inlevels AS
DELETE FROM Inlevels WHERE bitInherited = 1
DECLARE @added int
SET @added = 1
WHILE @added > 0
BEGIN
	INSERT INTO Inlevels (intIDProduct, intIDLevel, bitInherited, bitHidden)
	SELECT DISTINCT I.intIDProduct, L.intIDParentLevel, 1, 0
	FROM Inlevels I INNER JOIN [Level] L ON L.intIDLevel = I.intIDLevel
	WHERE L.intIDParentLevel IS NOT NULL
		AND NOT EXISTS (SELECT 1 FROM Inlevels X WHERE X.intIDProduct = I.intIDProduct AND X.intIDLevel = L.intIDParentLevel)
	SET @added = @@ROWCOUNT
END
GO
CREATE PROCEDURE sp_UpdateProductCountInLevel AS
DELETE FROM ProductCountInLevel
INSERT INTO ProductCountInLevel (intIDLevel, intProductCount, intProductCountEx)
SELECT I.intIDLevel, COUNT(DISTINCT CASE WHEN P.bitAGHidden = 0 AND P.bitHidden = 0 THEN P.intIDProduct END), 0
FROM Inlevels I INNER JOIN Product P ON P.intIDProduct = I.intIDProduct
	INNER JOIN ISObject O ON O.intIDISObject = P.intIDISObject AND O.bitIsDeleted = 0 AND O.bitIsDraft = 0
GROUP BY I.intIDLevel
GO
CREATE PROCEDURE sp_UpdateProductCountInLevelEx AS
UPDATE ProductCountInLevel SET intProductCountEx = (
	SELECT COUNT(DISTINCT P.intIDProduct) FROM Inlevels I INNER JOIN Product P ON P.intIDProduct = I.intIDProduct
		INNER JOIN ISObject O ON O.intIDISObject = P.intIDISObject AND O.bitIsDeleted = 0 AND O.bitIsDraft = 0
	WHERE I.intIDLevel = ProductCountInLevel.intIDLevel AND P.bitHidden = 0)
GO
CREATE PROCEDURE sp_UpdatePropertyUsedInLevel AS
DELETE FROM PropertyUsedInLevel
INSERT INTO PropertyUsedInLevel (intIDLevel, intIDProperty)
SELECT DISTINCT I.intIDLevel, R.intIDProperty
FROM Inlevels I INNER JOIN Product P ON P.intIDProduct = I.intIDProduct AND P.bitAGHidden = 0 AND P.bitHidden = 0
	INNER JOIN ProductPropertyRefinement R ON R.intIDProduct = P.intIDProduct
GO
CREATE PROCEDURE sp_UpdatePropertyTextValueUsedInLevel AS
DELETE FROM PropertyTextValueUsedInLevel
INSERT INTO PropertyTextValueUsedInLevel (intIDLevel, intIDPropertyTextValue)
SELECT DISTINCT I.intIDLevel, R.intIDDefaultPropertyTextValue
FROM Inlevels I INNER JOIN Product P ON P.intIDProduct = I.intIDProduct AND P.bitAGHidden = 0 AND P.bitHidden = 0
	INNER JOIN ProductPropertyRefinement R ON R.intIDProduct = P.intIDProduct
WHERE R.intIDDefaultPropertyTextValue IS NOT NULL
GO
CREATE PROCEDURE sp_UpdateManufacturerUsedInLevel AS
DELETE FROM ManufacturerUsedInLevel
INSERT INTO ManufacturerUsedInLevel (intIDLevel, intIDManufacturer)
SELECT DISTINCT I.intIDLevel, P.intIDManufacturer
FROM Inlevels I INNER JOIN Product P ON P.intIDProduct = I.intIDProduct AND P.bitAGHidden = 0 AND P.bitHidden = 0
WHERE P.intIDManufacturer IS NOT NULL
GO
CREATE PROCEDURE sp_UpdateActionProduct AS
DELETE FROM SignedProduct WHERE strSign = 'Action'
INSERT INTO SignedProduct (strSign, intIDProduct) SELECT 'Action', intIDProduct FROM Product WHERE bitAction = 1 AND bitAGHidden = 0 AND bitHidden = 0
GO
CREATE PROCEDURE sp_UpdateTipProduct AS
DELETE FROM SignedProduct WHERE strSign = 'Tip'
INSERT INTO SignedProduct (strSign, intIDProduct) SELECT 'Tip', intIDProduct FROM Product WHERE bitTip = 1 AND bitAGHidden = 0 AND bitHidden = 0
GO
CREATE PROCEDURE sp_UpdateSaleProduct AS
DELETE FROM SignedProduct WHERE strSign = 'Sale'
INSERT INTO SignedProduct (strSign, intIDProduct) SELECT 'Sale', intIDProduct FROM Product WHERE bitSale = 1 AND bitAGHidden = 0 AND bitHidden = 0
GO
CREATE PROCEDURE sp_UpdateNewBieProduct AS
DELETE FROM SignedProduct WHERE strSign = 'Newbie'
INSERT INTO SignedProduct (strSign, intIDProduct) SELECT 'Newbie', intIDProduct FROM Product WHERE bitNewbie = 1 AND bitAGHidden = 0 AND bitHidden = 0
GO
CREATE PROCEDURE sp_UpdateAddedOnProduct AS
DELETE FROM SignedProduct WHERE strSign = 'AddedOn'
INSERT INTO SignedProduct (strSign, intIDProduct) SELECT 'AddedOn', intIDProduct FROM Product WHERE datAddedOn IS NOT NULL AND bitAGHidden = 0 AND bitHidden = 0
GO
