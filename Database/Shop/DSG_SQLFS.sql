-- SQL file system of the Designer (081 SQLFileSystem): files stored in the shop database by level and sub-level.
CREATE TABLE DSG_SQLFS_Files (
	guidID uniqueidentifier NOT NULL PRIMARY KEY,
	intLevelID int NOT NULL,
	intSubLevelID int NOT NULL,
	strOriginalFileName nvarchar(255) NULL,
	strOriginalExtension nvarchar(50) NULL,
	strOriginalPath nvarchar(1000) NULL,
	intSize int NOT NULL DEFAULT 0,
	intDataWidth int NULL,
	intDataHeight int NULL,
	intType int NOT NULL DEFAULT 0,
	blobThumbnail image NULL,
	blobData image NULL,
	datChangedOn datetime NULL,
	intDataHashCode bigint NULL,
	intIDOwner int NULL,
	intIDISObjectType int NULL
);
GO
CREATE TABLE DSG_SQLFS_FilesDB (
	intID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intUsedSpace bigint NULL,
	bitIsClosed bit NOT NULL DEFAULT 0
);
GO
-- blobThumbnail must stay the 11th column (ordinal 10): SQLFileSystem reads it by position
CREATE PROCEDURE DSG_SQLFS_Files_Get @intLevelID int, @intSubLevelID int AS
	SELECT guidID, intLevelID, intSubLevelID, strOriginalFileName, strOriginalExtension, strOriginalPath, intSize,
		intDataWidth, intDataHeight, intType, blobThumbnail, datChangedOn, intDataHashCode, intIDOwner, intIDISObjectType
	FROM DSG_SQLFS_Files
	WHERE intLevelID = @intLevelID AND (@intSubLevelID = -1 OR intSubLevelID = @intSubLevelID)
	ORDER BY strOriginalFileName;
GO
CREATE PROCEDURE DSG_SQLFS_File_GetRawData @guidID uniqueidentifier AS
	SELECT blobData FROM DSG_SQLFS_Files WHERE guidID = @guidID;
GO
CREATE PROCEDURE DSG_SQLFS_File_Insert @guidID uniqueidentifier, @intLevelID int, @intSubLevelID int,
	@strOriginalFileName nvarchar(255), @strOriginalExtension nvarchar(50), @strOriginalPath nvarchar(1000), @intSize int,
	@intDataWidth int, @intDataHeight int, @intType int, @blobThumbnail image, @blobData image, @datChangedOn datetime,
	@intDataHashCode bigint, @intIDOwner int, @intIDISObjectType int AS
	SET @guidID = ISNULL(@guidID, NEWID());
	INSERT INTO DSG_SQLFS_Files (guidID, intLevelID, intSubLevelID, strOriginalFileName, strOriginalExtension, strOriginalPath,
		intSize, intDataWidth, intDataHeight, intType, blobThumbnail, blobData, datChangedOn, intDataHashCode, intIDOwner, intIDISObjectType)
	VALUES (@guidID, @intLevelID, @intSubLevelID, @strOriginalFileName, @strOriginalExtension, @strOriginalPath,
		@intSize, @intDataWidth, @intDataHeight, @intType, @blobThumbnail, @blobData, @datChangedOn, @intDataHashCode, @intIDOwner, @intIDISObjectType);
	UPDATE DSG_SQLFS_FilesDB SET intUsedSpace = ISNULL(intUsedSpace, 0) + @intSize WHERE bitIsClosed = 0;
	SELECT @guidID;
GO
CREATE PROCEDURE DSG_SQLFS_File_Update @guidID uniqueidentifier, @intLevelID int, @intSubLevelID int,
	@strOriginalFileName nvarchar(255), @strOriginalExtension nvarchar(50), @strOriginalPath nvarchar(1000), @intSize int,
	@intDataWidth int, @intDataHeight int, @intType int, @blobThumbnail image, @blobData image, @datChangedOn datetime,
	@intDataHashCode bigint, @intIDOwner int, @intIDISObjectType int AS
	UPDATE DSG_SQLFS_Files SET intLevelID = @intLevelID, intSubLevelID = @intSubLevelID, strOriginalFileName = @strOriginalFileName,
		strOriginalExtension = @strOriginalExtension, strOriginalPath = @strOriginalPath, intSize = @intSize,
		intDataWidth = @intDataWidth, intDataHeight = @intDataHeight, intType = @intType, blobThumbnail = @blobThumbnail,
		blobData = @blobData, datChangedOn = @datChangedOn, intDataHashCode = @intDataHashCode, intIDOwner = @intIDOwner,
		intIDISObjectType = @intIDISObjectType
	WHERE guidID = @guidID;
GO
CREATE PROCEDURE DSG_SQLFS_File_UpdateOwner @guidID uniqueidentifier, @intIDOwner int AS
	UPDATE DSG_SQLFS_Files SET intIDOwner = @intIDOwner WHERE guidID = @guidID;
GO
CREATE PROCEDURE DSG_SQLFS_File_Delete @guidID uniqueidentifier AS
	DELETE FROM DSG_SQLFS_Files WHERE guidID = @guidID;
GO
CREATE PROCEDURE DSG_SQLFS_File_Delete_Ex @intLevelID int, @intSubLevelID int AS
	DELETE FROM DSG_SQLFS_Files WHERE intLevelID = @intLevelID AND intSubLevelID = @intSubLevelID;
GO
-- one files store here: the check opens its record when there is none and recounts the space the files use
CREATE PROCEDURE DSG_SQLFS_Check_FilesDB AS
	INSERT INTO DSG_SQLFS_FilesDB (intUsedSpace, bitIsClosed)
		SELECT 0, 0 WHERE NOT EXISTS (SELECT 1 FROM DSG_SQLFS_FilesDB WHERE bitIsClosed = 0);
	UPDATE DSG_SQLFS_FilesDB SET intUsedSpace = (SELECT ISNULL(SUM(CAST(DATALENGTH(blobData) AS bigint)), 0) FROM DSG_SQLFS_Files)
		WHERE bitIsClosed = 0;
GO
-- a cloned colour scheme gets copies of the scheme's layout stylesheets (level 4, sub-level = hash of "directory/file")
CREATE PROCEDURE DSG_LayoutModule_CloneSchemeFiles @intFolderIDOld int, @intFolderIDNew int AS
	INSERT INTO DSG_SQLFS_Files (guidID, intLevelID, intSubLevelID, strOriginalFileName, strOriginalExtension, strOriginalPath,
		intSize, intDataWidth, intDataHeight, intType, blobThumbnail, blobData, datChangedOn, intDataHashCode, intIDOwner, intIDISObjectType)
	SELECT NEWID(), intLevelID, @intFolderIDNew, strOriginalFileName, strOriginalExtension, strOriginalPath,
		intSize, intDataWidth, intDataHeight, intType, blobThumbnail, blobData, datChangedOn, intDataHashCode, intIDOwner, intIDISObjectType
	FROM DSG_SQLFS_Files WHERE intLevelID = 4 AND intSubLevelID = @intFolderIDOld;
GO
