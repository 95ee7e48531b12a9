-- What the shop modules of the web site (ShopSite) need in a shop database with the site's start data (run after
-- StartData.sql): the product discussion shown in the default profile (as the Designer's discussions module links a
-- forum to a profile; the discussions module refuses posts to a forum its profile has not), a poll with three answers
-- for the home page (the template Enquiry of the template set), the template of a refused discussion post (the
-- error page), and the values in the default profile, in Czech, of the shop texts the discussions and the polls answer
-- with (their texts stand with the schema, SHOPMOD_Discussions.sql and SHOPMOD_EnquirySettings.sql).
INSERT INTO DISC_ForumInProfile (intIDProfile, intIDForum)
SELECT MAX(P.intIDProfile), MAX(F.intIDForum) FROM LAY_Profile P, DISC_Forum F INNER JOIN ISObject I ON I.intIDISObject = F.intIDISObject
WHERE I.strExternalID = 'PRODUCTDISCUSSION'
GO
INSERT INTO ISObject (intIDISObjectType, strTextID) VALUES (6010, 'Doprava')
GO
INSERT INTO ENQ_Enquiry (intIDISObject, intPeriod, bitShowResult, bitCaptcha, bitVisibility, intCount1, intCount2, intCount3)
SELECT MAX(intIDISObject), 10, 1, 0, 1, 0, 0, 0 FROM ISObject
GO
INSERT INTO ENQ_EnquiryLangAttrs (intIDEnquiry, intIDLanguage, strTitle, strQuestion, strAnswer1, strAnswer2, strAnswer3)
SELECT MAX(E.intIDEnquiry), MAX(L.intIDLanguage), N'Doprava', N'Jak chcete zboží doručit?', N'Kurýrem', N'Poštou', N'Osobně' FROM ENQ_Enquiry E, [Language] L
GO
INSERT INTO LAY_Template (intIDTemplateSet, strPageIdentifier, strUsageType, strPath) SELECT MAX(intIDTemplateSet), 'discform', 'mainbar', 'error.ascx' FROM TemplateSet
GO
-- The sign-in of a visitor whom the polls' or discussions' action asks to sign in first (login_request; the action
-- runs after the sign-in). The polls' administration's main bar EnquiryAdministration is a file of the template set.
INSERT INTO LAY_Template (intIDTemplateSet, strPageIdentifier, strUsageType, strPath) SELECT MAX(intIDTemplateSet), 'login_request', 'mainbar', 'login_request.ascx' FROM TemplateSet
GO
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'E-mailová adresa {0} není platná.' FROM UserText U, LAY_Profile P, [Language] L WHERE U.strUserTextIdentifier = 'Disc_InvalidEmail'
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'Webová adresa {0} není platná.' FROM UserText U, LAY_Profile P, [Language] L WHERE U.strUserTextIdentifier = 'Disc_InvalidWWW'
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'Odběr odpovědí na příspěvek je zrušen.' FROM UserText U, LAY_Profile P, [Language] L WHERE U.strUserTextIdentifier = 'Disc_SuccessUnsubscribe'
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'Opsaný kód neodpovídá obrázku.' FROM UserText U, LAY_Profile P, [Language] L WHERE U.strUserTextIdentifier = 'EInvalidCaptcha'
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'Vyplňte všechny povinné údaje.' FROM UserText U, LAY_Profile P, [Language] L WHERE U.strUserTextIdentifier = 'EMissingEntry'
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'Některý z údajů není vyplněn správně.' FROM UserText U, LAY_Profile P, [Language] L WHERE U.strUserTextIdentifier = 'ENotValidEntry'
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'Děkujeme za váš hlas.' FROM UserText U, LAY_Profile P, [Language] L WHERE U.strUserTextIdentifier = 'Enquiry_SuccessVoice'
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'Hlas se nepodařilo započítat.' FROM UserText U, LAY_Profile P, [Language] L WHERE U.strUserTextIdentifier = 'Enquiry_UnSuccessVoice'
INSERT INTO UserLanguageText (intIDUserText, intIDProfile, intIDLanguage, strDefaultText) SELECT MAX(U.intIDUserText), MAX(P.intIDProfile), MAX(L.intIDLanguage), N'V této anketě jste už hlasovali.' FROM UserText U, LAY_Profile P, [Language] L WHERE U.strUserTextIdentifier = 'Enquiry_AlreadyVoted'
GO
-- Product ratings: the rating forum shown in the default profile as the discussion is (else AddProductRating is
-- refused), and the templates of the pages the discussions module answers the ratings with (the product's ratings,
-- one rating, the rating form).
INSERT INTO DISC_ForumInProfile (intIDProfile, intIDForum)
SELECT MAX(P.intIDProfile), MAX(F.intIDForum) FROM LAY_Profile P, DISC_Forum F INNER JOIN ISObject I ON I.intIDISObject = F.intIDISObject
WHERE I.strExternalID = 'PRODUCTRATING'
GO
INSERT INTO LAY_Template (intIDTemplateSet, strPageIdentifier, strUsageType, strPath) SELECT MAX(intIDTemplateSet), 'productratings', 'mainbar', 'productratings.ascx' FROM TemplateSet
INSERT INTO LAY_Template (intIDTemplateSet, strPageIdentifier, strUsageType, strPath) SELECT MAX(intIDTemplateSet), 'productratingdetail', 'mainbar', 'productratingdetail.ascx' FROM TemplateSet
INSERT INTO LAY_Template (intIDTemplateSet, strPageIdentifier, strUsageType, strPath) SELECT MAX(intIDTemplateSet), 'productratingform', 'mainbar', 'productratingform.ascx' FROM TemplateSet
GO
