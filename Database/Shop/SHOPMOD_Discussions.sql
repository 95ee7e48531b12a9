-- Discussions (058 Quaretix.InShop.Modules.Discussions): forums (an ISObject each, found by its external ID, e.g.
-- PRODUCTDISCUSSION) shown in the profiles they are linked to, their posts (a tree by parent post, hung on the
-- ISObject of a product), votes on posts and product ballots with the sessions that allow one vote per visitor
-- (IP address and browser), and the configuration tags of the discussion forms.
CREATE TABLE DISC_Forum (
	intIDForum int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intIDBallotDefinition int NULL,
	bitAllowBallot bit NOT NULL DEFAULT 0,
	bitAnswerOnlyAdmin bit NOT NULL DEFAULT 0,
	bitAnswerAllowed bit NOT NULL DEFAULT 1,
	strTagGroups nvarchar(500) NULL
)
GO
CREATE TABLE DISC_ForumInProfile (
	intIDRow int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProfile int NOT NULL,
	intIDForum int NOT NULL
)
GO
CREATE TABLE DISC_Discussion (
	intIDDiscItem int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDParentItem int NULL,
	intIDForum int NULL,
	intIDAccount int NULL,
	intIDISObject int NULL,
	intIDISObjectType int NULL,
	strAuthor nvarchar(200) NULL,
	strEmail nvarchar(200) NULL,
	strIPAddress nvarchar(50) NULL,
	strSubject nvarchar(500) NULL,
	strContent nvarchar(max) NULL,
	intNodeLevel int NULL,
	intCntChildren int NULL,
	bitHidden bit NOT NULL DEFAULT 0,
	bitForbidden bit NOT NULL DEFAULT 0,
	datAdded datetime NULL,
	datLastChanged datetime NULL,
	bitAtr1 bit NOT NULL DEFAULT 0,
	bitAtr2 bit NOT NULL DEFAULT 0,
	bitAtr3 bit NOT NULL DEFAULT 0,
	intAtr4 int NULL,
	intAtr5 int NULL,
	intAtr6 int NULL,
	strAtr7 nvarchar(max) NULL,
	strAtr8 nvarchar(max) NULL,
	strAtr9 nvarchar(max) NULL,
	strPros nvarchar(max) NULL,
	strCons nvarchar(max) NULL,
	intBltVoice int NULL,
	intBltSuma int NULL,
	intBltCount int NULL,
	intMark int NULL,
	intSendReply smallint NOT NULL DEFAULT 0,
	strWWW nvarchar(500) NULL,
	strGUID nvarchar(50) NULL
)
GO
-- Each post with the root post of its thread and its path from the root (the keys zero-padded), by which a listing
-- orders threads and their replies.
CREATE VIEW DISC_DiscussionTree AS
WITH Tree (intIDDiscItem, intRootID, strPath) AS (
	SELECT intIDDiscItem, intIDDiscItem, CAST(RIGHT('0000000000' + CAST(intIDDiscItem AS nvarchar(10)), 10) AS nvarchar(4000))
	FROM DISC_Discussion WHERE intIDParentItem IS NULL OR intIDParentItem <= 0
	UNION ALL
	SELECT D.intIDDiscItem, T.intRootID, CAST(T.strPath + '/' + RIGHT('0000000000' + CAST(D.intIDDiscItem AS nvarchar(10)), 10) AS nvarchar(4000))
	FROM DISC_Discussion D INNER JOIN Tree T ON D.intIDParentItem = T.intIDDiscItem
)
SELECT intIDDiscItem, intRootID, strPath FROM Tree
GO
CREATE TABLE DISC_VoteSessions (
	intIDVoteSession int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDDiscItem int NOT NULL,
	strIPAddress nvarchar(50) NULL,
	strBrowserName nvarchar(100) NULL,
	strBrowserVersion nvarchar(50) NULL,
	strPlatform nvarchar(100) NULL,
	datLastVote datetime NOT NULL,
	intLastVote int NOT NULL DEFAULT 0
)
GO
CREATE TABLE BLT_BallotDefinition (
	intIDBallotDefinition int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intBallotType int NULL,
	intBallotTypeAuxiliary int NULL,
	strBallotName nvarchar(200) NULL,
	intBallotLevels int NULL,
	intVoiceExpires int NULL,
	bitAllowCheckSource bit NOT NULL DEFAULT 0,
	intBallotPeriodMinutes int NULL,
	fltAverageMask float NULL
)
GO
CREATE TABLE BLT_Ballot (
	intIDBallot int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDBallotDefinition int NULL,
	intIDISObject int NULL,
	intIDISObjectType int NULL,
	intVoices int NOT NULL DEFAULT 0,
	intSuma int NOT NULL DEFAULT 0,
	intMark1 int NOT NULL DEFAULT 0,
	intMark2 int NOT NULL DEFAULT 0,
	intMark3 int NOT NULL DEFAULT 0,
	intMark4 int NOT NULL DEFAULT 0,
	intMark5 int NOT NULL DEFAULT 0,
	intMark6 int NOT NULL DEFAULT 0,
	intMark7 int NOT NULL DEFAULT 0,
	intMark8 int NOT NULL DEFAULT 0,
	intMark9 int NOT NULL DEFAULT 0,
	intMark10 int NOT NULL DEFAULT 0
)
GO
CREATE TABLE BLT_Sessions (
	intIDSession int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDBallot int NOT NULL,
	strIPAddress nvarchar(50) NULL,
	strBrowserName nvarchar(100) NULL,
	strBrowserVersion nvarchar(50) NULL,
	strPlatform nvarchar(100) NULL,
	datLastBallot datetime NOT NULL
)
GO
-- Vote sessions of posts: the time and value of a visitor's last vote on a post.
CREATE PROCEDURE sp_create_DISC_VoteSessions @intIDDiscItem int, @strIPAddress nvarchar(50), @strBrowserName nvarchar(100),
	@strBrowserVersion nvarchar(50), @strPlatform nvarchar(100), @datLastVote datetime, @intLastVote int AS
