-- Creates the shop database <DBNAME> on the server, its schema and start data; made at build time from this head,
-- the schema scripts Database/Shop/*.sql, the start data Database/StartData/*.sql and installdb.tail.sql.
-- CommandExecutor runs it batch by batch (split at GO lines) on a connection to the server, after replacing the keys
-- of installdb.sql.rep and those the code sets.
IF DB_ID(N'<DBNAME>') IS NULL CREATE DATABASE [<DBNAME>]
GO
USE [<DBNAME>]
GO
