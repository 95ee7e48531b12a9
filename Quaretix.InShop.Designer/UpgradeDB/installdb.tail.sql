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
