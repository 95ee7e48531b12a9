-- What the shop modules of the web site (ShopSite) need in a shop database with the site's start data (run after
-- StartData.sql): the product discussion shown in the default profile (as the Designer's discussions module links a
-- forum to a profile; the discussions module refuses posts to a forum its profile has not), a poll with three answers
-- for the home page (the template Enquiry of the template set), and the template of a refused discussion post (the
-- error page).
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
