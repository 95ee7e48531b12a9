-- Poll settings the shop's enquiry module (032) reads and the Designer's polls module (073) edits: the tag group
-- ENQUIRY with the tag ENQUIRYCONFIG and its typed properties (defaults as the shop reads them when unset), and the
-- text group Enquiry_Texts with the texts the shop answers a vote with. Found by their ISObject's UniqueID/ExternalID.
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('ENQUIRY', 'ENQUIRY', 'ENQUIRY')
GO
INSERT INTO TagGroups (intIDISObject, strName, strDescription) SELECT MAX(intIDISObject), N'ENQUIRY', N'Polls' FROM ISObject
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'ENQUIRYCONFIG', N'Poll settings' FROM TagGroups
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'showenquiry', N'Polls are shown', N'System.Boolean', N'True', N'showenquiry' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'Mode', N'Which valid poll is shown (new, random)', N'System.String', N'new', N'Mode' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ShowResults', N'How the results are shown (none, count, procentual)', N'System.String', N'count', N'ShowResults' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'CheckUnique', N'Uniqueness check of a vote (all, cookies, ipaddress)', N'System.String', N'all', N'CheckUnique' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'AnswerSelectType', N'How a visitor votes (radio, link)', N'System.String', N'radio', N'AnswerSelectType' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'PositionEnquiry', N'Column of the poll (left, right)', N'System.String', N'right', N'PositionEnquiry' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'Caption_Enabled', N'The caption of the poll block is shown', N'System.Boolean', N'True', N'Caption_Enabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'SumVoice', N'The total of votes is shown', N'System.Boolean', N'True', N'SumVoice' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'VotedDisabled', N'Answers are shown inactive once the visitor voted', N'System.Boolean', N'True', N'VotedDisabled' FROM Tag
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('Enquiry_Texts', 'Enquiry_Texts', 'Enquiry_Texts')
GO
INSERT INTO TextGroup (intIDISObject, strName) SELECT MAX(intIDISObject), N'Enquiry_Texts' FROM ISObject
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Thanks for a vote', N'Enquiry_SuccessVoice')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'Enquiry_SuccessVoice' FROM ISObject
GO
INSERT INTO UserTextInTextGroup (intIDUserText, intIDTextGroup) SELECT MAX(T.intIDUserText), MAX(G.intIDTextGroup) FROM UserText T, TextGroup G
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'A vote that was not counted', N'Enquiry_UnSuccessVoice')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'Enquiry_UnSuccessVoice' FROM ISObject
GO
INSERT INTO UserTextInTextGroup (intIDUserText, intIDTextGroup) SELECT MAX(T.intIDUserText), MAX(G.intIDTextGroup) FROM UserText T, TextGroup G
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'The visitor has voted already', N'Enquiry_AlreadyVoted')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'Enquiry_AlreadyVoted' FROM ISObject
GO
INSERT INTO UserTextInTextGroup (intIDUserText, intIDTextGroup) SELECT MAX(T.intIDUserText), MAX(G.intIDTextGroup) FROM UserText T, TextGroup G
GO
