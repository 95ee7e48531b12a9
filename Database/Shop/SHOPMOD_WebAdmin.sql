-- Web administration (068 Quaretix.InShop.Modules.WebAdmin): the news its news list (subaction NewsList,
-- DrawDataGridViewForNews) shows.
CREATE TABLE CMS_dummyNews (
	intNewsID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	datVisibilityFrom datetime NULL,
	datVisibilityTo datetime NULL,
	strText nvarchar(max) NULL
)
GO
