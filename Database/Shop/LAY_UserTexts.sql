-- The mails of the shop's customer forms (product query, better price, product recommendation) whose subject and
-- body the Designer's customer-communication module (089) edits: user texts of the layout model (LAY_Layout.sql),
-- their values per profile and language are added when the merchant writes them.
INSERT INTO ISObject (strTextID) VALUES ('ProductQueryFormSubject')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'ProductQueryFormSubject', 0)
INSERT INTO ISObject (strTextID) VALUES ('ProductQueryFormNote')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'ProductQueryFormNote', 0)
INSERT INTO ISObject (strTextID) VALUES ('BetterPriceFormSubject')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'BetterPriceFormSubject', 0)
INSERT INTO ISObject (strTextID) VALUES ('BetterPriceFormNote')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'BetterPriceFormNote', 0)
INSERT INTO ISObject (strTextID) VALUES ('RecommendProductSubject')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'RecommendProductSubject', 0)
INSERT INTO ISObject (strTextID) VALUES ('RecommendProductBody')
INSERT INTO UserText (intIDISObject, strUserTextIdentifier, intCategory) VALUES (SCOPE_IDENTITY(), 'RecommendProductBody', 0)
GO
