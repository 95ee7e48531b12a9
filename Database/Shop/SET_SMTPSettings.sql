-- The global-settings section "SMTPSETTINGS" the shop profile module (074) reads and writes: one subsection per SMTP
-- server profile (PROFILE.<id>: ProfileName, Host, UserName, Password, IsSecure) and the subsection ASSIGNMENTS (sender
-- address -> profile id). After ORD_Orders.sql, which gives the settings sections their ISObject.
INSERT INTO ISObject (strTextID) VALUES ('SMTPSETTINGS'); INSERT INTO GlobalSettSection (strSectionCode, intIDISObject) VALUES ('SMTPSETTINGS', SCOPE_IDENTITY())
GO
