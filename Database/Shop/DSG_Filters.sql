-- User filters of the Designer (001 FilterManager): the searchable fields (constraints) of each module, and the
-- stored filters: a filter points at its first root level, levels form a tree through intParentID, each level holds
-- its conditions in order, a condition its additional conditions (e.g. the currency of a price). Filters without an
-- account are shared by every account (built-in fast filters, names starting with "$$").
CREATE TABLE DSG_Filters_Constraints (
	intID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	guidModuleID uniqueidentifier NOT NULL,
	strConstraint nvarchar(255) NOT NULL,
	strConstraintDescription nvarchar(255) NULL,
	strDataType nvarchar(255) NOT NULL,
	strPossibleValues nvarchar(4000) NULL,
	strPossibleValuesDescription nvarchar(4000) NULL
)
GO
CREATE TABLE DSG_Filters (
	intID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strName nvarchar(255) NOT NULL,
	intLevelID int NOT NULL,
	intAccountID int NULL,
	guidModuleID uniqueidentifier NOT NULL,
	bitIsFastFilter bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE DSG_Filters_Levels (
	intID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intOperator int NOT NULL,
	intParentID int NULL
)
GO
CREATE TABLE DSG_Filters_Conditions (
	intID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intLevelID int NOT NULL,
	intConstraintID int NOT NULL,
	intOperator int NOT NULL,
	intOrder int NOT NULL,
	strValue nvarchar(4000) NULL,
	strPropertyUID nvarchar(255) NULL
)
GO
CREATE TABLE DSG_Filters_AdditionalConditions (
	intID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intConditionID int NOT NULL,
	strConstraintName nvarchar(255) NOT NULL,
	intOperator int NOT NULL,
	strValue nvarchar(4000) NULL
)
GO
CREATE PROCEDURE DSG_Filters_GetConstraints @guidModuleID uniqueidentifier AS
	SELECT intID, strConstraint, strConstraintDescription, strDataType, strPossibleValues, strPossibleValuesDescription
	FROM DSG_Filters_Constraints WHERE guidModuleID = @guidModuleID ORDER BY intID
GO
CREATE PROCEDURE DSG_Filters_GetAllConstraints AS
	SELECT intID, guidModuleID, strConstraint, strConstraintDescription, strDataType, strPossibleValues, strPossibleValuesDescription
	FROM DSG_Filters_Constraints ORDER BY intID
GO
CREATE PROCEDURE DSG_Filters_SelectModuleFilters @guidModuleID uniqueidentifier, @intAccountID int AS
	SELECT intID, strName, bitIsFastFilter FROM DSG_Filters
	WHERE guidModuleID = @guidModuleID AND (intAccountID = @intAccountID OR intAccountID IS NULL)
	ORDER BY strName
GO
CREATE PROCEDURE DSG_Filters_SelectFilter @intFilterID int AS
	SELECT intID, strName, intLevelID, intAccountID, guidModuleID, bitIsFastFilter FROM DSG_Filters WHERE intID = @intFilterID
GO
-- The filter's level tree, each level after its parent.
CREATE PROCEDURE DSG_Filters_SelectLevelsByFilterID @intFilterID int AS
	WITH Tree (intID, intOperator, intParentID, intDepth) AS (
		SELECT l.intID, l.intOperator, l.intParentID, 0
		FROM DSG_Filters_Levels l INNER JOIN DSG_Filters f ON f.intLevelID = l.intID WHERE f.intID = @intFilterID
		UNION ALL
		SELECT l.intID, l.intOperator, l.intParentID, t.intDepth + 1
		FROM DSG_Filters_Levels l INNER JOIN Tree t ON l.intParentID = t.intID
	)
	SELECT intID, intOperator, intParentID FROM Tree ORDER BY intDepth, intID
GO
CREATE PROCEDURE DSG_Filters_SelectConditionsInLevel @intLevelID int AS
	SELECT intID, intConstraintID, intOperator, intOrder, strValue, strPropertyUID
	FROM DSG_Filters_Conditions WHERE intLevelID = @intLevelID ORDER BY intOrder, intID
GO
CREATE PROCEDURE DSG_Filters_SelectAdditionalConditions @intConditionID int AS
	SELECT intID, strConstraintName, intOperator, strValue
	FROM DSG_Filters_AdditionalConditions WHERE intConditionID = @intConditionID ORDER BY intID
GO
CREATE PROCEDURE DSG_Filters_InsertLevel @intOperator int, @intParentID int AS
	INSERT INTO DSG_Filters_Levels (intOperator, intParentID) VALUES (@intOperator, @intParentID)
	SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE DSG_Filters_InsertCondition @intLevelID int, @intConstraintID int, @intOperator int, @intOrder int,
	@strValue nvarchar(4000), @strPropertyUID nvarchar(255) AS
	INSERT INTO DSG_Filters_Conditions (intLevelID, intConstraintID, intOperator, intOrder, strValue, strPropertyUID)
	VALUES (@intLevelID, @intConstraintID, @intOperator, @intOrder, @strValue, @strPropertyUID)
	SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE DSG_Filters_InsertAdditionalCondition @intConditionID int, @strConstraintName nvarchar(255),
	@intOperator int, @strValue nvarchar(4000) AS
	INSERT INTO DSG_Filters_AdditionalConditions (intConditionID, strConstraintName, intOperator, strValue)
	VALUES (@intConditionID, @strConstraintName, @intOperator, @strValue)
	SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE DSG_Filters_InsertFilter @strName nvarchar(255), @intLevelID int, @intAccountID int,
	@guidModuleID uniqueidentifier, @bitIsFastFilter bit AS
	INSERT INTO DSG_Filters (strName, intLevelID, intAccountID, guidModuleID, bitIsFastFilter)
	VALUES (@strName, @intLevelID, @intAccountID, @guidModuleID, @bitIsFastFilter)
	SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE DSG_Filters_UpdateFilter @intFilterID int, @strName nvarchar(255), @intLevelID int, @bitIsFastFilter bit AS
	UPDATE DSG_Filters SET strName = @strName, intLevelID = @intLevelID, bitIsFastFilter = @bitIsFastFilter
	WHERE intID = @intFilterID
GO
-- Removes the filter's levels with their conditions; the filter row stays (it gets new levels).
CREATE PROCEDURE DSG_Filters_DeleteLevelsTree @intFilterID int AS
	WITH Tree (intID) AS (
		SELECT l.intID FROM DSG_Filters_Levels l INNER JOIN DSG_Filters f ON f.intLevelID = l.intID WHERE f.intID = @intFilterID
		UNION ALL
		SELECT l.intID FROM DSG_Filters_Levels l INNER JOIN Tree t ON l.intParentID = t.intID
	)
	DELETE FROM DSG_Filters_AdditionalConditions WHERE intConditionID IN
		(SELECT c.intID FROM DSG_Filters_Conditions c INNER JOIN Tree t ON c.intLevelID = t.intID);
	WITH Tree (intID) AS (
		SELECT l.intID FROM DSG_Filters_Levels l INNER JOIN DSG_Filters f ON f.intLevelID = l.intID WHERE f.intID = @intFilterID
		UNION ALL
		SELECT l.intID FROM DSG_Filters_Levels l INNER JOIN Tree t ON l.intParentID = t.intID
	)
	DELETE FROM DSG_Filters_Conditions WHERE intLevelID IN (SELECT intID FROM Tree);
	WITH Tree (intID) AS (
		SELECT l.intID FROM DSG_Filters_Levels l INNER JOIN DSG_Filters f ON f.intLevelID = l.intID WHERE f.intID = @intFilterID
		UNION ALL
		SELECT l.intID FROM DSG_Filters_Levels l INNER JOIN Tree t ON l.intParentID = t.intID
	)
	DELETE FROM DSG_Filters_Levels WHERE intID IN (SELECT intID FROM Tree)
GO
CREATE PROCEDURE DSG_Filters_DeleteFilter @intFilterID int AS
	EXEC DSG_Filters_DeleteLevelsTree @intFilterID
	DELETE FROM DSG_Filters WHERE intID = @intFilterID
GO
-- The searchable fields of the order list (Orders module, 086): the order's state (EnumOrderState).
INSERT INTO DSG_Filters_Constraints (guidModuleID, strConstraint, strConstraintDescription, strDataType, strPossibleValues, strPossibleValuesDescription)
	VALUES ('BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9', 'OrderState', 'State', 'System.Int32', '1|2|3|4|5|6|7|8|9|10|11|12|13',
	'Accepted by dealer|Canceled|Completely executed|Accepted by warehouse|Partially executed|Executing|Shipped|Dropped|Reaction|Successfully delivered|Undelivered|Returned in trial period|Returned as complaint')
GO
-- The other fields of the lists that show the filter bar, as their columns: the order list's number and creation time,
-- the accounts list (Accounts module, 096) and the goods list (Products module); the names are the business layer's
-- constraints (constraint_cfg.xml) over the lists' queries.
INSERT INTO DSG_Filters_Constraints (guidModuleID, strConstraint, strConstraintDescription, strDataType) VALUES
	('BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9', 'OrderNumber', 'Order number', 'System.String'),
	('BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9', 'OrderCreatedOn', 'Created on', 'System.DateTime'),
	('7B5C485D-35E2-437B-96D9-74874800D58E', 'AccountUsername', 'User name', 'System.String'),
	('7B5C485D-35E2-437B-96D9-74874800D58E', 'FirstName', 'First name', 'System.String'),
	('7B5C485D-35E2-437B-96D9-74874800D58E', 'LastName', 'Surname', 'System.String'),
	('7B5C485D-35E2-437B-96D9-74874800D58E', 'FirmName', 'Company', 'System.String'),
	('7B5C485D-35E2-437B-96D9-74874800D58E', 'SubjectStreet', 'Street', 'System.String'),
	('7B5C485D-35E2-437B-96D9-74874800D58E', 'ContactCity', 'City', 'System.String'),
	('7B5C485D-35E2-437B-96D9-74874800D58E', 'ContactEmail', 'E-mail', 'System.String'),
	('7B5C485D-35E2-437B-96D9-74874800D58E', 'ContactPhone', 'Phone', 'System.String'),
	('7B5C485D-35E2-437B-96D9-74874800D58E', 'LastAccess', 'Last access', 'System.DateTime'),
	('1D518F87-CD77-405D-97EE-C0621487B75A', 'CatalogueNumber', 'Catalogue number', 'System.String'),
	('1D518F87-CD77-405D-97EE-C0621487B75A', 'ProductName', 'Name', 'System.String')
GO
