-- The PhoenixSQL database in PostgreSQL's dialect (see Database/README.md): the tables, and the rows
-- every install has.

CREATE TABLE SystemSettings (
    PSQL_LT varchar(200), PSQL_PDP varchar(200), PSQL_PNS varchar(200), PSQL_PG varchar(200),
    PSQL_PLV varchar(200), PSQL_PLS varchar(200),
    PSQL_INS timestamp, PSQL_ACT timestamp, PSQL_TSSTDate timestamp, PSQL_SMSTDate timestamp,
    PSQL_TSEXP timestamp, PSQL_SMEXP timestamp,
    ServiceEngineIPAddress varchar(100), PNG3IPAddress varchar(100),
    DBBackup boolean NOT NULL DEFAULT false,
    ServiceEngineStatus boolean NOT NULL DEFAULT false,
    ServiceEngineStatusTime timestamp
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
    System integer REFERENCES Systemtypes (SysCode),
    UpdateCardAfterPoll boolean NOT NULL DEFAULT false,
    ClearTransAfterPoll boolean NOT NULL DEFAULT false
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

-- Poll requests for the service engine: Pending, then InProgress when the engine takes one, then
-- Done or Failed.
CREATE TABLE PollRequest (
    RequestId serial PRIMARY KEY,
    PollId integer NOT NULL DEFAULT 0,
    SiteId integer NOT NULL REFERENCES Site (SiteId) ON DELETE CASCADE,
    UserName varchar(50),
    RequestType varchar(30),
    Status varchar(20) NOT NULL DEFAULT 'Pending',
    RequestedAt timestamp NOT NULL DEFAULT localtimestamp(3),
    StartedAt timestamp
);

-- The latest poll status message of each site.
CREATE TABLE PollStatus (
    SiteId integer PRIMARY KEY REFERENCES Site (SiteId) ON DELETE CASCADE,
    PollStatus varchar(200),
    Flag boolean,
    UserId varchar(50),
    StatusTime timestamp
);

-- What each site session did (process, success) and, for reprices, the price state.
CREATE TABLE SitePollLog (
    LogId serial PRIMARY KEY,
    SiteId integer NOT NULL,
    Process varchar(30),
    IsSuccess boolean,
    PollId integer,
    Date timestamp NOT NULL DEFAULT localtimestamp(3),
    Reprice varchar(30),
    IsRepriceDeleted integer NOT NULL DEFAULT 0
);

-- Transactions polled from the site controllers: the record as the device sent it, its sequence
-- number and date.
CREATE TABLE Transactions (
    TransId serial PRIMARY KEY,
    SiteId integer NOT NULL,
    SequenceNumber varchar(20),
    TransDate date,
    Record varchar(500) NOT NULL,
    Header varchar(200),
    PollDate timestamp NOT NULL
);
