-- Designer settings per account (002 SQLConfig, SqlSettingsProvider): a tree of sections (elements), the key names
-- in each section and every account's values. A value over 4000 characters is kept in strLongValue.
CREATE TABLE DSG_UserSettings_Element (
	intID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strElementName nvarchar(255) NOT NULL,
	intElementParentID int NULL
)
GO
CREATE TABLE DSG_UserSettings_KeyName (
	intID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intElementID int NOT NULL,
	strKeyName nvarchar(255) NOT NULL
)
GO
CREATE TABLE DSG_UserSettingsToAccount (
	intAccountID int NOT NULL,
	intKeyNameID int NOT NULL,
	intElementID int NOT NULL,
	strValue nvarchar(4000) NULL,
	strValueType nvarchar(255) NULL,
	strLongValue nvarchar(max) NULL,
	PRIMARY KEY (intAccountID, intKeyNameID)
)
GO
-- Sections with their full path (names joined by @chSeparator), parents before their children.
CREATE PROCEDURE DSG_UserSettings_Element_GetElements @chSeparator nchar(1) AS
	WITH Tree (intID, strElementName, strFullName, intElementParentID, intLevel) AS (
		SELECT intID, strElementName, CAST(strElementName AS nvarchar(4000)), intElementParentID, 0
		FROM DSG_UserSettings_Element WHERE intElementParentID IS NULL
		UNION ALL
		SELECT e.intID, e.strElementName, CAST(t.strFullName + @chSeparator + e.strElementName AS nvarchar(4000)), e.intElementParentID, t.intLevel + 1
		FROM DSG_UserSettings_Element e INNER JOIN Tree t ON e.intElementParentID = t.intID
	)
	SELECT intID, strElementName, strFullName, intElementParentID FROM Tree ORDER BY intLevel, intID
GO
CREATE PROCEDURE DSG_UserSettings_KeyName_GetKeynames AS
	SELECT intID, intElementID, strKeyName FROM DSG_UserSettings_KeyName
GO
CREATE PROCEDURE DSG_UserSettings_GetSettings @intAccountID int AS
	SELECT intElementID, intKeyNameID, strValueType, ISNULL(strValue, strLongValue) AS strValue
	FROM DSG_UserSettingsToAccount WHERE intAccountID = @intAccountID
GO
-- Returns the section's ID, inserting the section under its parent when it is not there yet.
CREATE PROCEDURE DSG_UserSettings_Element_Insert @strElementName nvarchar(255), @intElementParentID int AS
	DECLARE @intID int
	SELECT @intID = intID FROM DSG_UserSettings_Element
	WHERE strElementName = @strElementName AND ISNULL(intElementParentID, -1) = ISNULL(@intElementParentID, -1)
	IF @intID IS NULL
	BEGIN
		INSERT INTO DSG_UserSettings_Element (strElementName, intElementParentID) VALUES (@strElementName, @intElementParentID)
		SET @intID = SCOPE_IDENTITY()
	END
	SELECT @intID
GO
-- Returns the key name's ID, inserting the name into its section when it is not there yet.
CREATE PROCEDURE DSG_UserSettings_KeyName_Insert @strKeyName nvarchar(255), @intElementID int AS
	DECLARE @intID int
	SELECT @intID = intID FROM DSG_UserSettings_KeyName WHERE strKeyName = @strKeyName AND intElementID = @intElementID
	IF @intID IS NULL
	BEGIN
		INSERT INTO DSG_UserSettings_KeyName (intElementID, strKeyName) VALUES (@intElementID, @strKeyName)
		SET @intID = SCOPE_IDENTITY()
	END
	SELECT @intID
GO
CREATE PROCEDURE DSG_UserSettingsToAccount_Insert @intElementID int, @intAccountID int, @intKeyNameID int,
	@strValue nvarchar(4000), @strValueType nvarchar(255), @strLongValue nvarchar(max) AS
	DELETE FROM DSG_UserSettingsToAccount WHERE intAccountID = @intAccountID AND intKeyNameID = @intKeyNameID
	INSERT INTO DSG_UserSettingsToAccount (intAccountID, intKeyNameID, intElementID, strValue, strValueType, strLongValue)
	VALUES (@intAccountID, @intKeyNameID, @intElementID, @strValue, @strValueType, @strLongValue)
GO
CREATE PROCEDURE DSG_UserSettings_EraseKeyValue @intAccountID int, @intKeyNameID int AS
	DELETE FROM DSG_UserSettingsToAccount WHERE intAccountID = @intAccountID AND intKeyNameID = @intKeyNameID
GO
CREATE PROCEDURE DSG_UserSettings_EraseUserSettings @intAccountID int AS
	DELETE FROM DSG_UserSettingsToAccount WHERE intAccountID = @intAccountID
GO
CREATE PROCEDURE DSG_UserSettings_Erase AS
	DELETE FROM DSG_UserSettingsToAccount
	DELETE FROM DSG_UserSettings_KeyName
	DELETE FROM DSG_UserSettings_Element
GO
