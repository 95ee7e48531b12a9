-- Layout settings the Designer's modules read and do not create themselves: the tag group and tag "Heureka" with the
-- typed properties of the Heureka module (021+097; the server heureka.cz by default), the text group "Heureka" with its
-- texts per language, the text group "SMSSender_InfoMail" that the SMS sender (003) fills with the texts of its
-- order states, the tag group of the shop's mails (UniqueID E3B725FC-...) with the tag "MailChangeOrderStateToCustomer",
-- whose property per order state the order states' settings (049) and the SMS sender set, and the tag group of the
-- main page (UniqueID FBBA2CED-..., ExternalID MainPageUI) with the tag "Slider" and the texts of its ten slides, which
-- the slider (108) and the skins (051) read. The objects are found by their ISObject's UniqueID/ExternalID.
INSERT INTO ISObject (strTextID, strExternalID) VALUES ('Heureka', 'Heureka')
GO
INSERT INTO TagGroups (intIDISObject, strName, strDescription) SELECT MAX(intIDISObject), N'Heureka', N'Heureka.cz' FROM ISObject
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'Heureka', N'Heureka.cz' FROM TagGroups
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'Requestserver', N'Server of Heureka', N'System.String', N'heureka.cz', N'Requestserver' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ID', N'Heureka ID of the shop (Verified by customers)', N'System.String', NULL, N'ID' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'Enabled', N'Verified by customers is on', N'System.Boolean', NULL, N'Enabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'OrderInfo', N'Order information is sent to Heureka', N'System.Boolean', NULL, N'OrderInfo' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'AskCustomer', N'The customer is asked to take part', N'System.Boolean', NULL, N'AskCustomer' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'WidgetCode', N'Code of the certificate widget', N'System.String', NULL, N'WidgetCode' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'WidgetEnabled', N'The certificate widget is shown', N'System.Boolean', NULL, N'WidgetEnabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ConversionKey', N'Key of the conversion tracking', N'System.String', NULL, N'ConversionKey' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ConversionEnabled', N'Conversion tracking is on', N'System.Boolean', NULL, N'ConversionEnabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ProfileEnabled', N'State of the language profile (True, False or disabled)', N'System.String', NULL, N'ProfileEnabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'CartKey', N'API key of the Heureka cart', N'System.String', NULL, N'CartKey' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'CartEnabled', N'The Heureka cart is on', N'System.Boolean', NULL, N'CartEnabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'Cart_DefaultPayment', N'Default payment of the Heureka cart', N'System.String', NULL, N'Cart_DefaultPayment' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'Cart_DeliveryBinding', N'Deliveries bound to Heureka delivery types (XML)', N'System.String', NULL, N'Cart_DeliveryBinding' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'Cart_PaymentBinding', N'Payments bound to Heureka payment types (XML)', N'System.String', NULL, N'Cart_PaymentBinding' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'Cart_OrderStateBinding', N'Order states bound to Heureka order states (XML)', N'System.String', NULL, N'Cart_OrderStateBinding' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'DeliveryBinding', N'Deliveries bound to Heureka delivery types in a language (XML)', N'System.String', NULL, N'DeliveryBinding' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'PaymentBinding', N'Payments bound to Heureka payment types in a language (XML)', N'System.String', NULL, N'PaymentBinding' FROM Tag
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('Heureka', 'Heureka', 'Heureka')
GO
INSERT INTO TextGroup (intIDISObject, strName) SELECT MAX(intIDISObject), N'Heureka' FROM ISObject
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Heureka server of a language', N'Heureka_Requestserver')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'Heureka_Requestserver' FROM ISObject
GO
INSERT INTO UserTextInTextGroup (intIDUserText, intIDTextGroup) SELECT MAX(T.intIDUserText), MAX(G.intIDTextGroup) FROM UserText T, TextGroup G
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Heureka ID of a language', N'Heureka_ID')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'Heureka_ID' FROM ISObject
GO
INSERT INTO UserTextInTextGroup (intIDUserText, intIDTextGroup) SELECT MAX(T.intIDUserText), MAX(G.intIDTextGroup) FROM UserText T, TextGroup G
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Question to the customer (Verified by customers)', N'Heureka_CustomerConfirm')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'Heureka_CustomerConfirm' FROM ISObject
GO
INSERT INTO UserTextInTextGroup (intIDUserText, intIDTextGroup) SELECT MAX(T.intIDUserText), MAX(G.intIDTextGroup) FROM UserText T, TextGroup G
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES (N'SMS sender', 'SMSSender_InfoMail', 'SMSSender_InfoMail')
GO
INSERT INTO TextGroup (intIDISObject, strName) SELECT MAX(intIDISObject), N'SMSSender_InfoMail' FROM ISObject
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('OrderStateMails', 'OrderStateMails', 'E3B725FC-3476-4C6D-B6AB-17559C01321C')
GO
INSERT INTO TagGroups (intIDISObject, strName, strDescription) SELECT MAX(intIDISObject), N'OrderStateMails', N'E-maily o stavu objednávky' FROM ISObject
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'MailChangeOrderStateToCustomer', N'E-mail zákazníkovi při změně stavu objednávky' FROM TagGroups
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('MainPageUI', 'MainPageUI', 'FBBA2CED-FABC-4640-B2DE-0B37D9A4741D')
GO
INSERT INTO TagGroups (intIDISObject, strName, strDescription) SELECT MAX(intIDISObject), N'MainPageUI', N'Úvodní stránka' FROM ISObject
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'Slider', N'Slider' FROM TagGroups
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'Enabled', N'The slider is shown', N'System.Boolean', N'False', N'Enabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'AutomaticSlide', N'The slides change by themselves', N'System.Boolean', N'True', N'AutomaticSlide' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'SLIDECOUNT', N'Number of slides', N'System.Int32', N'0', N'SLIDECOUNT' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ShowNavigateTools', N'The navigation of the slides is shown', N'System.Boolean', N'True', N'ShowNavigateTools' FROM Tag
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider1_label', N'Slider1_label'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider1_label')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider1_description', N'Slider1_description'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider1_description')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider1_link', N'Slider1_link'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider1_link')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider2_label', N'Slider2_label'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider2_label')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider2_description', N'Slider2_description'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider2_description')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider2_link', N'Slider2_link'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider2_link')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider3_label', N'Slider3_label'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider3_label')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider3_description', N'Slider3_description'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider3_description')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider3_link', N'Slider3_link'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider3_link')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider4_label', N'Slider4_label'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider4_label')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider4_description', N'Slider4_description'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider4_description')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider4_link', N'Slider4_link'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider4_link')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider5_label', N'Slider5_label'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider5_label')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider5_description', N'Slider5_description'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider5_description')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider5_link', N'Slider5_link'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider5_link')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider6_label', N'Slider6_label'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider6_label')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider6_description', N'Slider6_description'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider6_description')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider6_link', N'Slider6_link'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider6_link')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider7_label', N'Slider7_label'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider7_label')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider7_description', N'Slider7_description'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider7_description')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider7_link', N'Slider7_link'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider7_link')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider8_label', N'Slider8_label'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider8_label')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider8_description', N'Slider8_description'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider8_description')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider8_link', N'Slider8_link'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider8_link')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider9_label', N'Slider9_label'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider9_label')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider9_description', N'Slider9_description'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider9_description')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider9_link', N'Slider9_link'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider9_link')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider10_label', N'Slider10_label'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider10_label')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider10_description', N'Slider10_description'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider10_description')
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Slider10_link', N'Slider10_link'); INSERT INTO UserText (intIDISObject, strUserTextIdentifier) VALUES (SCOPE_IDENTITY(), N'Slider10_link')
GO
