-- Stand-in for the database of the accounting program Money S4/S5 on the SQL Server stand-in (the program itself
-- can't be had): a few plain tables with sample data and, over them, the e-shop views the connectors read -- the
-- CSW_EObchod_* views of the Money S4/S5 connector (006) and the S5JET_SCS5_* e-shop views of the Money S5 connector
-- (030). Only the tables, views and columns the connectors' SQL reads and writes. Orders sent from the shop land in
-- ObjednavkaPrijata (received orders). Run it on an empty database (README: "Money S4/S5 database").

-- e-shops defined in Money
CREATE TABLE Obchod (
	ID nvarchar(36) NOT NULL PRIMARY KEY,
	Kod nvarchar(20) NOT NULL,
	Nazev nvarchar(100) NOT NULL,
	TypCen int NOT NULL DEFAULT 1,
	VychoziCenikProReg nvarchar(36) NULL
);
GO
-- stock cards (articles)
CREATE TABLE Artikl (
	ID nvarchar(36) NOT NULL PRIMARY KEY,
	Kod nvarchar(30) NOT NULL,
	Katalog nvarchar(30) NULL,
	Carovykod nvarchar(30) NULL,
	Nazev nvarchar(200) NOT NULL,
	Popis nvarchar(2000) NULL,
	Cena numeric(18, 2) NOT NULL DEFAULT 0,
	Obchod_ID nvarchar(36) NOT NULL,
	Create_Date datetime NOT NULL,
	Modify_Date datetime NOT NULL,
	Deleted bit NOT NULL DEFAULT 0
);
GO
-- business addresses (customers)
CREATE TABLE Zakaznik (
	ID nvarchar(36) NOT NULL PRIMARY KEY,
	Kod nvarchar(30) NOT NULL,
	Nazev nvarchar(200) NOT NULL,
	Jmeno nvarchar(100) NULL,
	Prijmeni nvarchar(100) NULL,
	Email nvarchar(100) NULL,
	Ulice nvarchar(100) NULL,
	Misto nvarchar(100) NULL,
	PSC nvarchar(20) NULL,
	Obchod_ID nvarchar(36) NOT NULL,
	Create_Date datetime NOT NULL,
	Modify_Date datetime NOT NULL,
	Deleted bit NOT NULL DEFAULT 0
);
GO
-- orders received from the e-shop: written by the order export (import schema code and Money user of the import)
CREATE TABLE ObjednavkaPrijata (
	ID nvarchar(36) NOT NULL PRIMARY KEY,
	Cislo nvarchar(30) NOT NULL,
	Obchod_ID nvarchar(36) NOT NULL,
	Zakaznik_ID nvarchar(36) NULL,
	SchemaKod nvarchar(30) NULL,
	Uzivatel_ID nvarchar(36) NULL,
	Stav nvarchar(50) NULL,
	DopravaPlatba_ID nvarchar(36) NULL,
	CelkemSDPH numeric(18, 2) NOT NULL DEFAULT 0,
	Create_Date datetime NOT NULL DEFAULT GETDATE(),
	Modify_Date datetime NOT NULL DEFAULT GETDATE(),
	Deleted bit NOT NULL DEFAULT 0
);
GO
-- price lists, and the delivery and payment pairs offered by an e-shop
CREATE TABLE Cenik (
	ID nvarchar(36) NOT NULL PRIMARY KEY,
	Nazev nvarchar(100) NOT NULL,
	Obchod_ID nvarchar(36) NOT NULL
);
GO
CREATE TABLE DopravaPlatba (
	ID nvarchar(36) NOT NULL PRIMARY KEY,
	ZpusobDopravy_ID nvarchar(36) NOT NULL,
	NazevDopravy nvarchar(100) NOT NULL,
	ZpusobPlatby_ID nvarchar(36) NOT NULL,
	NazevPlatby nvarchar(100) NOT NULL,
	Obchod_ID nvarchar(36) NOT NULL
);
GO
CREATE TABLE ObchodJazyk (
	Kod nvarchar(10) NOT NULL,
	Nazev nvarchar(50) NOT NULL,
	Obchod_ID nvarchar(36) NOT NULL
);
GO

-- Money S4/S5 e-shop views (connector 006)
CREATE VIEW CSW_EObchod_Obchod AS SELECT ID, Kod, Nazev FROM Obchod;
GO
CREATE VIEW CSW_EObchod_Artikl AS
	SELECT ID, Kod, Katalog, Carovykod, Nazev, Popis, Cena, Obchod_ID AS Parent_ID, Create_Date, Modify_Date, Deleted FROM Artikl;
GO
CREATE VIEW CSW_EObchod_Zakaznik AS
	SELECT ID, Kod, Nazev, Jmeno, Prijmeni, Email, Ulice, Misto, PSC, Obchod_ID AS Parent_ID, Create_Date, Modify_Date, Deleted FROM Zakaznik;
GO
CREATE VIEW CSW_EObchod_Objednavka AS
	SELECT ID, Cislo, Zakaznik_ID AS ObchAdresa_ID, Obchod_ID AS Parent_ID, Stav, Modify_Date, Deleted FROM ObjednavkaPrijata;
GO

-- Money S5 e-shop views (connector 030)
CREATE VIEW S5JET_SCS5_ViewObchody AS
	SELECT ID AS GUIeShop, Kod, Nazev, TypCen, VychoziCenikProReg FROM Obchod;
GO
CREATE VIEW S5JET_SCS5_ViewArtikly AS
	SELECT ID AS GUIArtikl, Kod, Nazev, Popis, Cena, Obchod_ID AS GUIeShop, Modify_Date FROM Artikl WHERE Deleted = 0;
GO
CREATE VIEW S5JET_SCS5_ViewZakaznici AS
	SELECT ID AS GUIZakaznik, Kod, Nazev, Email, Ulice, Misto, PSC, Obchod_ID AS GUIeShop, Modify_Date FROM Zakaznik WHERE Deleted = 0;
GO
CREATE VIEW S5JET_SCS5_ViewCeniky AS SELECT ID AS GUIPriceList, Nazev AS sName, Obchod_ID AS GUIeShop FROM Cenik;
GO
CREATE VIEW S5JET_SCS5_ViewDopravaPlatba AS
	SELECT ID AS GUIDopravaPlatba, ZpusobDopravy_ID, NazevDopravy AS sDeliveryName, ZpusobPlatby_ID, NazevPlatby AS sPaymentName, Obchod_ID AS GUIeShop FROM DopravaPlatba;
GO
CREATE VIEW S5JET_SCS5_ViewObchodyJazyky AS SELECT Kod, Nazev, Obchod_ID AS GUIeShop FROM ObchodJazyk;
GO

-- sample data: one e-shop with two articles, one customer, a price list and one delivery/payment pair
INSERT INTO Obchod (ID, Kod, Nazev, TypCen, VychoziCenikProReg) VALUES ('6f1d7e2a-3b4c-4d5e-8f90-a1b2c3d4e5f6', 'ESHOP', 'Internetový obchod', 1, 'b0000000-0000-0000-0000-000000000001');
INSERT INTO Cenik (ID, Nazev, Obchod_ID) VALUES ('b0000000-0000-0000-0000-000000000001', 'Základní', '6f1d7e2a-3b4c-4d5e-8f90-a1b2c3d4e5f6');
INSERT INTO DopravaPlatba (ID, ZpusobDopravy_ID, NazevDopravy, ZpusobPlatby_ID, NazevPlatby, Obchod_ID) VALUES ('d0000000-0000-0000-0000-000000000001', 'PPL', 'PPL', 'DOB', 'Dobírka', '6f1d7e2a-3b4c-4d5e-8f90-a1b2c3d4e5f6');
INSERT INTO ObchodJazyk (Kod, Nazev, Obchod_ID) VALUES ('CZ', 'Čeština', '6f1d7e2a-3b4c-4d5e-8f90-a1b2c3d4e5f6');
INSERT INTO Artikl (ID, Kod, Katalog, Carovykod, Nazev, Popis, Cena, Obchod_ID, Create_Date, Modify_Date) VALUES ('a0000000-0000-0000-0000-000000000001', 'ZID-01', 'K-100', '8590000000011', 'Židle', 'Dřevěná židle', 1290, '6f1d7e2a-3b4c-4d5e-8f90-a1b2c3d4e5f6', '2024-01-10 08:00:00', '2024-01-10 08:00:00');
INSERT INTO Artikl (ID, Kod, Katalog, Carovykod, Nazev, Popis, Cena, Obchod_ID, Create_Date, Modify_Date) VALUES ('a0000000-0000-0000-0000-000000000002', 'STL-01', 'K-200', '8590000000028', 'Stůl', 'Jídelní stůl', 5490, '6f1d7e2a-3b4c-4d5e-8f90-a1b2c3d4e5f6', '2024-01-10 08:00:00', '2024-02-01 09:30:00');
INSERT INTO Zakaznik (ID, Kod, Nazev, Jmeno, Prijmeni, Email, Ulice, Misto, PSC, Obchod_ID, Create_Date, Modify_Date) VALUES ('c0000000-0000-0000-0000-000000000001', 'Z-001', 'Jana Nováková', 'Jana', 'Nováková', 'jana@example.cz', 'Dlouhá 12', 'Praha', '11000', '6f1d7e2a-3b4c-4d5e-8f90-a1b2c3d4e5f6', '2024-01-05 10:00:00', '2024-01-05 10:00:00');
GO
