-- Relation database of the data connectors (DataConnectorRelationDatabase of 050): for each connector and relation
-- table (Products, Customers, Orders...) the pairs of a shop object's ID and the accounting program's ID, with the
-- time of their last transfer.
CREATE TABLE DC_RelationRecord (
	intIDRelationRecord int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strConnector nvarchar(100) NOT NULL,
	strTable nvarchar(100) NOT NULL,
	strInShopID nvarchar(200) NOT NULL,
	strExternalID nvarchar(200) NOT NULL,
	datUpdated datetime NULL
)
GO
CREATE INDEX IX_DC_RelationRecord_InShop ON DC_RelationRecord (strConnector, strTable, strInShopID)
GO
CREATE INDEX IX_DC_RelationRecord_External ON DC_RelationRecord (strConnector, strTable, strExternalID)
GO
