-- Layout settings the shop profile module (074) reads and does not create itself: the tag group "EmailCommunication"
-- with the tag "MailBasic" (the merchant's recipient and sender address), the tag group "FriendlyURL" with the shop-wide
-- domain and protocol redirection (0 = leave untouched, as the FriendlyURL module numbers them) and the user text
-- "ShopName"; its SMTP settings section is in SET_SMTPSettings.sql (after the settings sections' ISObject column).
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('EmailCommunication', 'EmailCommunication', 'EmailCommunication')
GO
INSERT INTO TagGroups (intIDISObject, strName, strDescription) SELECT MAX(intIDISObject), N'EmailCommunication', N'E-mailová komunikace' FROM ISObject
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'MailBasic', N'Adresy obchodníka' FROM TagGroups
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RecipientAddress', N'Adresa příjemce zpráv obchodu', N'System.String', N'obchod@example.com', N'RecipientAddress' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'SenderAddress', N'Adresa odesílatele zpráv obchodu', N'System.String', N'obchod@example.com', N'SenderAddress' FROM Tag
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('FriendlyURL', 'FriendlyURL', 'FriendlyURL')
GO
INSERT INTO TagGroups (intIDISObject, strName, strDescription) SELECT MAX(intIDISObject), N'FriendlyURL', N'Přátelské adresy' FROM ISObject
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'FriendlyURLDomains', N'Přesměrování domén' FROM TagGroups
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'DomainRedirection', N'Přesměrování domény obchodu', N'System.String', N'0', N'DomainRedirection' FROM Tag
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'FriendlyURLProtocol', N'Přesměrování protokolu' FROM TagGroups
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ProtocolRedirection', N'Přesměrování http a https', N'System.String', N'0', N'ProtocolRedirection' FROM Tag
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Název obchodu', N'ShopName')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'ShopName' FROM ISObject
GO
