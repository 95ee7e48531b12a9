-- What the shop web site (ShopSite) adds to a shop database made from Database/Shop/*.sql and the start data
-- Database/StartData/StartData.sql (language, currency, country, default profile, the skin with the template set
-- "default" and its page templates, the visitors' account Guest): the texts of its templates and its friendly URLs.
-- Run after them by ShopSite/create-shop.csx (and the site's tests).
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
