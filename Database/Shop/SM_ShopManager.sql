-- The shop manager (029): registry of the shop modules (SMA_*: modules with their tag processors, tags, action
-- processors, actions, page identifiers, event interfaces and event processors, filled by
-- InShopModuleManager.RegisterModule and read when a tag, action or event is dispatched), the visit statistics
-- (VLOG_*), the filters of profiles and rights holders, product save rules, temporary product reservations, the
-- communication log of outside services and the exchange log. The business objects reach their tables through
-- businessobject_cfg.xml.
CREATE TABLE SMA_InShopModule (
	intModuleID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strModuleName nvarchar(255) NULL,
	strModuleFileName nvarchar(255) NOT NULL,
	strModuleDescription nvarchar(2048) NULL,
	intModuleMajorVersion int NULL,
	intModuleMinorVersion int NULL,
	strAuthor nvarchar(255) NULL,
	strCompany nvarchar(255) NULL,
	strCopyright nvarchar(255) NULL,
	strActivationKey nvarchar(255) NULL
)
GO
CREATE TABLE SMA_InShopModuleEventInterface (
	intEventsInterfaceID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intModuleID int NOT NULL,
	strClassName nvarchar(400) NOT NULL
)
GO
CREATE TABLE SMA_InShopModuleTagProcessor (
	intTagProcessorID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intModuleID int NOT NULL,
	strClassName nvarchar(400) NOT NULL
)
GO
CREATE TABLE SMA_InShopModuleTag (
	intTagID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intTagProcessorID int NOT NULL,
	strTagName nvarchar(255) NOT NULL,
	strTagDescription nvarchar(2048) NULL,
	intTagType int NOT NULL DEFAULT 0,
	intPrecompilableType int NOT NULL DEFAULT 0,
	bitEnabled bit NOT NULL DEFAULT 1
)
GO
CREATE TABLE SMA_InShopModuleTagParameter (
	intParamID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intTagID int NOT NULL,
	strParamName nvarchar(255) NOT NULL,
	strParamDescription nvarchar(2048) NULL,
	strParamType nvarchar(400) NOT NULL,
	strDefaultValue nvarchar(max) NULL,
	bitRequired bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE SMA_InShopModuleActionProcessor (
	intActionProcessorID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intModuleID int NOT NULL,
	strClassName nvarchar(400) NOT NULL
)
GO
CREATE TABLE SMA_InShopModuleAction (
	intActionID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intActionProcessorID int NOT NULL,
	strActionName nvarchar(255) NOT NULL,
	strActionDescription nvarchar(2048) NULL,
	bitEnabled bit NOT NULL DEFAULT 1
)
GO
CREATE TABLE SMA_InShopModuleActionParameter (
	intParamID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intActionID int NOT NULL,
	strParamName nvarchar(255) NOT NULL,
	strParamDescription nvarchar(2048) NULL,
	strParamType nvarchar(400) NOT NULL,
	strDefaultValue nvarchar(max) NULL,
	bitRequired bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE SMA_InShopModulePageIdentifier (
	intPageIdentifierID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intModuleID int NOT NULL,
	strPageIdentName nvarchar(255) NOT NULL,
	bitDefault bit NOT NULL DEFAULT 0,
	strPageIdentDescription nvarchar(2048) NULL,
	strKeyword nvarchar(255) NULL
)
GO
CREATE TABLE SMA_InshopModuleEventProcessor (
	intEventProcessorID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDActionProcessor int NOT NULL,
	intIDEventInterface int NULL,
	strInterface nvarchar(400) NOT NULL,
	intPriority int NOT NULL DEFAULT 0
)
GO
CREATE PROCEDURE SMA_InShopModule_Insert @strModuleName nvarchar(255), @strModuleFileName nvarchar(255),
	@strModuleDescription nvarchar(2048), @intModuleMajorVersion int, @intModuleMinorVersion int, @strAuthor nvarchar(255),
	@strCompany nvarchar(255), @strCopyright nvarchar(255), @strActivationKey nvarchar(255) AS
	INSERT INTO SMA_InShopModule (strModuleName, strModuleFileName, strModuleDescription, intModuleMajorVersion,
		intModuleMinorVersion, strAuthor, strCompany, strCopyright, strActivationKey)
	VALUES (@strModuleName, @strModuleFileName, @strModuleDescription, @intModuleMajorVersion, @intModuleMinorVersion,
		@strAuthor, @strCompany, @strCopyright, @strActivationKey)
	SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE SMA_InShopModuleEventInterface_Insert @intModuleID int, @strClassName nvarchar(400) AS
	INSERT INTO SMA_InShopModuleEventInterface (intModuleID, strClassName) VALUES (@intModuleID, @strClassName)
	SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE SMA_InShopModuleTagProcessor_Insert @intModuleID int, @strClassName nvarchar(400) AS
	INSERT INTO SMA_InShopModuleTagProcessor (intModuleID, strClassName) VALUES (@intModuleID, @strClassName)
	SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE SMA_InShopModuleTag_Insert @intTagProcessorID int, @strTagName nvarchar(255), @strTagDescription nvarchar(2048),
	@intTagType int, @intPrecompilableType int AS
	INSERT INTO SMA_InShopModuleTag (intTagProcessorID, strTagName, strTagDescription, intTagType, intPrecompilableType)
	VALUES (@intTagProcessorID, @strTagName, @strTagDescription, @intTagType, @intPrecompilableType)
	SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE SMA_InShopModuleTagParameter_Insert @intTagID int, @strParamName nvarchar(255), @strParamDescription nvarchar(2048),
	@strParamType nvarchar(400), @strDefaultValue nvarchar(max), @bitRequired bit AS
	INSERT INTO SMA_InShopModuleTagParameter (intTagID, strParamName, strParamDescription, strParamType, strDefaultValue, bitRequired)
	VALUES (@intTagID, @strParamName, @strParamDescription, @strParamType, @strDefaultValue, @bitRequired)
GO
CREATE PROCEDURE SMA_InShopModuleActionProcessor_Insert @intModuleID int, @strClassName nvarchar(400) AS
	INSERT INTO SMA_InShopModuleActionProcessor (intModuleID, strClassName) VALUES (@intModuleID, @strClassName)
	SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE SMA_InShopModuleAction_Insert @intActionProcessorID int, @strActionName nvarchar(255), @strActionDescription nvarchar(2048) AS
	INSERT INTO SMA_InShopModuleAction (intActionProcessorID, strActionName, strActionDescription)
	VALUES (@intActionProcessorID, @strActionName, @strActionDescription)
	SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE SMA_InShopModuleActionParameter_Insert @intActionID int, @strParamName nvarchar(255), @strParamDescription nvarchar(2048),
	@strParamType nvarchar(400), @strDefaultValue nvarchar(max), @bitRequired bit AS
	INSERT INTO SMA_InShopModuleActionParameter (intActionID, strParamName, strParamDescription, strParamType, strDefaultValue, bitRequired)
	VALUES (@intActionID, @strParamName, @strParamDescription, @strParamType, @strDefaultValue, @bitRequired)
GO
CREATE PROCEDURE SMA_InShopModulePageIdentifier_Insert @strPageIdentName nvarchar(255), @intModuleID int, @bitDefault bit,
	@strPageIdentDescription nvarchar(2048), @strKeyword nvarchar(255) AS
	INSERT INTO SMA_InShopModulePageIdentifier (strPageIdentName, intModuleID, bitDefault, strPageIdentDescription, strKeyword)
	VALUES (@strPageIdentName, @intModuleID, @bitDefault, @strPageIdentDescription, @strKeyword)
GO
CREATE PROCEDURE SMA_InShopModuleEventProcessor_Insert @intIDActionProcessor int, @interface nvarchar(400), @intPriority int AS
	INSERT INTO SMA_InshopModuleEventProcessor (intIDActionProcessor, intIDEventInterface, strInterface, intPriority)
	VALUES (@intIDActionProcessor, (SELECT MAX(intEventsInterfaceID) FROM SMA_InShopModuleEventInterface WHERE strClassName = @interface),
		@interface, @intPriority)
GO
CREATE PROCEDURE SMA_InShopModule_Delete @strModuleFileName nvarchar(255) AS
	DELETE FROM SMA_InShopModuleTagParameter WHERE intTagID IN (SELECT T.intTagID FROM SMA_InShopModuleTag T
		INNER JOIN SMA_InShopModuleTagProcessor P ON P.intTagProcessorID = T.intTagProcessorID
		INNER JOIN SMA_InShopModule M ON M.intModuleID = P.intModuleID WHERE M.strModuleFileName = @strModuleFileName)
	DELETE FROM SMA_InShopModuleTag WHERE intTagProcessorID IN (SELECT P.intTagProcessorID FROM SMA_InShopModuleTagProcessor P
		INNER JOIN SMA_InShopModule M ON M.intModuleID = P.intModuleID WHERE M.strModuleFileName = @strModuleFileName)
	DELETE FROM SMA_InShopModuleTagProcessor WHERE intModuleID IN (SELECT intModuleID FROM SMA_InShopModule WHERE strModuleFileName = @strModuleFileName)
	DELETE FROM SMA_InShopModuleActionParameter WHERE intActionID IN (SELECT A.intActionID FROM SMA_InShopModuleAction A
		INNER JOIN SMA_InShopModuleActionProcessor P ON P.intActionProcessorID = A.intActionProcessorID
		INNER JOIN SMA_InShopModule M ON M.intModuleID = P.intModuleID WHERE M.strModuleFileName = @strModuleFileName)
	DELETE FROM SMA_InShopModuleAction WHERE intActionProcessorID IN (SELECT P.intActionProcessorID FROM SMA_InShopModuleActionProcessor P
		INNER JOIN SMA_InShopModule M ON M.intModuleID = P.intModuleID WHERE M.strModuleFileName = @strModuleFileName)
	DELETE FROM SMA_InshopModuleEventProcessor WHERE intIDActionProcessor IN (SELECT P.intActionProcessorID FROM SMA_InShopModuleActionProcessor P
		INNER JOIN SMA_InShopModule M ON M.intModuleID = P.intModuleID WHERE M.strModuleFileName = @strModuleFileName)
	DELETE FROM SMA_InshopModuleEventProcessor WHERE intIDEventInterface IN (SELECT I.intEventsInterfaceID FROM SMA_InShopModuleEventInterface I
		INNER JOIN SMA_InShopModule M ON M.intModuleID = I.intModuleID WHERE M.strModuleFileName = @strModuleFileName)
	DELETE FROM SMA_InShopModuleActionProcessor WHERE intModuleID IN (SELECT intModuleID FROM SMA_InShopModule WHERE strModuleFileName = @strModuleFileName)
	DELETE FROM SMA_InShopModuleEventInterface WHERE intModuleID IN (SELECT intModuleID FROM SMA_InShopModule WHERE strModuleFileName = @strModuleFileName)
	DELETE FROM SMA_InShopModulePageIdentifier WHERE intModuleID IN (SELECT intModuleID FROM SMA_InShopModule WHERE strModuleFileName = @strModuleFileName)
	DELETE FROM SMA_InShopModule WHERE strModuleFileName = @strModuleFileName
GO
CREATE PROCEDURE SMA_InShopModule_DeleteAllModules AS
	DELETE FROM SMA_InShopModuleTagParameter
	DELETE FROM SMA_InShopModuleTag
	DELETE FROM SMA_InShopModuleTagProcessor
	DELETE FROM SMA_InShopModuleActionParameter
	DELETE FROM SMA_InShopModuleAction
	DELETE FROM SMA_InshopModuleEventProcessor
	DELETE FROM SMA_InShopModuleActionProcessor
	DELETE FROM SMA_InShopModuleEventInterface
	DELETE FROM SMA_InShopModulePageIdentifier
	DELETE FROM SMA_InShopModule
GO
CREATE PROCEDURE SMA_InShopModuleAction_GetActionInfo @strActionName nvarchar(255) AS
	SELECT P.strClassName, A.bitEnabled, M.strModuleFileName, M.intModuleID, A.intActionID, A.strActionName, A.intActionProcessorID
	FROM SMA_InShopModuleAction A
	INNER JOIN SMA_InShopModuleActionProcessor P ON P.intActionProcessorID = A.intActionProcessorID
	INNER JOIN SMA_InShopModule M ON M.intModuleID = P.intModuleID
	WHERE LOWER(A.strActionName) = LOWER(@strActionName)
	ORDER BY A.intActionID
GO
CREATE PROCEDURE SMA_InShopModuleActionParameter_GetActionParameters @intActionID int AS
	SELECT intParamID, strParamName, strParamDescription, strParamType, strDefaultValue, bitRequired
	FROM SMA_InShopModuleActionParameter WHERE intActionID = @intActionID ORDER BY intParamID
GO
CREATE PROCEDURE SMA_InShopModuleTag_GetTagInfo @strTagName nvarchar(255) AS
	SELECT P.strClassName, T.bitEnabled, M.strModuleFileName, M.intModuleID, T.intTagID, T.strTagName, T.intTagProcessorID,
		T.intTagType, T.intPrecompilableType
	FROM SMA_InShopModuleTag T
	INNER JOIN SMA_InShopModuleTagProcessor P ON P.intTagProcessorID = T.intTagProcessorID
	INNER JOIN SMA_InShopModule M ON M.intModuleID = P.intModuleID
	WHERE LOWER(T.strTagName) = LOWER(@strTagName)
	ORDER BY T.intTagID
GO
CREATE PROCEDURE SMA_InShopModuleTagParameter_GetTagParameters @intTagID int AS
	SELECT intParamID, strParamName, strParamDescription, strParamType, strDefaultValue, bitRequired
	FROM SMA_InShopModuleTagParameter WHERE intTagID = @intTagID ORDER BY intParamID
GO
CREATE PROCEDURE SMA_InshopModuleEvent_GetProcessors_By_FullName @strName nvarchar(400) AS
	SELECT P.intActionProcessorID, P.strClassName, M.strModuleFileName, M.intModuleID
	FROM SMA_InshopModuleEventProcessor E
	INNER JOIN SMA_InShopModuleActionProcessor P ON P.intActionProcessorID = E.intIDActionProcessor
	INNER JOIN SMA_InShopModule M ON M.intModuleID = P.intModuleID
	WHERE LOWER(E.strInterface) = LOWER(@strName)
	ORDER BY E.intPriority DESC, E.intEventProcessorID
GO
CREATE PROCEDURE SMA_InshopModuleEvent_GetProcessors_By_ShortName @strName nvarchar(400) AS
	SELECT P.intActionProcessorID, P.strClassName, M.strModuleFileName, M.intModuleID
	FROM SMA_InshopModuleEventProcessor E
	INNER JOIN SMA_InShopModuleActionProcessor P ON P.intActionProcessorID = E.intIDActionProcessor
	INNER JOIN SMA_InShopModule M ON M.intModuleID = P.intModuleID
	WHERE LOWER(E.strInterface) LIKE '%.' + LOWER(@strName)
	ORDER BY E.intPriority DESC, E.intEventProcessorID
GO
CREATE PROCEDURE SMA_InShopModuleTag_SetTagState @strTagName nvarchar(255), @bitEnabled bit AS
	UPDATE SMA_InShopModuleTag SET bitEnabled = @bitEnabled WHERE LOWER(strTagName) = LOWER(@strTagName)
GO
CREATE PROCEDURE SMA_InShopModuleAction_SetActionState @strActionName nvarchar(255), @bitEnabled bit AS
	UPDATE SMA_InShopModuleAction SET bitEnabled = @bitEnabled WHERE LOWER(strActionName) = LOWER(@strActionName)
GO
-- Visit statistics of the shop (statistics logger of 029): visits of sessions, their actions by number, action names,
-- countries of IPv4 ranges.
CREATE TABLE VLOG_VisitsLive (
	intIDVisit int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strSessionID nvarchar(100) NULL,
	intIDAccount int NULL,
	datStartDate datetime NOT NULL DEFAULT (GETDATE()),
	datEndDate datetime NULL
)
GO
CREATE TABLE VLOG_VisitActionsLive (
	intIDVisitAction int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDVisit int NOT NULL,
	datActionDate datetime NOT NULL DEFAULT (GETDATE()),
	Action int NOT NULL,
	intIDProduct int NULL,
	intIDLevel int NULL,
	fltAddedCount float NULL,
	bitActionResult bit NOT NULL DEFAULT 0,
	intPar1 int NULL,
	intPar2 int NULL,
	intPar3 int NULL,
	intSource int NULL,
	strRemark nvarchar(max) NULL
)
GO
CREATE TABLE VLOG_Actions (
	intAction int NOT NULL PRIMARY KEY,
	strAction nvarchar(100) NOT NULL
)
GO
CREATE TABLE VLOG_IPCountry (
	intIPFrom bigint NOT NULL,
	intIPTo bigint NOT NULL,
	strCountryCode nvarchar(10) NOT NULL
)
GO
CREATE TABLE [CountryLanguage] (
	intIDCountryLanguage int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDCountry int NULL,
	intIDLanguage int NULL,
	intPosition int NULL
)
GO
CREATE TABLE [LanguageCurrency] (
	intIDLanguageCurrency int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDLanguage int NULL,
	intIDCurrency int NULL
)
GO
CREATE TABLE [SelectConditionNode] (
	intIDSelectConditionNode int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDParentNode int NULL,
	intOperator int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [SelectCondition] (
	intIDSelectCondition int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDSelectConditionNode int NOT NULL,
	strConstraint nvarchar(200) NOT NULL,
	strPossibleValues nvarchar(max) NULL,
	intSearchOperator int NOT NULL DEFAULT 0,
	bitValueAsParameter bit NOT NULL DEFAULT 1
)
GO
CREATE TABLE [ListFilter] (
	intIDFilter int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strName nvarchar(200) NULL,
	intIDSelectConditionNode int NULL
)
GO
CREATE TABLE [OrderCondition] (
	intIDOrderCondition int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDFilter int NOT NULL,
	strConstraint nvarchar(200) NULL,
	intOrderType int NULL,
	intPosition int NOT NULL DEFAULT 0,
	bitIsPreOrdering bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE [FilterForRightsHolder] (
	intIDFilterForRightsHolder int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDRightsHolder int NOT NULL,
	intFilterType int NOT NULL DEFAULT 0,
	intMode int NOT NULL DEFAULT 0,
	intPriority int NOT NULL DEFAULT 0,
	strLevels nvarchar(max) NULL,
	strManufacturers nvarchar(max) NULL,
	intIDSelectConditionNode int NULL
)
GO
CREATE TABLE [ProductSaveRule] (
	intIDProductSaveRule int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObjectType int NULL,
	strName nvarchar(200) NULL,
	strConditionProperty nvarchar(100) NULL,
	intConditionOperator int NULL,
	strConditionValue nvarchar(max) NULL,
	strTargetProperty nvarchar(100) NULL,
	strTargetValue nvarchar(max) NULL,
	strCases nvarchar(max) NULL,
	bitActive bit NOT NULL DEFAULT 0,
	bitRemoving bit NOT NULL DEFAULT 0,
	datUsedOn datetime NULL,
	datChangedOn datetime NULL
)
GO
ALTER TABLE Country ADD bitEnabled bit NOT NULL DEFAULT 1
GO
CREATE TABLE [LAY_Template] (
	intIDTemplate int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDTemplateSet int NULL,
	strPageIdentifier nvarchar(100) NULL,
	strUsageType nvarchar(50) NULL,
	strPath nvarchar(400) NULL
)
GO
CREATE TABLE [LAY_ProfileFilter] (
	intIDProfileFilter int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProfile int NULL,
	intIDFilter int NULL
)
GO
CREATE TABLE [LAY_DomainStartupCondition] (
	intIDDomainStartupCondition int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strDomain nvarchar(200) NULL,
	strConditions nvarchar(max) NULL
)
GO
ALTER TABLE TemplateSet ADD strSelectedVariant nvarchar(100) NULL, strSelectedVersion nvarchar(100) NULL
GO
-- Log of the data exchanges the shop received or sent (the catalogue check of 029 reads the last catalogue upload).
CREATE TABLE EXCH_Exchange (
	intIDRow int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strExchangeID nvarchar(100) NULL,
	strExchangeType nvarchar(100) NULL,
	intExchangeDirect int NOT NULL DEFAULT 0,
	intExchangeMode int NULL,
	intExchangeStatus int NULL,
	datDateTime datetime NOT NULL DEFAULT (GETDATE())
)
GO
ALTER TABLE ProductSaveRule ADD intIDISObject int NULL
GO
CREATE TABLE [COMM_Service] (
	intIDCommService int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strCode nvarchar(50) NULL,
	strName nvarchar(200) NULL
)
GO
CREATE TABLE [COMM_Request] (
	intIDCommRequest int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDCommService int NULL,
	intStatus int NULL,
	datDateCreated datetime NULL,
	strRequest nvarchar(max) NULL,
	strResponse nvarchar(max) NULL
)
GO
-- Temporary reservations of products put into carts (the shop manager keeps them in memory too and reloads the valid
-- ones at start; a reservation without datValidTo is valid 7 days).
CREATE TABLE TempProductReservation (
	intIDReservation bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProduct int NOT NULL,
	intIDCartItem int NOT NULL,
	datCreatedOn datetime NOT NULL DEFAULT (GETDATE()),
	datValidTo datetime NULL,
	numAmount float NOT NULL,
	bitRemoveFromCartOnExpire bit NOT NULL DEFAULT 0
)
GO
CREATE PROCEDURE sp_create_TempProductReservation @intIDProduct int, @intIDCartItem int, @datValidTo datetime, @numAmount float,
	@bitRemoveFromCartOnExpire bit AS
	DELETE FROM TempProductReservation WHERE intIDProduct = @intIDProduct AND intIDCartItem = @intIDCartItem
	INSERT INTO TempProductReservation (intIDProduct, intIDCartItem, datValidTo, numAmount, bitRemoveFromCartOnExpire)
	VALUES (@intIDProduct, @intIDCartItem, @datValidTo, @numAmount, @bitRemoveFromCartOnExpire)
GO
CREATE PROCEDURE sp_remove_TempProductReservation @intIDProduct int, @intIDCartItem int AS
	DELETE FROM TempProductReservation WHERE intIDProduct = @intIDProduct AND intIDCartItem = @intIDCartItem
GO
CREATE PROCEDURE sp_remove_Old_TempProductReservations @intFirstIDReservation bigint AS
	DELETE FROM TempProductReservation WHERE intIDReservation < @intFirstIDReservation
		OR GETDATE() >= IsNull(datValidTo, DateAdd(day, 7, datCreatedOn))
GO
-- Combined properties of products: for every product the key of its refined properties (property ids in order), by
-- which listings filter variants (BusinessCore.InitPrecalculateCombinedPropertiesAsync).
CREATE TABLE PrecalcCombinedProperty (
	intIDProduct int NOT NULL PRIMARY KEY,
	strCombinedKey nvarchar(max) NOT NULL
)
GO
CREATE PROCEDURE sp_PrecalculateCombinedProperties AS
	DELETE FROM PrecalcCombinedProperty
	INSERT INTO PrecalcCombinedProperty (intIDProduct, strCombinedKey)
	SELECT intIDProduct, STRING_AGG(CAST(intIDProperty AS nvarchar(20)), ',') FROM ProductPropertyRefinement
	GROUP BY intIDProduct
GO
