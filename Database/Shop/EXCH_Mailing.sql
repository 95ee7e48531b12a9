-- The newsletter mailings the shop sent (092 Mailing module shows the last one and offers to finish it while its
-- state is below 3: 0 not sent, 1 error, 2 interrupted, 3 done; 077's statistics join the mailings' campaigns to it).
CREATE TABLE EXCH_Mailing (
	intIDMailing int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strMessage nvarchar(max) NOT NULL DEFAULT '',
	datDateTime datetime NOT NULL DEFAULT (GETDATE()),
	intState int NOT NULL DEFAULT 0,
	intSentCount int NOT NULL DEFAULT 0,
	intNotSentCount int NOT NULL DEFAULT 0
)
GO
CREATE PROCEDURE EXCH_sp_read_last_Mailing AS
SELECT TOP 1 intIDMailing, strMessage, datDateTime, intState, intSentCount, intNotSentCount FROM EXCH_Mailing
ORDER BY datDateTime DESC, intIDMailing DESC
GO
