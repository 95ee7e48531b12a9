-- The configuration parameters editor (104): a language value of a page property (the WWW page editor) keeps the Guid
-- of the tag group's URL reference holding its page.
ALTER TABLE TagPropertyLangValue ADD strUrlRef nvarchar(100) NULL
GO
