-- Log of the suite: messages and timed actions written by LogObject (083) through LOG_InsertMessage and
-- LOG_InsertAction, and the error rows of ShopManager/BusinessCore (sp_write_log_error).
CREATE TABLE LOG_Message (
	guidID uniqueidentifier NOT NULL PRIMARY KEY,
	intLogFileID int NOT NULL,
	intShopID int NOT NULL,
	intUserID int NOT NULL,
	intPriority int NOT NULL,
	datTimeStamp datetime NOT NULL,
	intRequestType int NOT NULL,
	strMessage nvarchar(max) NULL,
	strDescription nvarchar(max) NULL
)
GO
CREATE TABLE LOG_Action (
	guidActionID uniqueidentifier NOT NULL PRIMARY KEY,
	intLogFileID int NOT NULL,
	intShopID int NOT NULL,
	intUserID int NOT NULL,
	intPriority int NOT NULL,
	datTimeStamp datetime NOT NULL,
	fltDuration float NOT NULL,
	intRequestType int NOT NULL,
	strMessage nvarchar(max) NULL,
	strDescription nvarchar(max) NULL
)
GO
CREATE TABLE LOG_Error (
	intIDError int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	datCreated datetime NOT NULL DEFAULT (GETDATE()),
	intSeverity int NOT NULL,
	intIDModule int NOT NULL,
	intIDAccount int NOT NULL,
	strAction nvarchar(500) NULL,
	strError nvarchar(max) NULL
)
GO
-- Parameters in the order LogObject passes its values.
CREATE PROCEDURE LOG_InsertMessage @guidID uniqueidentifier, @intLogFileID int, @intShopID int, @intUserID int,
	@intPriority int, @datTimeStamp datetime, @intRequestType int, @strMessage nvarchar(max), @strDescription nvarchar(max) AS
	INSERT INTO LOG_Message (guidID, intLogFileID, intShopID, intUserID, intPriority, datTimeStamp, intRequestType, strMessage, strDescription)
	VALUES (@guidID, @intLogFileID, @intShopID, @intUserID, @intPriority, @datTimeStamp, @intRequestType, @strMessage, @strDescription)
GO
CREATE PROCEDURE LOG_InsertAction @guidActionID uniqueidentifier, @intLogFileID int, @intShopID int, @intUserID int,
	@intPriority int, @datTimeStamp datetime, @fltDuration float, @intRequestType int, @strMessage nvarchar(max),
	@strDescription nvarchar(max) AS
	INSERT INTO LOG_Action (guidActionID, intLogFileID, intShopID, intUserID, intPriority, datTimeStamp, fltDuration, intRequestType, strMessage, strDescription)
	VALUES (@guidActionID, @intLogFileID, @intShopID, @intUserID, @intPriority, @datTimeStamp, @fltDuration, @intRequestType, @strMessage, @strDescription)
GO
CREATE PROCEDURE sp_write_log_error @intSeverity int, @intIDModule int, @intIDAccount int, @strAction nvarchar(500),
	@strError nvarchar(max) AS
	INSERT INTO LOG_Error (intSeverity, intIDModule, intIDAccount, strAction, strError)
	VALUES (@intSeverity, @intIDModule, @intIDAccount, @strAction, @strError)
GO
