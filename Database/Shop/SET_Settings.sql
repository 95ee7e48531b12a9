-- Settings agenda (049) and external tools (060) of the Designer.
-- Processing reasons of personal data (GDPR settings page): what each kind of reason does (on, how it is assigned, for
-- which customers and accounts, e-mail verification, implicit consent, default validity), its default settings (XML,
-- ResetToDefault/IsDefault) and the ending rules of the order reasons by order state; the kinds the page sets. Orders keep
-- their personal data holder. The page keeps the progress of the legacy reason assignment in SVR_Garbage (through
-- SVR_Insert_Garbage of FURL_FriendlyURL.sql). The settings sections the order and price pages read (PRICESETTINGS,
-- ORDERSETTINGS with the ordered products' own fields USERFIELD1-3, SEOSETTINGS), the target domain of the friendly
-- URLs' domain redirection, the group price lists A-D the e-shop page offers (PRICELIST_GROUPA..D), the layout tags
-- of the external tools (tag groups EXTERNALTOOLS and SocialNetworks) and their user texts (OpenSearch_*, RSS_*).
ALTER TABLE GDPR_ProcessingReasonKind ADD bitEnabled bit NOT NULL DEFAULT 0, intAutoAssignment int NOT NULL DEFAULT 0,
	datChangedOn datetime NULL, bitEmailVerificationRequired bit NOT NULL DEFAULT 0, intForCustomerType int NOT NULL DEFAULT 0,
	intForAccountUsage int NOT NULL DEFAULT 0, bitSetDefaultExpiration bit NOT NULL DEFAULT 0,
	bitImplicitConsentOnAutoAssignment bit NOT NULL DEFAULT 0, intDefaultExpiration int NOT NULL DEFAULT 0,
	intExpirationUnit int NOT NULL DEFAULT 0, bitIsConsentImplicit bit NOT NULL DEFAULT 0, bitAssignOnEventEnabled bit NOT NULL DEFAULT 0,
	strDefaultConfiguration nvarchar(max) NULL
GO
CREATE TABLE GDPR_ProcessingReasonRule (
	intIDProcessingReasonRule int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDProcessingReasonKind int NOT NULL,
	intOrderState int NOT NULL,
	intExpiration int NOT NULL DEFAULT 0,
	intExpirationUnit int NOT NULL DEFAULT 0,
	intExpirationBorder int NOT NULL DEFAULT 0
)
GO
ALTER TABLE [Order] ADD intIDPersonalDataHolder int NULL
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_ORDERARCHIVATION', N'Archivace objednávek', 2, 0, 0, 0, 0, 0, 0, 0, 10, 3, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="10" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_ORDEREXECUTION', N'Plnění objednávky', 2, 1, 0, 0, 0, 0, 1, 0, 3, 3, 0, 0, N'<default enabled="true" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="true" implicitConsentOnAutoAssignment="false" defaultExpiration="3" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false"><rule orderState="3" expiration="2" expirationUnit="3" expirationBorder="1" /><rule orderState="10" expiration="2" expirationUnit="3" expirationBorder="1" /><rule orderState="2" expiration="1" expirationUnit="3" expirationBorder="0" /></default>')
INSERT INTO GDPR_ProcessingReasonRule (intIDProcessingReasonKind, intOrderState, intExpiration, intExpirationUnit, intExpirationBorder)
	SELECT intIDProcessingReasonKind, 3, 2, 3, 1 FROM GDPR_ProcessingReasonKind WHERE strCode = 'REASONKIND_ORDEREXECUTION'
INSERT INTO GDPR_ProcessingReasonRule (intIDProcessingReasonKind, intOrderState, intExpiration, intExpirationUnit, intExpirationBorder)
	SELECT intIDProcessingReasonKind, 10, 2, 3, 1 FROM GDPR_ProcessingReasonKind WHERE strCode = 'REASONKIND_ORDEREXECUTION'
