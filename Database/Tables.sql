-- The PhoenixSQL database in PostgreSQL's dialect (see Database/README.md): the tables, and the rows
-- every install has.

CREATE TABLE SystemSettings (
    PSQL_LT varchar(200), PSQL_PDP varchar(200), PSQL_PNS varchar(200), PSQL_PG varchar(200),
    PSQL_PLV varchar(200), PSQL_PLS varchar(200),
    PSQL_INS timestamp, PSQL_ACT timestamp, PSQL_TSSTDate timestamp, PSQL_SMSTDate timestamp,
    PSQL_TSEXP timestamp, PSQL_SMEXP timestamp,
    ServiceEngineIPAddress varchar(100), PNG3IPAddress varchar(100),
    DBBackup boolean NOT NULL DEFAULT false
);
-- One row, holding no licence.
INSERT INTO SystemSettings (PSQL_INS) VALUES (localtimestamp(0));

CREATE TABLE Systemtypes (
    SysCode integer PRIMARY KEY,
    Description varchar(50)
);

CREATE TABLE Site (
    SiteId integer PRIMARY KEY,
    ShortName varchar(50),
    System integer REFERENCES Systemtypes (SysCode)
);

CREATE TABLE SiteConnectInfo (
    SiteId integer PRIMARY KEY REFERENCES Site (SiteId) ON DELETE CASCADE,
    Baud varchar(10), Parity varchar(10), Length varchar(10), StopBits varchar(10), Port varchar(10),
    comport varchar(10), DefaultConn varchar(10), phoneport varchar(10), ipaddress varchar(100),
    SitePhone varchar(50), LoginName varchar(50), PassWord1 varchar(50), PassWord2 varchar(50),
    ModemName varchar(100), ModemInitString varchar(100), PreDialStr varchar(50), PostDialStr varchar(50),
    InactiveTimeout varchar(2), PDQLocation varchar(96), UserName varchar(50)
);

CREATE TABLE SiteGauge (
    SiteId integer PRIMARY KEY REFERENCES Site (SiteId) ON DELETE CASCADE,
    ConnectMethod varchar(10)
);

CREATE TABLE SiteTanks (
    SiteId integer NOT NULL REFERENCES Site (SiteId) ON DELETE CASCADE,
    TankId varchar(10) NOT NULL,
    PRIMARY KEY (SiteId, TankId)
);
