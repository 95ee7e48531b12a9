-- Customers' data the Designer's address book (096) shows: holders of personal data of accounts with the processing
-- reasons assigned to them and the kinds of those reasons (Quaretix.InShop.BusinessLayer, namespace GDPR), the
-- optional fields of subjects (the extra data the shop's registration form asks for), the data tables of objects
-- (ISObjectInfo) and the supplier whose price list a customer gets. The business objects reach these tables through
-- businessobject_cfg.xml.
ALTER TABLE Account ADD intIDPersonalDataHolder int NULL, intIDAuxPersonalDataHolder int NULL
GO
ALTER TABLE PriceList ADD intIDSupplier int NULL
GO
CREATE TABLE GDPR_PersonalDataHolder (
	intIDPersonalDataHolder int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intHolderType int NOT NULL,
	bitIsLegacy bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE GDPR_ProcessingReasonKind (
	intIDProcessingReasonKind int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strCode nvarchar(100) NOT NULL,
	strName nvarchar(200) NULL,
	intHolderType int NOT NULL,
	bitAutoAssign bit NOT NULL DEFAULT 0,
	bitIsConsent bit NOT NULL DEFAULT 0,
	intValidityDays int NULL
)
GO
CREATE TABLE GDPR_AssignedProcessingReason (
	intIDAssignedProcessingReason int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDPersonalDataHolder int NOT NULL,
	intIDProcessingReasonKind int NOT NULL,
	strCode nvarchar(100) NOT NULL,
	datAssignedOn datetime NULL,
	datValidTo datetime NULL,
	datRevokedOn datetime NULL,
	bitManual bit NOT NULL DEFAULT 0,
	intInputEvent int NULL,
	intRevokeEvent int NULL
)
GO
-- Kinds of processing reasons: account holders (1) get the registration (contract) reason automatically; sending
-- newsletters and publishing the address are consents the customer can revoke; orders (2) are processed to fulfil them.
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitAutoAssign, bitIsConsent) VALUES ('REASONKIND_ACCOUNT_CONTRACT', 'Registrace zákaznického účtu', 1, 1, 0)
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitAutoAssign, bitIsConsent) VALUES ('REASONKIND_ACCOUNT_SENDNEWS', 'Souhlas se zasíláním novinek', 1, 0, 1)
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitAutoAssign, bitIsConsent) VALUES ('REASONKIND_ACCOUNT_PUBLIC', 'Souhlas se zveřejněním adresy', 1, 0, 1)
INSERT INTO GDPR_ProcessingReasonKind (strCode, strName, intHolderType, bitAutoAssign, bitIsConsent) VALUES ('REASONKIND_ORDER_CONTRACT', 'Vyřízení objednávky', 2, 1, 0)
GO
CREATE TABLE SubjectOptionalField (
	intIDSubjectOptionalField int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDSubject int NOT NULL,
	strName nvarchar(100) NOT NULL,
	strValue nvarchar(max) NULL,
	bitEncrypted bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE ISObjectInfo (
	intIDISObjectInfo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NOT NULL,
	intIDProduct int NULL,
	strName nvarchar(200) NOT NULL,
	strValue nvarchar(max) NULL
)
GO
