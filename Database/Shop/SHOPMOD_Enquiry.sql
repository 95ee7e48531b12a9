-- Enquiries (polls, 032 Quaretix.InShop.Modules.Enquiry): the enquiry with its visibility, voting period in days and
-- vote counts of its ten answers, its texts per language, and the IP addresses that voted (one vote per address
-- within the voting period, 10 days when the enquiry sets none).
CREATE TABLE ENQ_Enquiry (
	intIDEnquiry int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDISObject int NULL,
	intPeriod int NULL,
	bitShowResult bit NOT NULL DEFAULT 0,
	bitCaptcha bit NOT NULL DEFAULT 1,
	bitVisibility bit NOT NULL DEFAULT 0,
	datVisibilityFrom datetime NULL,
	datVisibilityTo datetime NULL,
	intCount1 int NULL,
	intCount2 int NULL,
	intCount3 int NULL,
	intCount4 int NULL,
	intCount5 int NULL,
	intCount6 int NULL,
	intCount7 int NULL,
	intCount8 int NULL,
	intCount9 int NULL,
	intCount10 int NULL
)
GO
CREATE TABLE ENQ_EnquiryLangAttrs (
	intIDEnquiryLangAttrs int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDEnquiry int NOT NULL,
	intIDLanguage int NOT NULL,
	strTitle nvarchar(500) NULL,
	strQuestion nvarchar(max) NULL,
	strAnswer1 nvarchar(500) NULL,
	strAnswer2 nvarchar(500) NULL,
	strAnswer3 nvarchar(500) NULL,
	strAnswer4 nvarchar(500) NULL,
	strAnswer5 nvarchar(500) NULL,
	strAnswer6 nvarchar(500) NULL,
	strAnswer7 nvarchar(500) NULL,
	strAnswer8 nvarchar(500) NULL,
	strAnswer9 nvarchar(500) NULL,
	strAnswer10 nvarchar(500) NULL
)
GO
CREATE TABLE ENQ_EnquiryVoted (
	intIDEnquiryVoted int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDEnquiry int NOT NULL,
	strIPAddress nvarchar(50) NULL,
	datLastVoted datetime NOT NULL
)
GO
-- The newest enquiry shown now (between its visibility dates, or visible when it has none), with the keys of its
-- texts in the active and the default language (Enquiry.LoadValidEnquiry).
CREATE PROCEDURE sp_read_ENQ_ValidEnquiry @intIDActiveLanguage int, @intIDDefaultLanguage int AS
SELECT TOP 1 E.*, SL.intIDEnquiryLangAttrs AS SL_intIDEnquiryLangAttrs, DL.intIDEnquiryLangAttrs AS DL_intIDEnquiryLangAttrs
FROM ENQ_Enquiry E
LEFT JOIN ENQ_EnquiryLangAttrs SL ON SL.intIDEnquiry = E.intIDEnquiry AND SL.intIDLanguage = @intIDActiveLanguage
LEFT JOIN ENQ_EnquiryLangAttrs DL ON DL.intIDEnquiry = E.intIDEnquiry AND DL.intIDLanguage = @intIDDefaultLanguage
WHERE (E.datVisibilityFrom IS NULL AND E.datVisibilityTo IS NULL AND E.bitVisibility = 1)
	OR ((E.datVisibilityFrom IS NOT NULL OR E.datVisibilityTo IS NOT NULL)
		AND (E.datVisibilityFrom IS NULL OR E.datVisibilityFrom < GETDATE()) AND (E.datVisibilityTo IS NULL OR E.datVisibilityTo > GETDATE()))
ORDER BY E.intIDEnquiry DESC
GO
-- 1 when the address may vote in the enquiry (it has not voted within the voting period), else 0.
CREATE PROCEDURE sp_read_ENQ_EnquiryVoted_TESTALL @intIDEnquiry int, @strIPAddress nvarchar(50) AS
SELECT CASE WHEN COUNT(*) = 0 THEN 1 ELSE 0 END
FROM ENQ_EnquiryVoted V INNER JOIN ENQ_Enquiry E ON E.intIDEnquiry = V.intIDEnquiry
WHERE V.intIDEnquiry = @intIDEnquiry AND V.strIPAddress = @strIPAddress
	AND V.datLastVoted > DATEADD(day, -(CASE WHEN E.intPeriod IS NULL OR E.intPeriod < 0 THEN 10 ELSE E.intPeriod END), GETDATE())
GO
CREATE PROCEDURE sp_create_ENQ_EnquiryVoted @intIDEnquiry int, @strIPAddress nvarchar(50), @datLastVoted datetime AS
INSERT INTO ENQ_EnquiryVoted (intIDEnquiry, strIPAddress, datLastVoted) VALUES (@intIDEnquiry, @strIPAddress, @datLastVoted)
GO
CREATE PROCEDURE sp_update_ENQ_ResetCount @intIDEnquiry int AS
UPDATE ENQ_Enquiry SET intCount1 = 0, intCount2 = 0, intCount3 = 0, intCount4 = 0, intCount5 = 0, intCount6 = 0, intCount7 = 0,
	intCount8 = 0, intCount9 = 0, intCount10 = 0 WHERE intIDEnquiry = @intIDEnquiry
GO
