-- The store open to the other users of the computer (the setup wizard's choice; the wizard comments this out when it
-- is not wanted).
/*<STARTENABLESTORE>*/
GRANT CONTROL TO [public]
/*<ENDENABLESTORE>*/
GO
-- The first account, an administrator, when a login is given (a shop added in the shop selection gives its user
-- login and the hash of its password).
IF N'<USERLOGIN>' <> N''
	INSERT INTO Account (strUsername, strHashPassword, bitDisabled, bitIsAnonymous, intIDRole) VALUES (N'<USERLOGIN>', N'<USERPASSWORD>', 0, 0, 3)
GO
-- The default profile of a new shop (the layout module's LAY_Profile, the Designer's active profile) with Czech
-- (TextID and ExternalID CS) as its default language.
INSERT INTO ISObject (strTextID, strExternalID) VALUES ('CS', 'CS')
GO
INSERT INTO [Language] (intIDISObject, strName, bitIsDefault) SELECT MAX(intIDISObject), N'Čeština', 1 FROM ISObject
GO
INSERT INTO ISObject (strTextID) VALUES ('DEFAULT')
GO
INSERT INTO LAY_Profile (intIDISObject, strName, bitIsDefault) SELECT MAX(intIDISObject), N'Výchozí profil', 1 FROM ISObject
GO
INSERT INTO LAY_ProfileLanguage (intIDProfile, intIDLanguage, bitIsDefault) SELECT MAX(P.intIDProfile), MAX(L.intIDLanguage), 1 FROM LAY_Profile P, [Language] L
GO