INSERT INTO GDPR_ProcessingReasonRule (intIDProcessingReasonKind, intOrderState, intExpiration, intExpirationUnit, intExpirationBorder)
	SELECT intIDProcessingReasonKind, 2, 1, 3, 0 FROM GDPR_ProcessingReasonKind WHERE strCode = 'REASONKIND_ORDEREXECUTION'
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_ORDERAUXDATA', N'Doplňující údaje objednávky', 2, 1, 0, 0, 0, 0, 0, 0, 3, 3, 0, 0, N'<default enabled="true" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="3" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_ORDERHISTORY', N'Historie objednávek registrovaného zákazníka', 2, 1, 0, 0, 0, 0, 0, 0, 5, 3, 0, 0, N'<default enabled="true" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="5" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_USERREGISTRATION', N'Registrace zákazníka', 1, 1, 2, 1, 0, 0, 0, 0, 3, 3, 1, 0, N'<default enabled="true" autoAssignment="2" emailVerificationRequired="true" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="3" expirationUnit="3" isConsentImplicit="true" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_USERREGISTRATION_IMPL', N'Registrace zákazníka (implicitní souhlas)', 1, 0, 0, 0, 0, 0, 0, 0, 3, 3, 1, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="3" expirationUnit="3" isConsentImplicit="true" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_USERREGISTRATION_AUTO', N'Registrace při objednávce', 1, 1, 0, 1, 0, 0, 0, 0, 3, 3, 0, 0, N'<default enabled="true" autoAssignment="0" emailVerificationRequired="true" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="3" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_DEALER', N'Smlouva s obchodníkem', 1, 1, 1, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="true" autoAssignment="1" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_FIRM', N'Firemní zákazník', 1, 1, 1, 0, 0, 0, 0, 1, 0, 3, 0, 0, N'<default enabled="true" autoAssignment="1" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="true" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_USERORDERHISTORY', N'Historie objednávek zákazníka', 1, 1, 1, 0, 0, 0, 0, 1, 0, 3, 1, 0, N'<default enabled="true" autoAssignment="1" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="true" defaultExpiration="0" expirationUnit="3" isConsentImplicit="true" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_ACCOUNT_TEMP', N'Dočasný účet importovaného zákazníka', 1, 0, 0, 0, 0, 0, 0, 0, 30, 1, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="30" expirationUnit="1" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_ACCOUNT_SENDNEWS_IMPL', N'Zasílání novinek (implicitní souhlas)', 1, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_ACCOUNT_PUBLIC_IMPL', N'Zveřejnění adresy (implicitní souhlas)', 1, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGREGISTRATION_UNUSED', N'Stará registrace', 1, 1, 3, 1, 0, 0, 0, 1, 0, 3, 0, 0, N'<default enabled="true" autoAssignment="3" emailVerificationRequired="true" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="true" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGREGISTRATION_DEALER', N'Stará registrace obchodníka', 1, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGREGISTRATION_FIRM', N'Stará registrace firmy', 1, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGREGISTRATION_USED', N'Stará používaná registrace', 1, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGREGISTRATION_AUTO', N'Stará registrace při objednávce', 1, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGACY_ACCOUNT_SENDNEWS', N'Zasílání novinek starým registracím', 1, 1, 0, 1, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="true" autoAssignment="0" emailVerificationRequired="true" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGACY_ACCOUNT_SENDNEWS_IMPL', N'Zasílání novinek starým registracím (implicitní souhlas)', 1, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGACY_NEWSTAKING', N'Odběr novinek', 1, 1, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="true" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGACY_NEWSTAKING_ACTIVE', N'Odběr novinek neaktivních účtů', 1, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGACY_ACCOUNT_PUBLIC', N'Zveřejnění adresy starých registrací', 1, 1, 0, 1, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="true" autoAssignment="0" emailVerificationRequired="true" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitEnabled, intAutoAssignment, bitEmailVerificationRequired, intForCustomerType, intForAccountUsage, bitSetDefaultExpiration, bitImplicitConsentOnAutoAssignment, intDefaultExpiration, intExpirationUnit, bitIsConsentImplicit, bitAssignOnEventEnabled, strDefaultConfiguration)
	VALUES ('REASONKIND_LEGACY_ACCOUNT_PUBLIC_IMPL', N'Zveřejnění adresy starých registrací (implicitní souhlas)', 1, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, N'<default enabled="false" autoAssignment="0" emailVerificationRequired="false" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />')
GO
UPDATE GDPR_ProcessingReasonKind SET bitEnabled = 1, intAutoAssignment = 2, bitEmailVerificationRequired = 1, intForCustomerType = 0, intForAccountUsage = 0, bitSetDefaultExpiration = 0, bitImplicitConsentOnAutoAssignment = 0, intDefaultExpiration = 0, intExpirationUnit = 3, bitIsConsentImplicit = 0, bitAssignOnEventEnabled = 0,
	strDefaultConfiguration = N'<default enabled="true" autoAssignment="2" emailVerificationRequired="true" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />' WHERE strCode = 'REASONKIND_ACCOUNT_SENDNEWS'