INSERT INTO DISC_VoteSessions (intIDDiscItem, strIPAddress, strBrowserName, strBrowserVersion, strPlatform, datLastVote, intLastVote)
VALUES (@intIDDiscItem, @strIPAddress, @strBrowserName, @strBrowserVersion, @strPlatform, @datLastVote, @intLastVote)
GO
CREATE PROCEDURE sp_read_DISC_VoteSessionsByKeys @intIDDiscItem int, @strIPAddress nvarchar(50), @strBrowserName nvarchar(100),
	@strBrowserVersion nvarchar(50), @strPlatform nvarchar(100) AS
SELECT TOP 1 datLastVote, intLastVote FROM DISC_VoteSessions
WHERE intIDDiscItem = @intIDDiscItem AND strIPAddress = @strIPAddress AND strBrowserName = @strBrowserName
	AND strBrowserVersion = @strBrowserVersion AND strPlatform = @strPlatform
ORDER BY datLastVote DESC
GO
CREATE PROCEDURE sp_update_DISC_VoteSessions @intIDDiscItem int, @strIPAddress nvarchar(50), @strBrowserName nvarchar(100),
	@strBrowserVersion nvarchar(50), @strPlatform nvarchar(100), @datLastVote datetime, @intLastVote int AS
UPDATE DISC_VoteSessions SET datLastVote = @datLastVote, intLastVote = @intLastVote
WHERE intIDDiscItem = @intIDDiscItem AND strIPAddress = @strIPAddress AND strBrowserName = @strBrowserName
	AND strBrowserVersion = @strBrowserVersion AND strPlatform = @strPlatform
GO
-- Ballot sessions of products: the time of a visitor's last ballot.
CREATE PROCEDURE sp_create_BLT_Sessions @intIDBallot int, @strIPAddress nvarchar(50), @strBrowserName nvarchar(100),
	@strBrowserVersion nvarchar(50), @strPlatform nvarchar(100), @datLastBallot datetime AS
INSERT INTO BLT_Sessions (intIDBallot, strIPAddress, strBrowserName, strBrowserVersion, strPlatform, datLastBallot)
VALUES (@intIDBallot, @strIPAddress, @strBrowserName, @strBrowserVersion, @strPlatform, @datLastBallot)
GO
CREATE PROCEDURE sp_read_BLT_SessionsByKeys @intIDBallot int, @strIPAddress nvarchar(50), @strBrowserName nvarchar(100),
	@strBrowserVersion nvarchar(50), @strPlatform nvarchar(100) AS
