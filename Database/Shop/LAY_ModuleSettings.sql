-- Layout settings the Designer's modules read and do not create themselves: the tag group and tag "Heureka" with the
-- typed properties of the Heureka module (021+097; the server heureka.cz by default), the text group "Heureka" with its
-- texts per language, and the text group "SMSSender_InfoMail" that the SMS sender (003) fills with the texts of its
-- order states. The objects are found by their ISObject's UniqueID/ExternalID.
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
