-- Marketing of the business layer (Quaretix.InShop.BusinessLayer.OrderGifts, ...Loyalty): the price ranges of order gifts
-- with the products given in them, and the time an object was last sent to the shop server (ISObject.ServerUpdating).
-- The settings of gifts (ORDERGIFTS), of the loyalty programme (LOYALTY), of surcharges (EXTRAPAY, its group
-- subsections and group labels shipped below) and of volume discounts (VOLUMEDISCOUNT) are global-setting sections.
ALTER TABLE ISObject ADD datServerUpdating datetime NULL
GO
CREATE TABLE OrderGiftRange (
	intIDOrderGiftRange int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	bitEnabled bit NOT NULL DEFAULT 1,
	numMinOrderPriceWithVat float NOT NULL DEFAULT 0,
	intSelectionType int NOT NULL DEFAULT 0,
	intIDLevel int NULL,
	bitIncludeForbidden bit NOT NULL DEFAULT 0,
	bitIncludeHidden bit NOT NULL DEFAULT 0,
	numMinProductPriceWithVat float NULL,
	numMaxProductPriceWithVat float NULL,
	intMaxCount int NULL,
	bitRandom bit NOT NULL DEFAULT 0,
	strOrdering nvarchar(50) NULL,
	bitIsDesc bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE OrderGiftProduct (
	intIDOrderGiftProduct int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDOrderGiftRange int NOT NULL,
	intIDProduct int NOT NULL
)
GO
-- The settings of the surcharge groups (EnumDiscountType above 100): one subsection of EXTRAPAY per group, named after
-- the group, which the surcharges' settings dialog reads and writes.
INSERT INTO ISObject (strTextID) VALUES ('EXTRAPAY'); INSERT INTO GlobalSettSection (strSectionCode, intIDISObject) VALUES ('EXTRAPAY', SCOPE_IDENTITY())
GO
INSERT INTO GlobalSettSubSection (intIDGlobalSettSection, strSubSectionCode)
	SELECT S.intIDGlobalSettSection, G.strCode FROM GlobalSettSection S,
		(SELECT 'Paid' AS strCode UNION ALL SELECT 'Kid' UNION ALL SELECT 'User' UNION ALL SELECT 'User2' UNION ALL SELECT 'User3') G
	WHERE S.strSectionCode = 'EXTRAPAY'
GO
-- The label of each surcharge group in the shop (user texts of the layout model, LAY_Layout.sql), which the group's
-- settings dialog edits: <prefix>_Label with the prefix the dialog gives each group.
INSERT INTO ISObject (strTextID) VALUES ('settlingextrapay_Label')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'settlingextrapay_Label', 0)
INSERT INTO ISObject (strTextID) VALUES ('authorextrapay_Label')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'authorextrapay_Label', 0)
INSERT INTO ISObject (strTextID) VALUES ('userextrapay1_Label')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'userextrapay1_Label', 0)
INSERT INTO ISObject (strTextID) VALUES ('userextrapay2_Label')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'userextrapay2_Label', 0)
INSERT INTO ISObject (strTextID) VALUES ('userextrapay3_Label')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'userextrapay3_Label', 0)
GO