SELECT TOP 1 datLastBallot FROM BLT_Sessions
WHERE intIDBallot = @intIDBallot AND strIPAddress = @strIPAddress AND strBrowserName = @strBrowserName
	AND strBrowserVersion = @strBrowserVersion AND strPlatform = @strPlatform
ORDER BY datLastBallot DESC
GO
CREATE PROCEDURE sp_update_BLT_Sessions @intIDBallot int, @strIPAddress nvarchar(50), @strBrowserName nvarchar(100),
	@strBrowserVersion nvarchar(50), @strPlatform nvarchar(100), @datLastBallot datetime AS
UPDATE BLT_Sessions SET datLastBallot = @datLastBallot
WHERE intIDBallot = @intIDBallot AND strIPAddress = @strIPAddress AND strBrowserName = @strBrowserName
	AND strBrowserVersion = @strBrowserVersion AND strPlatform = @strPlatform
GO
-- The addresses to tell of a new reply: the authors of the posts above it who asked for replies (intSendReply), each
-- with the code of its post by which it unsubscribes (a post gets its code when first needed).
CREATE PROCEDURE sp_get_DiscussEmails @intIDDiscItem int AS
UPDATE DISC_Discussion SET strGUID = NEWID() WHERE strGUID IS NULL
	AND intIDDiscItem IN (SELECT A.intIDDiscItem FROM DISC_DiscussionTree T INNER JOIN DISC_DiscussionTree A ON T.strPath LIKE A.strPath + '/%'
		WHERE T.intIDDiscItem = @intIDDiscItem)
SELECT D.strEmail, D.strGUID FROM DISC_DiscussionTree T
	INNER JOIN DISC_DiscussionTree A ON T.strPath LIKE A.strPath + '/%'
	INNER JOIN DISC_Discussion D ON D.intIDDiscItem = A.intIDDiscItem
WHERE T.intIDDiscItem = @intIDDiscItem AND D.intSendReply <> 0 AND D.strEmail IS NOT NULL AND D.strEmail <> ''
GO
-- Unsubscribing by a post's code: that post, or with @bitAllShop every post of its address, sends no more replies.
CREATE PROCEDURE sp_DISC_UnsubscribeEmail @strGUID nvarchar(50), @bitAllShop bit AS
UPDATE DISC_Discussion SET intSendReply = 0
WHERE strGUID = @strGUID
	OR (@bitAllShop = 1 AND strEmail IN (SELECT strEmail FROM DISC_Discussion WHERE strGUID = @strGUID))
GO
-- The shop's two forums (product discussions and product ratings) with the configuration tags of their forms, and the
-- product ballot (marks 1 to 5, one ballot per visitor a day).
INSERT INTO ISObject (intIDISObjectType, strTextID, strExternalID, strUniqueID) VALUES (6002, 'PRODUCTDISCUSSION', 'PRODUCTDISCUSSION', 'PRODUCTDISCUSSION')
GO
INSERT INTO DISC_Forum (intIDISObject, bitAllowBallot, bitAnswerOnlyAdmin, bitAnswerAllowed, strTagGroups)
SELECT MAX(intIDISObject), 1, 0, 1, 'Discussions' FROM ISObject WHERE strExternalID = 'PRODUCTDISCUSSION'
GO
INSERT INTO ISObject (intIDISObjectType, strTextID, strExternalID, strUniqueID) VALUES (6002, 'PRODUCTRATING', 'PRODUCTRATING', 'PRODUCTRATING')
GO
INSERT INTO DISC_Forum (intIDISObject, bitAllowBallot, bitAnswerOnlyAdmin, bitAnswerAllowed, strTagGroups)
SELECT MAX(intIDISObject), 1, 0, 1, 'ProductRatings' FROM ISObject WHERE strExternalID = 'PRODUCTRATING'
GO
INSERT INTO ISObject (intIDISObjectType, strTextID, strExternalID, strUniqueID) VALUES (6001, 'PRODUCTBALLOT', 'PRODUCTBALLOT', 'PRODUCTBALLOT')
GO
INSERT INTO BLT_BallotDefinition (intIDISObject, intBallotType, strBallotName, intBallotLevels, bitAllowCheckSource, intBallotPeriodMinutes)
SELECT MAX(intIDISObject), 1, N'Hodnocení výrobku', 5, 1, 1440 FROM ISObject WHERE strExternalID = 'PRODUCTBALLOT'
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('Discussions', 'Discussions', 'Discussions')
GO
INSERT INTO TagGroups (intIDISObject, strName, strDescription) SELECT MAX(intIDISObject), 'Discussions', N'Diskuse o výrobcích' FROM ISObject WHERE strExternalID = 'Discussions'
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('ProductRatings', 'ProductRatings', 'ProductRatings')
GO
INSERT INTO TagGroups (intIDISObject, strName, strDescription) SELECT MAX(intIDISObject), 'ProductRatings', N'Slovní hodnocení výrobků' FROM ISObject WHERE strExternalID = 'ProductRatings'
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), 'Disc_Settings', N'Přístup k diskusi' FROM TagGroups WHERE strName = 'Discussions'
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), 'ObligedEntriesForDiscussion', N'Povinné údaje příspěvku' FROM TagGroups WHERE strName = 'Discussions'
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), 'DiscussionEmailReport', N'Zprávy o příspěvcích' FROM TagGroups WHERE strName = 'Discussions'
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), 'ProductRating_Settings', N'Přístup k hodnocení' FROM TagGroups WHERE strName = 'ProductRatings'
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), 'ObligedEntriesForProductRating', N'Povinné údaje hodnocení' FROM TagGroups WHERE strName = 'ProductRatings'
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), 'ProductRatingEmailReport', N'Zprávy o hodnoceních' FROM TagGroups WHERE strName = 'ProductRatings'
GO
INSERT INTO TagProperties (intIDTag, strName, strType, strDefaultValue)
SELECT T.intIDTag, P.strName, P.strType, P.strDefaultValue FROM Tag T, (
	SELECT 'AccessType' AS strName, 'System.String' AS strType, 'writeall' AS strDefaultValue
	UNION ALL SELECT 'CaptchaEnabled', 'System.Boolean', 'False') P
