-- Version record of the shop database: strKey 'DB' holds the schema version; bitIsServer marks the database
-- of the shop server itself (SQLFileSystem then loads no file data).
CREATE TABLE APP_Version (
	strKey nvarchar(50) NOT NULL PRIMARY KEY,
	intMajorVersion int NOT NULL,
	intMinorVersion int NOT NULL,
	intBuild int NOT NULL DEFAULT 0,
	bitIsServer bit NOT NULL DEFAULT 0
);
GO
INSERT INTO APP_Version (strKey, intMajorVersion, intMinorVersion, intBuild, bitIsServer) VALUES ('DB', 4, 7, 10, 0);
GO
