-- The start data of a new shop database, run after the schema Database/Shop/*.sql: Czech (TextID, ExternalID and
-- UniqueID CS) with the crown (CZK) as the default language, the Czech Republic (ExternalID CZ) as the shop's country
-- (price settings, subsection BASIC, key DEFAULTCOUNTRY), the default profile in Czech, the template set "default"
-- (the shop site's layout/templates/default) with its page templates and the graphic scheme "default" in the default
-- skin of the profile, and the visitors' account Guest, which the shop's pages log visitors in with. The layout tags
-- and text groups the Designer's modules look up by name and do not create themselves stand with the schema
-- (LAY_ModuleSettings.sql, LAY_ShopProfile.sql, SET_Settings.sql, SHOPMOD_*.sql).
-- The Designer's setup runs it within UpgradeDB/installdb.sql (009 builds it in), the shop site's creation
-- (ShopSite/create-shop.csx) after the schema.
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('CZK', 'CZK', 'CZK')
GO
INSERT INTO Currency (intIDISObject, strCode, strSymbol, strName, bitIsRoot, decRootCurrencyExchangeRate) SELECT MAX(intIDISObject), N'CZK', N'Kč', N'Koruna česká', 1, 1 FROM ISObject
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('CS', 'CS', 'CS')
GO
INSERT INTO [Language] (intIDISObject, strName, intIDCurrency, bitIsDefault) SELECT MAX(I.intIDISObject), N'Čeština', MAX(C.intIDCurrency), 1 FROM ISObject I, Currency C
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('CZ', 'CZ', 'CZ')
GO
INSERT INTO Country (intIDISObject, strName, strTextCode, intIDCurrency, intIDDefaultLanguage) SELECT MAX(I.intIDISObject), N'Česká republika', N'CZ', MAX(C.intIDCurrency), MAX(L.intIDLanguage) FROM ISObject I, Currency C, [Language] L
GO
INSERT INTO GlobalSettSubSection (intIDGlobalSettSection, strSubSectionCode) SELECT intIDGlobalSettSection, 'BASIC' FROM GlobalSettSection WHERE strSectionCode = 'PRICESETTINGS'
GO
INSERT INTO GlobalSettValue (intIDGlobalSettSubSection, strKeyName, strValue, strValueType) SELECT MAX(intIDGlobalSettSubSection), 'DEFAULTCOUNTRY', 'CZ', 'System.String' FROM GlobalSettSubSection
GO
INSERT INTO ISObject (strTextID) VALUES ('DEFAULT')
GO
INSERT INTO LAY_Profile (intIDISObject, strName, bitIsDefault) SELECT MAX(intIDISObject), N'Výchozí profil', 1 FROM ISObject
GO
INSERT INTO LAY_ProfileLanguage (intIDProfile, intIDLanguage, bitIsDefault) SELECT MAX(P.intIDProfile), MAX(L.intIDLanguage), 1 FROM LAY_Profile P, [Language] L
GO
INSERT INTO ISObject (strTextID) VALUES ('default')
GO
INSERT INTO TemplateSet (intIDISObject, strName, strDirectory) SELECT MAX(intIDISObject), N'Výchozí', N'default' FROM ISObject
GO
INSERT INTO ISObject (strTextID) VALUES ('default')
GO
INSERT INTO [Schema] (intIDISObject, strName, strDirectory) SELECT MAX(intIDISObject), N'Výchozí', N'default' FROM ISObject
GO
INSERT INTO SchemaForTemplateSet (intIDTemplateSet, intIDSchema) SELECT MAX(T.intIDTemplateSet), MAX(S.intIDSchema) FROM TemplateSet T, [Schema] S
GO
INSERT INTO ISObject (strTextID) VALUES (N'Výchozí')
GO
INSERT INTO Skin (intIDISObject, strName, intIDTemplateSet, intIDDefaultTemplateSet, intIDSchema, intIDDefaultSchema) SELECT MAX(I.intIDISObject), N'Výchozí', MAX(T.intIDTemplateSet), MAX(T.intIDTemplateSet), MAX(S.intIDSchema), MAX(S.intIDSchema) FROM ISObject I, TemplateSet T, [Schema] S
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
-- The visitors' account Guest (password "guest", which the shop manager logs visitors in with; only its PBKDF2 hash
-- is stored) is the schema's anonymous account, the one the modules know visitors by (BusinessCore.GetAnonymousAccount).
UPDATE Account SET strUsername = N'Guest', strHashPassword = N'PBKDF2$10000$gG7avksTEgrE/Jl3Vj18jw==$fm+qbyLHvAiQGQsBAS3NneFLYh1lQNeUu5Efej3ViCI=', intIDRole = 1 WHERE bitIsAnonymous = 1
GO
