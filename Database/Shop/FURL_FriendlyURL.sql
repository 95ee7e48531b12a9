-- Friendly URLs (010): the redirections of the shop's domains (to another domain, adding or removing www, http and
-- https), the merchant's own URLs redirected elsewhere (sp_read_CustomUrl: the target of a requested path, or
-- nothing), the continuity of renamed items' URLs (the old friendly path of a level or product with its language,
-- kept some time) and the server values' procedure the module writes its state with (SVR_Insert_Garbage).
CREATE TABLE DomainRedirection (
	intIDDomainRedirection int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strDomain nvarchar(200) NOT NULL,
	intDomainRedirectionType smallint NOT NULL DEFAULT 0,
	strTargetDomain nvarchar(200) NULL,
	intProtocolRedirectionType smallint NOT NULL DEFAULT 0
)
GO
CREATE TABLE CustomUrl (
	intIDCustomUrl int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strRequestUrl nvarchar(400) NOT NULL,
	strTargetUrl nvarchar(400) NOT NULL
)
GO
CREATE PROCEDURE sp_read_CustomUrl @strRequestUrl nvarchar(400)
AS
SELECT strTargetUrl FROM CustomUrl WHERE strRequestUrl = @strRequestUrl
GO
CREATE PROCEDURE SVR_Insert_Garbage @strKey nvarchar(200), @strValue nvarchar(max)
AS
DELETE FROM SVR_Garbage WHERE strKey = @strKey;
INSERT INTO SVR_Garbage (strKey, strValue) VALUES (@strKey, @strValue)
GO
CREATE TABLE ContinuityURL (
	intIDContinuityURL int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intItemType int NOT NULL,
	intItemID int NOT NULL,
	intLanguageID int NOT NULL,
	strContinuityName nvarchar(255) NOT NULL,
	intContinuityParentID int NOT NULL,
	intContinuityPreferCustomNames int NOT NULL,
	strActualName nvarchar(255) NULL,
	intActualParentID int NULL,
	intActualPreferCustomNames int NULL,
	datCreated datetime NOT NULL DEFAULT GETDATE()
)
GO
CREATE PROCEDURE sp_insert_ContinuityURL @intItemType int, @intItemID int, @intLanguageID int, @strContinuityName nvarchar(255),
	@intContinuityParentID int, @intContinuityPreferCustomNames int, @strActualName nvarchar(255), @intActualParentID int,
	@intActualPreferCustomNames int
AS
INSERT INTO ContinuityURL (intItemType, intItemID, intLanguageID, strContinuityName, intContinuityParentID, intContinuityPreferCustomNames,
	strActualName, intActualParentID, intActualPreferCustomNames)
VALUES (@intItemType, @intItemID, @intLanguageID, @strContinuityName, @intContinuityParentID, @intContinuityPreferCustomNames,
	@strActualName, @intActualParentID, @intActualPreferCustomNames)
GO
CREATE PROCEDURE sp_read_ContinuityURL @strContinuityName nvarchar(255), @intContinuityParentID int, @intContinuityPreferCustomNames int
AS
SELECT intItemType, intItemID, intLanguageID FROM ContinuityURL
WHERE strContinuityName = @strContinuityName AND intContinuityParentID = @intContinuityParentID AND intContinuityPreferCustomNames = @intContinuityPreferCustomNames
GO
CREATE PROCEDURE sp_delete_ContinuityURL_OlderAs @days int
AS
DELETE FROM ContinuityURL WHERE datCreated < DATEADD(day, -@days, GETDATE())
GO
