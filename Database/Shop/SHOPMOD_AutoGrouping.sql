-- The autogrouping shop module (047): the groupings of products made by the grouping rules (a main product, the
-- rule, the grouping value, drafts of the Designer beside the published ones) and their members. The variants of a
-- grouping are also coupled with the main product in CoupledProduct (significance 7, autocreated); variants shown
-- only through their main product carry Product.bitAGHidden.
CREATE TABLE ProductGrouping (
	intIDProductGrouping int NOT NULL PRIMARY KEY,
	intIDRule int NULL,
	intIDMainProduct int NULL,
	strGroupingValue nvarchar(255) NULL,
	strPrevGroupingValue nvarchar(255) NULL,
	bitIsDraft bit NOT NULL DEFAULT 0,
	datCreatedOn datetime NULL DEFAULT (GETDATE()),
	datChangedOn datetime NULL
)
GO
CREATE TABLE ProductGroupingMember (
	intIDRow int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProductGrouping int NOT NULL,
	intIDProduct int NOT NULL,
	datCreatedOn datetime NULL DEFAULT (GETDATE())
)
GO
CREATE INDEX IX_ProductGroupingMember_Grouping ON ProductGroupingMember (intIDProductGrouping)
GO
