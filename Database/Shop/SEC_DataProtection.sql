-- Protection of personal data (the Designer's data protection wizard, 085): the state of the encryption and of the
-- password hashes downloaded from the shop (one row, intID = 1; BusinessCore reads its flags), its log, the password
-- hash of accounts under the name the wizard's queries use (strPassword: hashes of older versions have at most 30
-- characters) and the procedure that writes a rehashed password.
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
