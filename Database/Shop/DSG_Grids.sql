-- Column layouts of the Designer's grids (063 GridDefinition, 048 GridDefinitionEditorForm): each grid's default
-- columns, and the order, visibility, width and parameter that an account keeps for one variation of the grid.
CREATE TABLE DSG_Grids (
	intID int NOT NULL PRIMARY KEY,
	strName nvarchar(255) NOT NULL,
	intDescriptionTextID int NULL
)
GO
CREATE TABLE DSG_GridColumns (
	intGridID int NOT NULL,
	strName nvarchar(255) NOT NULL,
	intDisplayIndex int NOT NULL,
	intNameTextID int NULL,
	strTypeSpec nvarchar(50) NULL,
	strPropertyType nvarchar(255) NULL,
	bitVisible bit NOT NULL DEFAULT 1,
	intWidth int NOT NULL DEFAULT 100,
	PRIMARY KEY (intGridID, strName)
)
GO
CREATE TABLE DSG_GridColumnsToAccount (
	intGridID int NOT NULL,
	intAccountID int NOT NULL,
	intGridVariation int NOT NULL,
	strName nvarchar(255) NOT NULL,
	intDisplayIndex int NOT NULL,
	bitVisible bit NOT NULL,
	intWidth int NOT NULL,
	strPropertyUID nvarchar(255) NULL,
	PRIMARY KEY (intGridID, intAccountID, intGridVariation, strName)
)
GO
CREATE PROCEDURE DSG_Grids_Select @intGridID int AS
	SELECT intID, strName, intDescriptionTextID FROM DSG_Grids WHERE intID = @intGridID
GO
-- The grid's columns with the account's layout of the variation where it has one, else the defaults.
CREATE PROCEDURE DSG_GridColumns_SelectForAccount @intGridID int, @intAccountID int, @intGridVariation int AS
	SELECT c.strName, c.intNameTextID, c.strTypeSpec, c.strPropertyType,
		ISNULL(a.intDisplayIndex, c.intDisplayIndex) AS intDisplayIndex,
		ISNULL(a.bitVisible, c.bitVisible) AS bitVisible,
		ISNULL(a.intWidth, c.intWidth) AS intWidth,
		a.strPropertyUID
	FROM DSG_GridColumns c
	LEFT JOIN DSG_GridColumnsToAccount a ON a.intGridID = c.intGridID AND a.strName = c.strName
		AND a.intAccountID = @intAccountID AND a.intGridVariation = @intGridVariation
	WHERE c.intGridID = @intGridID
	ORDER BY ISNULL(a.intDisplayIndex, c.intDisplayIndex)
GO
CREATE PROCEDURE DSG_GridColumnsToAccount_Delete @intGridID int, @intAccountID int, @intGridVariation int AS
	DELETE FROM DSG_GridColumnsToAccount
	WHERE intGridID = @intGridID AND intAccountID = @intAccountID AND intGridVariation = @intGridVariation
GO
CREATE PROCEDURE DSG_GridColumnsToAccount_Insert @intGridID int, @intAccountID int, @intGridVariation int,
	@strName nvarchar(255), @intDisplayIndex int, @bitVisible bit, @intWidth int, @strPropertyUID nvarchar(255) AS
	INSERT INTO DSG_GridColumnsToAccount (intGridID, intAccountID, intGridVariation, strName, intDisplayIndex, bitVisible, intWidth, strPropertyUID)
	VALUES (@intGridID, @intAccountID, @intGridVariation, @strName, @intDisplayIndex, @bitVisible, @intWidth, @strPropertyUID)
GO
