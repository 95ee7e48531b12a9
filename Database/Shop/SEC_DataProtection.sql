-- Protection of personal data (the Designer's data protection wizard, 085): the state of the encryption and of the
-- password hashes downloaded from the shop (one row, intID = 1; BusinessCore reads its flags), its log, the password
-- hash of accounts under the name the wizard's queries use (strPassword: hashes of older versions have at most 30
-- characters) and the procedure that writes a rehashed password; the encrypted personal data and the procedures of the
-- wizard's encryption page (below).
CREATE TABLE EncryptionStatus (
	intID int NOT NULL PRIMARY KEY,
	bitEncryptionRequired bit NOT NULL DEFAULT 0,
	bitDataEncrypted bit NOT NULL DEFAULT 0,
	intStatus tinyint NOT NULL DEFAULT 0,
	bitEncryptionFinished bit NOT NULL DEFAULT 0,
	datEncryptionStart datetime NULL,
	datEncryptionFinished datetime NULL,
	bitPasswordHashesDownloaded bit NOT NULL DEFAULT 0,
	intRemainingOldHashes int NULL
)
GO
INSERT INTO EncryptionStatus (intID) VALUES (1)
GO
CREATE TABLE EncryptionLog (
	intIDEncryptionLog int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intType int NOT NULL,
	strMessage nvarchar(max) NULL,
	datCreated datetime NOT NULL DEFAULT GETDATE()
)
GO
ALTER TABLE Account ADD strPassword AS (strHashPassword)
GO
-- the new hash is written only over the hash it was made from
CREATE PROCEDURE sp_write_account_hashpassword @intIDAccount int, @strOldHash nvarchar(200), @strNewHash nvarchar(200) AS
	UPDATE Account SET strHashPassword = @strNewHash WHERE intIDAccount = @intIDAccount AND strHashPassword = @strOldHash
GO
-- Encrypted personal data: each personal-data column of accounts, addresses and subjects' optional fields (protection
-- PERSONALDATA in businessobject_cfg.xml) has its companion <column>_Enc, encrypted by the symmetric key PersonalDataKey
-- (created by the setup's UpgradeDB/installdbkeys.sql); bitEncrypted marks a row whose personal data are there (the
-- column itself then empty), which the business layer reads as DecryptByKey of the companion while the key is open.
-- Addresses have their ISObject (deleted ones are left out) as accounts have.
ALTER TABLE Account ADD bitEncrypted bit NOT NULL DEFAULT 0, strNote_Enc varbinary(max) NULL
GO
ALTER TABLE Address ADD intIDISObject int NULL, bitEncrypted bit NOT NULL DEFAULT 0, strFirstName_Enc varbinary(max) NULL,
	strSurname_Enc varbinary(max) NULL, strStreet_Enc varbinary(max) NULL, strStreetNo_Enc varbinary(max) NULL,
	strStreetNo2_Enc varbinary(max) NULL, strCity_Enc varbinary(max) NULL, strZipCode_Enc varbinary(max) NULL,
	strEmail_Enc varbinary(max) NULL, strPhone_Enc varbinary(max) NULL, strCellPhone_Enc varbinary(max) NULL,
	strFax_Enc varbinary(max) NULL
GO
ALTER TABLE SubjectOptionalField ADD strValue_Enc varbinary(max) NULL
GO
-- The encryption page's procedures: each encrypts at most @intMaxCount rows not yet encrypted, of those the page counts
-- (customers' accounts but GUEST and shopadmin, addresses, optional fields; deleted ISObjects left out), with the key
-- @strKeyName the caller has opened, and returns how many it did (0: none left). Without the key open nothing is
-- encrypted (EncryptByKey would give NULL) and the call fails.
CREATE PROCEDURE spEncrypt_Accounts @strKeyName nvarchar(128), @intMaxCount int AS
	SET NOCOUNT ON
	IF EncryptByKey(Key_GUID(@strKeyName), N'') IS NULL
	BEGIN
		RAISERROR(N'The key %s is not open.', 16, 1, @strKeyName)
		RETURN
	END
	UPDATE Account SET strNote_Enc = EncryptByKey(Key_GUID(@strKeyName), strNote), strNote = NULL, bitEncrypted = 1
	WHERE intIDAccount IN (SELECT TOP (@intMaxCount) A.intIDAccount FROM Account A
		INNER JOIN ISObject O ON A.intIDISObject = O.intIDISObject AND O.bitIsDeleted = 0
		WHERE A.intIDRole = 1 AND A.strUsername != 'GUEST' AND A.strUsername != 'shopadmin' AND A.bitEncrypted = 0)
	SELECT @@ROWCOUNT
GO
CREATE PROCEDURE spEncrypt_Addresses @strKeyName nvarchar(128), @intMaxCount int AS
	SET NOCOUNT ON
	IF EncryptByKey(Key_GUID(@strKeyName), N'') IS NULL
	BEGIN
		RAISERROR(N'The key %s is not open.', 16, 1, @strKeyName)
		RETURN
	END
	UPDATE Address SET strFirstName_Enc = EncryptByKey(Key_GUID(@strKeyName), strFirstName), strFirstName = NULL,
		strSurname_Enc = EncryptByKey(Key_GUID(@strKeyName), strSurname), strSurname = NULL,
		strStreet_Enc = EncryptByKey(Key_GUID(@strKeyName), strStreet), strStreet = NULL,
		strStreetNo_Enc = EncryptByKey(Key_GUID(@strKeyName), strStreetNo), strStreetNo = NULL,
		strStreetNo2_Enc = EncryptByKey(Key_GUID(@strKeyName), strStreetNo2), strStreetNo2 = NULL,
		strCity_Enc = EncryptByKey(Key_GUID(@strKeyName), strCity), strCity = NULL,
		strZipCode_Enc = EncryptByKey(Key_GUID(@strKeyName), strZipCode), strZipCode = NULL,
		strEmail_Enc = EncryptByKey(Key_GUID(@strKeyName), strEmail), strEmail = NULL,
		strPhone_Enc = EncryptByKey(Key_GUID(@strKeyName), strPhone), strPhone = NULL,
		strCellPhone_Enc = EncryptByKey(Key_GUID(@strKeyName), strCellPhone), strCellPhone = NULL,
		strFax_Enc = EncryptByKey(Key_GUID(@strKeyName), strFax), strFax = NULL,
		bitEncrypted = 1
	WHERE intIDAddress IN (SELECT TOP (@intMaxCount) A.intIDAddress FROM Address A
		INNER JOIN ISObject O ON A.intIDISObject = O.intIDISObject AND O.bitIsDeleted = 0
		WHERE A.bitEncrypted = 0)
	SELECT @@ROWCOUNT
GO
CREATE PROCEDURE spEncrypt_SubjectOptionalFields @strKeyName nvarchar(128), @intMaxCount int AS
	SET NOCOUNT ON
	IF EncryptByKey(Key_GUID(@strKeyName), N'') IS NULL
	BEGIN
		RAISERROR(N'The key %s is not open.', 16, 1, @strKeyName)
		RETURN
	END
	UPDATE SubjectOptionalField SET strValue_Enc = EncryptByKey(Key_GUID(@strKeyName), strValue), strValue = NULL, bitEncrypted = 1
	WHERE intIDSubjectOptionalField IN (SELECT TOP (@intMaxCount) intIDSubjectOptionalField FROM SubjectOptionalField
		WHERE bitEncrypted = 0)
	SELECT @@ROWCOUNT
GO
