-- Creates the personal data key in the shop database <DBNAME> (WizardPage7.CreateEncryptionKeys, after installdb.sql):
-- the certificate PersonalDataCert, whose private key the shop's personal data key password protects (saved with the
-- shop as PersonalDataKeyPassword), and the symmetric key PersonalDataKey encrypted by it, which BusinessCore.OpenKey
-- opens and the data protection wizard's procedures (spEncrypt_*) encrypt the personal data with.
USE [<DBNAME>]
GO
CREATE CERTIFICATE PersonalDataCert ENCRYPTION BY PASSWORD = '<PERSONALDATAKEYPASSWORD>' WITH SUBJECT = 'InShop personal data'
GO
CREATE SYMMETRIC KEY PersonalDataKey WITH ALGORITHM = AES_256 ENCRYPTION BY CERTIFICATE PersonalDataCert
GO
