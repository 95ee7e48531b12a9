-- What the shop web site (ShopSite) needs in a shop database made from Database/Shop/*.sql to start: Czech with the
-- crown as the default language of the default profile, the template set "default" (ShopSite/layout/templates/default)
-- with its page templates and the graphic scheme "default" in the default skin of the profile, and the visitors'
-- account Guest (password "guest", which the shop manager logs visitors in with; only its PBKDF2 hash is stored).
-- Run after Database/Shop/*.sql by ShopSite/create-shop.csx (and the site's tests).
INSERT INTO ISObject (strTextID) VALUES ('CZK')
GO
INSERT INTO Currency (intIDISObject, strCode, strSymbol, bitIsRoot) SELECT MAX(intIDISObject), N'CZK', N'Kč', 1 FROM ISObject
GO
INSERT INTO ISObject (strTextID, strExternalID) VALUES ('CS', 'CS')
GO
INSERT INTO [Language] (intIDISObject, strName, intIDCurrency, bitIsDefault) SELECT MAX(I.intIDISObject), N'Čeština', MAX(C.intIDCurrency), 1 FROM ISObject I, Currency C
GO
INSERT INTO ISObject (strTextID) VALUES ('DEFAULT')
GO
INSERT INTO LAY_Profile (intIDISObject, strName, bitIsDefault) SELECT MAX(intIDISObject), N'Výchozí profil', 1 FROM ISObject
GO
INSERT INTO LAY_ProfileLanguage (intIDProfile, intIDLanguage, bitIsDefault) SELECT MAX(P.intIDProfile), MAX(L.intIDLanguage), 1 FROM LAY_Profile P, [Language] L
GO
INSERT INTO TemplateSet (strName, strDirectory) VALUES (N'Výchozí', N'default')
GO
INSERT INTO [Schema] (strName, strDirectory) VALUES (N'Výchozí', N'default')
GO
INSERT INTO SchemaForTemplateSet (intIDTemplateSet, intIDSchema) SELECT MAX(T.intIDTemplateSet), MAX(S.intIDSchema) FROM TemplateSet T, [Schema] S
GO
INSERT INTO Skin (strName, intIDTemplateSet, intIDSchema) SELECT N'Výchozí', MAX(T.intIDTemplateSet), MAX(S.intIDSchema) FROM TemplateSet T, [Schema] S
GO
INSERT INTO SkinUsageCondition (intIDSkin, intIDProfile, bitIsDefault) SELECT MAX(S.intIDSkin), MAX(P.intIDProfile), 1 FROM Skin S, LAY_Profile P
GO
-- The pages' templates: the layout of every page, its main bar per page (welcome, products of a level, product
-- detail, error).
INSERT INTO LAY_Template (intIDTemplateSet, strPageIdentifier, strUsageType, strPath) SELECT MAX(intIDTemplateSet), 'default', 'layout', 'layout.ascx' FROM TemplateSet
GO
INSERT INTO LAY_Template (intIDTemplateSet, strPageIdentifier, strUsageType, strPath) SELECT MAX(intIDTemplateSet), 'welcome', 'mainbar', 'welcome.ascx' FROM TemplateSet
GO
INSERT INTO LAY_Template (intIDTemplateSet, strPageIdentifier, strUsageType, strPath) SELECT MAX(intIDTemplateSet), 'productlist', 'mainbar', 'productlist.ascx' FROM TemplateSet
GO
INSERT INTO LAY_Template (intIDTemplateSet, strPageIdentifier, strUsageType, strPath) SELECT MAX(intIDTemplateSet), 'productdetail', 'mainbar', 'productdetail.ascx' FROM TemplateSet
GO
INSERT INTO LAY_Template (intIDTemplateSet, strPageIdentifier, strUsageType, strPath) SELECT MAX(intIDTemplateSet), 'error', 'mainbar', 'error.ascx' FROM TemplateSet
GO
-- The texts of the templates (shop:GetText) in the default profile, in Czech.
INSERT INTO ISObject (strTextID) VALUES ('ShopTitle')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'ShopTitle', 0)
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'Obchod s fotoaparáty' FROM UserText U, LAY_Profile P, [Language] L
INSERT INTO ISObject (strTextID) VALUES ('WelcomeTitle')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'WelcomeTitle', 0)
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'Vítejte v obchodě' FROM UserText U, LAY_Profile P, [Language] L
INSERT INTO ISObject (strTextID) VALUES ('ErrorTitle')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'ErrorTitle', 0)
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'Stránku nelze zobrazit' FROM UserText U, LAY_Profile P, [Language] L
GO
-- Friendly URLs under the shop's application (/inshop/Foto/Kompakty/), products with the extension .html
-- (SEO settings, section SEOSETTINGS, subsection FRIENDLYURL).
INSERT INTO GlobalSettSection (strSectionCode) VALUES ('SEOSETTINGS')
INSERT INTO GlobalSettSubSection (intIDGlobalSettSection, strSubSectionCode) SELECT MAX(intIDGlobalSettSection), 'FRIENDLYURL' FROM GlobalSettSection
INSERT INTO GlobalSettValue (intIDGlobalSettSubSection, strKeyName, strValue, strValueType) SELECT MAX(intIDGlobalSettSubSection), 'FRIENDLYAPPLICATIONDIR', '/inshop', 'System.String' FROM GlobalSettSubSection
INSERT INTO GlobalSettValue (intIDGlobalSettSubSection, strKeyName, strValue, strValueType) SELECT MAX(intIDGlobalSettSubSection), 'EXTENSIONFORPRODUCTS', 'true', 'System.Boolean' FROM GlobalSettSubSection
GO
-- The friendly names of the catalogue are to be generated (FRIENDLYURLGENERATE 1: the friendly-URL module's state
-- GenerateFriendlyNames); the site generates them at its start.
INSERT INTO SVR_Garbage (strKey, strValue) VALUES ('FRIENDLYURLGENERATE', '1')
GO
INSERT INTO Account (strUsername, strHashPassword, bitDisabled, bitIsAnonymous, intIDRole) VALUES (N'Guest', N'PBKDF2$10000$gG7avksTEgrE/Jl3Vj18jw==$fm+qbyLHvAiQGQsBAS3NneFLYh1lQNeUu5Efej3ViCI=', 0, 0, 1)
GO