GO
UPDATE GDPR_ProcessingReasonKind SET bitEnabled = 1, intAutoAssignment = 2, bitEmailVerificationRequired = 1, intForCustomerType = 0, intForAccountUsage = 0, bitSetDefaultExpiration = 0, bitImplicitConsentOnAutoAssignment = 0, intDefaultExpiration = 0, intExpirationUnit = 3, bitIsConsentImplicit = 0, bitAssignOnEventEnabled = 0,
	strDefaultConfiguration = N'<default enabled="true" autoAssignment="2" emailVerificationRequired="true" forCustomerType="0" forAccountUsage="0" setDefaultExpiration="false" implicitConsentOnAutoAssignment="false" defaultExpiration="0" expirationUnit="3" isConsentImplicit="false" assignOnEventEnabled="false" />' WHERE strCode = 'REASONKIND_ACCOUNT_PUBLIC'
GO
INSERT INTO ISObject (strTextID) VALUES ('PRICESETTINGS'); INSERT INTO GlobalSettSection (strSectionCode, intIDISObject) VALUES ('PRICESETTINGS', SCOPE_IDENTITY())
GO
INSERT INTO ISObject (strTextID) VALUES ('ORDERSETTINGS'); INSERT INTO GlobalSettSection (strSectionCode, intIDISObject) VALUES ('ORDERSETTINGS', SCOPE_IDENTITY())
GO
INSERT INTO GlobalSettSubSection (intIDGlobalSettSection, strSubSectionCode) SELECT intIDGlobalSettSection, 'GENERAL' FROM GlobalSettSection WHERE strSectionCode = 'ORDERSETTINGS'
GO
INSERT INTO GlobalSettValue (intIDGlobalSettSubSection, strKeyName, strDefaultValue, strValueType) SELECT MAX(intIDGlobalSettSubSection), 'USERFIELD1', 'NONE', 'System.String' FROM GlobalSettSubSection
INSERT INTO GlobalSettValue (intIDGlobalSettSubSection, strKeyName, strDefaultValue, strValueType) SELECT MAX(intIDGlobalSettSubSection), 'USERFIELD2', 'NONE', 'System.String' FROM GlobalSettSubSection
INSERT INTO GlobalSettValue (intIDGlobalSettSubSection, strKeyName, strDefaultValue, strValueType) SELECT MAX(intIDGlobalSettSubSection), 'USERFIELD3', 'NONE', 'System.String' FROM GlobalSettSubSection
GO
INSERT INTO ISObject (strTextID) VALUES ('SEOSETTINGS'); INSERT INTO GlobalSettSection (strSectionCode, intIDISObject) VALUES ('SEOSETTINGS', SCOPE_IDENTITY())
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT intIDTag, N'TargetDomain', N'Cílová doména přesměrování', N'System.String', NULL, N'TargetDomain' FROM Tag WHERE strName = N'FriendlyURLDomains'
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('PRICELIST_GROUPA', 'PRICELIST_GROUPA', 'PRICELIST_GROUPA')
GO
INSERT INTO [PriceList] (intIDISObject, strName) SELECT MAX(intIDISObject), N'Ceník skupiny A' FROM ISObject
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('PRICELIST_GROUPB', 'PRICELIST_GROUPB', 'PRICELIST_GROUPB')
GO
INSERT INTO [PriceList] (intIDISObject, strName) SELECT MAX(intIDISObject), N'Ceník skupiny B' FROM ISObject
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('PRICELIST_GROUPC', 'PRICELIST_GROUPC', 'PRICELIST_GROUPC')
GO
INSERT INTO [PriceList] (intIDISObject, strName) SELECT MAX(intIDISObject), N'Ceník skupiny C' FROM ISObject
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('PRICELIST_GROUPD', 'PRICELIST_GROUPD', 'PRICELIST_GROUPD')
GO
INSERT INTO [PriceList] (intIDISObject, strName) SELECT MAX(intIDISObject), N'Ceník skupiny D' FROM ISObject
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('EXTERNALTOOLS', 'EXTERNALTOOLS', 'EXTERNALTOOLS')
GO
INSERT INTO TagGroups (intIDISObject, strName, strDescription) SELECT MAX(intIDISObject), N'EXTERNALTOOLS', N'External tools of the shop' FROM ISObject
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'OpenSearch', N'OpenSearch' FROM TagGroups
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'OpenSearch_Enabled', N'OpenSearch description is offered', N'System.Boolean', N'False', N'OpenSearch_Enabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'OpenSearch_Domain', N'Domain of the shop', N'System.String', NULL, N'OpenSearch_Domain' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'OpenSearch_ProductCount', N'Products in a result', N'System.Int32', N'10', N'OpenSearch_ProductCount' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'OpenSearch_ShortDescription', N'Results with the short description', N'System.Boolean', N'False', N'OpenSearch_ShortDescription' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'OpenSearch_Thumbnail', N'Results with a thumbnail', N'System.Boolean', N'False', N'OpenSearch_Thumbnail' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'OpenSearch_ThumbWidth', N'Width of the thumbnail', N'System.Int32', N'50', N'OpenSearch_ThumbWidth' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'OpenSearch_ThumbHeight', N'Height of the thumbnail', N'System.Int32', N'50', N'OpenSearch_ThumbHeight' FROM Tag
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'RSS', N'RSS' FROM TagGroups
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RSS_Enabled', N'RSS feed is on', N'System.Boolean', N'False', N'RSS_Enabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RSS_Domain', N'Domain of the shop', N'System.String', NULL, N'RSS_Domain' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RSS_ProductCount', N'Products in the feed', N'System.Int32', N'10', N'RSS_ProductCount' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RSS_ShortDescription', N'Items with the short description', N'System.Boolean', N'False', N'RSS_ShortDescription' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RSS_Thumbnail', N'Items with a thumbnail', N'System.Boolean', N'False', N'RSS_Thumbnail' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RSS_ThumbWidth', N'Width of the thumbnail', N'System.Int32', N'50', N'RSS_ThumbWidth' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RSS_ThumbHeight', N'Height of the thumbnail', N'System.Int32', N'50', N'RSS_ThumbHeight' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RSS_FlagNewEnabled', N'Only new products', N'System.Boolean', N'False', N'RSS_FlagNewEnabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RSS_LevelEnabled', N'Feeds of categories', N'System.Boolean', N'False', N'RSS_LevelEnabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'RSS_LevelType', N'Kind of the categories', N'System.String', N'0', N'RSS_LevelType' FROM Tag
GO
INSERT INTO ISObject (strTextID, strExternalID, strUniqueID) VALUES ('SocialNetworks', 'SocialNetworks', 'SocialNetworks')
GO
INSERT INTO TagGroups (intIDISObject, strName, strDescription) SELECT MAX(intIDISObject), N'SocialNetworks', N'Social networks' FROM ISObject
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'FacebookProfile', N'Facebook profile' FROM TagGroups
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'enabled', N'The profile box is shown', N'System.Boolean', N'False', N'enabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'link', N'Address of the profile', N'System.String', NULL, N'link' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'CustomSkin', N'Code of an own look', N'System.String', NULL, N'CustomSkin' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'position', N'Position of the box', N'System.String', NULL, N'position' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'skin', N'Look of the box', N'System.String', N'onlylogo', N'skin' FROM Tag
GO
INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'LikeButton', N'Like buttons' FROM TagGroups
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'DetailEnabled', N'Buttons on the product detail', N'System.Boolean', N'False', N'DetailEnabled' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ShowType', N'Standard buttons or addthis.com', N'System.String', N'Standard', N'ShowType' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ShowFacebookButton', N'Facebook button', N'System.Boolean', N'False', N'ShowFacebookButton' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ShowGoogleButton', N'Google button', N'System.Boolean', N'False', N'ShowGoogleButton' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'ShowTweetButton', N'Twitter button', N'System.Boolean', N'False', N'ShowTweetButton' FROM Tag
GO
INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID) SELECT MAX(intIDTag), N'AddThisCode', N'Code of addthis.com', N'System.String', NULL, N'AddThisCode' FROM Tag
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Název obchodu ve vyhledávání OpenSearch', N'OpenSearch_ShopName')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'OpenSearch_ShopName' FROM ISObject
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Popis obchodu ve vyhledávání OpenSearch', N'OpenSearch_Description')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'OpenSearch_Description' FROM ISObject
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Název obchodu v kanálu RSS', N'RSS_ShopName')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'RSS_ShopName' FROM ISObject
GO
INSERT INTO ISObject (strTextID, strUniqueID) VALUES (N'Popis obchodu v kanálu RSS', N'RSS_ShopDescription')
GO
INSERT INTO UserText (intIDISObject, strUserTextIdentifier) SELECT MAX(intIDISObject), N'RSS_ShopDescription' FROM ISObject
GO