WHERE T.strName IN ('Disc_Settings', 'ProductRating_Settings')
GO
INSERT INTO TagProperties (intIDTag, strName, strType, strDefaultValue)
SELECT T.intIDTag, P.strName, 'System.Boolean', P.strDefaultValue FROM Tag T, (
	SELECT 'Name' AS strName, 'True' AS strDefaultValue
	UNION ALL SELECT 'Email', 'True'
	UNION ALL SELECT 'WWW', 'False'
	UNION ALL SELECT 'Subject', 'True'
	UNION ALL SELECT 'Body', 'True'
	UNION ALL SELECT 'ValidEmail', 'True'
	UNION ALL SELECT 'ValidWWW', 'True'
	UNION ALL SELECT 'field1Enabled', 'False'
	UNION ALL SELECT 'field2Enabled', 'False') P
WHERE T.strName IN ('ObligedEntriesForDiscussion', 'ObligedEntriesForProductRating')
GO
INSERT INTO TagProperties (intIDTag, strName, strType, strDefaultValue)
SELECT T.intIDTag, P.strName, P.strType, P.strDefaultValue FROM Tag T, (
	SELECT 'SendReportsToAdmin' AS strName, 'System.Boolean' AS strType, 'False' AS strDefaultValue
	UNION ALL SELECT 'AdminAddress', 'System.String', ''
	UNION ALL SELECT 'RecipientAddress', 'System.String', ''
	UNION ALL SELECT 'SenderAddress', 'System.String', ''
	UNION ALL SELECT 'MailFormat', 'System.String', 'html') P
WHERE T.strName IN ('DiscussionEmailReport', 'ProductRatingEmailReport')
GO
-- The shop texts the discussion forms answer with (layout model user texts, LAY_UserTexts.sql); their values per
-- profile and language are added when the merchant writes them.
INSERT INTO ISObject (strTextID) VALUES ('Disc_InvalidEmail')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'Disc_InvalidEmail', 0)
INSERT INTO ISObject (strTextID) VALUES ('Disc_InvalidWWW')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'Disc_InvalidWWW', 0)
INSERT INTO ISObject (strTextID) VALUES ('Disc_SuccessUnsubscribe')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'Disc_SuccessUnsubscribe', 0)
INSERT INTO ISObject (strTextID) VALUES ('EInvalidCaptcha')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'EInvalidCaptcha', 0)
INSERT INTO ISObject (strTextID) VALUES ('EMissingEntry')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'EMissingEntry', 0)
INSERT INTO ISObject (strTextID) VALUES ('ENotValidEntry')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'ENotValidEntry', 0)
GO
