-- Scheduler business objects (007, Quaretix.InShop.Modules.Scheduler): task definitions, timings, scheduled tasks,
-- their runs and run logs, task locks, and the clean-up of old runs and logs.
CREATE TABLE SCHED_TaskBase (
	intIDTaskBase int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	strTaskIdent nvarchar(200) NOT NULL,
	strStr1 nvarchar(max) NULL,
	strStr2 nvarchar(max) NULL,
	strStr3 nvarchar(max) NULL,
	intNum1 int NULL,
	intNum2 int NULL,
	intNum3 int NULL,
	strUniversal nvarchar(max) NULL
)
GO
CREATE TABLE SCHED_TaskTiming (
	intIDTaskTiming int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intPeriod int NULL,
	intPeriodUnit int NULL,
	intTimingType int NOT NULL,
	datRestrictedFrom datetime NULL,
	datRestrictedTo datetime NULL,
	datBaseDateTime datetime NOT NULL,
	intDaysInWeek int NULL,
	bitEnabled bit NOT NULL DEFAULT 1,
	intTimeToLive int NULL
)
GO
CREATE TABLE SCHED_ScheduledTask (
	intIDScheduledTask int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDTaskBase int NOT NULL,
	intIDTaskTiming int NOT NULL,
	strRunOnPC nvarchar(100) NULL,
	strName nvarchar(200) NOT NULL,
	bitSendEmail bit NOT NULL DEFAULT 0,
	intLastRunID int NULL
)
GO
CREATE TABLE SCHED_ScheduledTaskRun (
	intIDScheduledTaskRun int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDScheduledTask int NOT NULL,
	strPC_Name nvarchar(100) NULL,
	datRun datetime NOT NULL,
	datFinish datetime NULL,
	intTaskResult int NULL,
	strResultContext nvarchar(max) NULL,
	intLastErrorCounter int NULL,
	strLastErrorDesc nvarchar(max) NULL,
	strPhase nvarchar(200) NULL,
	datPhaseChange datetime NULL
)
GO
CREATE INDEX IX_SCHED_ScheduledTaskRun_Task ON SCHED_ScheduledTaskRun (intIDScheduledTask, datRun)
GO
CREATE TABLE SCHED_ScheduledTaskLog (
	intIDScheduledTaskLog int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDScheduledTaskRun int NULL,
	intEventType int NOT NULL,
	strMessage nvarchar(max) NULL,
	datCreated datetime NOT NULL
)
GO
CREATE INDEX IX_SCHED_ScheduledTaskLog_Run ON SCHED_ScheduledTaskLog (intIDScheduledTaskRun)
GO
CREATE TABLE SCHED_TaskLock (
	intIDTaskLock int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	intIDTaskBase int NOT NULL,
	strRunOnPC nvarchar(100) NULL,
	datCreated datetime NULL,
	datServiceEcho datetime NULL,
	intTaskLockGroup int NULL
)
GO
-- Deletes logs written before @limitDate and the runs started before it, except the last run of each task.
CREATE PROCEDURE sp_delete_SCHED_ScheduledTaskLogRun
	@limitDate datetime
AS
	DELETE FROM SCHED_ScheduledTaskLog WHERE datCreated < @limitDate
	DELETE FROM SCHED_ScheduledTaskRun WHERE datRun < @limitDate
		AND intIDScheduledTaskRun NOT IN (SELECT intLastRunID FROM SCHED_ScheduledTask WHERE intLastRunID IS NOT NULL)
GO
