-- Statistics (077 Quaretix.InShop.Modules.Statistics): the reports (STAT_Reports: the report's name as the statistics
-- module selects it, its results table ResTable 0 the shop's totals, 1 per item, 2 per text of the visit log, the
-- meaning of its texts, its value columns and default sorting) and their counted results per period (IDPeriod as
-- PeriodTypeEnum: 0 day, 2 week, 3 month, 4 year; DateFrom and DateTo the period's bounds), counted from the visit log
-- by the shop's statistics counting; the texts of the visit log (VLOG_Texts: searched phrases, domains, campaigns).
CREATE TABLE STAT_Reports (
	IDReport int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProcName nvarchar(100) NOT NULL,
	Name nvarchar(200) NULL,
	ResTable int NOT NULL DEFAULT 0,
	TextMeaning int NOT NULL DEFAULT 0,
	ValueFields nvarchar(500) NULL,
	DefaultSorting nvarchar(100) NULL
)
GO
CREATE TABLE STAT_Results_ShopTotals (
	IDReport int NOT NULL,
	IDPeriod int NOT NULL,
	DateFrom datetime NOT NULL,
	DateTo datetime NOT NULL,
	VisitsCount int NULL,
	OldVisitsCount int NULL,
	OrdersCount int NULL,
	OrdersPrice float NULL,
	OrdersPriceWithVat float NULL,
	AvgVisitDuration float NULL,
	ParInt1 int NULL,
	ParInt2 int NULL
)
GO
CREATE TABLE STAT_Results_Items (
	IDReport int NOT NULL,
	IDPeriod int NOT NULL,
	DateFrom datetime NOT NULL,
	DateTo datetime NOT NULL,
	IDItem int NOT NULL,
	IDRootLevel int NULL,
	VisitsCount int NULL,
	OldVisitsCount int NULL,
	OrdersCount int NULL,
	OrdersPrice float NULL,
	OrdersPriceWithVat float NULL,
	AvgVisitDuration float NULL,
	ParInt1 int NULL,
	ParInt2 int NULL
)
GO
CREATE TABLE STAT_Results_Texts (
	IDReport int NOT NULL,
	IDPeriod int NOT NULL,
	DateFrom datetime NOT NULL,
	DateTo datetime NOT NULL,
	IDText int NOT NULL,
	IDAux int NOT NULL DEFAULT 0,
	IDRootLevel int NULL,
	[Count] int NULL,
	VisitsCount int NULL,
	OldVisitsCount int NULL,
	OrdersCount int NULL,
	OrdersPrice float NULL,
	OrdersPriceWithVat float NULL,
	AvgVisitDuration float NULL,
	ParInt1 int NULL,
	ParInt2 int NULL
)
GO
CREATE TABLE VLOG_Texts (
	intIDText int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Meaning int NOT NULL,
	strValue nvarchar(1000) NOT NULL
)
GO
INSERT INTO STAT_Reports (ProcName, Name, ResTable, TextMeaning, ValueFields, DefaultSorting)
VALUES ('ShopTotals', N'Návštěvnost obchodu', 0, 0, 'VisitsCount,OldVisitsCount,OrdersCount,OrdersPrice,OrdersPriceWithVat', 'VisitsCount')
GO
INSERT INTO STAT_Reports (ProcName, Name, ResTable, TextMeaning, ValueFields, DefaultSorting)
VALUES ('ItemVisits', N'Návštěvnost výrobků', 1, 0, 'VisitsCount,OrdersCount,OrdersPrice', 'VisitsCount')
GO
