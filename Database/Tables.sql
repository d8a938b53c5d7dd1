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
    ServiceEngineStatusTime timestamp,
    SystemType varchar(20) NOT NULL DEFAULT 'PHOENIXSQL',
    CompanyName varchar(100)
);
-- One row, holding no licence.
INSERT INTO SystemSettings (PSQL_INS) VALUES (localtimestamp(0));

CREATE TABLE Systemtypes (
    SysCode integer PRIMARY KEY,
    Description varchar(50)
);
-- A site's system: 0 none (left out of the site lists), 1 a site controller.
INSERT INTO Systemtypes VALUES (0, 'None'), (1, 'FSC');

CREATE TABLE Site (
    SiteId integer PRIMARY KEY,
    ShortName varchar(50),
    System integer REFERENCES Systemtypes (SysCode),
    UpdateCardAfterPoll boolean NOT NULL DEFAULT false,
    ClearTransAfterPoll boolean NOT NULL DEFAULT false,
    Name varchar(100), Phone1 varchar(50), Address1 varchar(100), Address2 varchar(100), Address3 varchar(100),
    City varchar(50), State varchar(50), ZipCode varchar(20), Fax varchar(50), Email varchar(100), Notes varchar(500),
    SiteManager varchar(100), FSCShortName varchar(50), Process varchar(30), FuelProvId integer, GroupID integer,
    SiteCardRel integer NOT NULL DEFAULT 0, TimeStamp bigint NOT NULL DEFAULT 1
);

CREATE TABLE SiteConnectInfo (
    SiteId integer PRIMARY KEY REFERENCES Site (SiteId) ON DELETE CASCADE,
    Baud varchar(10), Parity varchar(10), Length varchar(10), StopBits varchar(10), Port varchar(10),
    comport varchar(10), DefaultConn varchar(10), phoneport varchar(10), ipaddress varchar(100),
    SitePhone varchar(50), LoginName varchar(50), PassWord1 varchar(50), PassWord2 varchar(50),
    ModemName varchar(100), ModemInitString varchar(100), PreDialStr varchar(50), PostDialStr varchar(50),
    InactiveTimeout varchar(2), PDQLocation varchar(96), UserName varchar(50), Subnetmask varchar(50),
    DefaultGateWay varchar(50)
);

-- A site's tank gauge (ATG): ConnectMethod 1 COM, 2 modem, 3 through the site controller, 4 TCP/IP.
CREATE TABLE SiteGauge (
    SiteId integer PRIMARY KEY REFERENCES Site (SiteId) ON DELETE CASCADE,
    ConnectMethod varchar(10),
    GaugeType varchar(10), SwitchStr varchar(50), QueryAfterPoll boolean NOT NULL DEFAULT false, Port varchar(10),
    Baud varchar(10), Parity varchar(10), Length varchar(10), StopBits varchar(10), GaugePhone varchar(50),
    SecCode varchar(50), SupportsRec boolean NOT NULL DEFAULT false, Type varchar(20), Password varchar(50),
    PreDialString varchar(50), PostDialString varchar(50), IpAddress varchar(100), SubNetMask varchar(50),
    DefaultGateWay varchar(50), PrimaryFuelProvider varchar(50), ModemInit varchar(100)
);

CREATE TABLE SiteTanks (
    SiteId integer NOT NULL REFERENCES Site (SiteId) ON DELETE CASCADE,
    TankId varchar(10) NOT NULL,
    ProdId varchar(10), PrimaryTankId varchar(10), PrimBlendPercentage real, SecondaryTankId varchar(10),
    Ttype smallint NOT NULL DEFAULT 0, SSGrp varchar(20), TimeStamp bigint NOT NULL DEFAULT 1,
    PRIMARY KEY (SiteId, TankId)
);

-- A site's pumps: the tank each of its hoses draws from.
CREATE TABLE SitePumps (
    SiteId integer NOT NULL REFERENCES Site (SiteId) ON DELETE CASCADE,
    PumpId varchar(10) NOT NULL,
    Hose1 varchar(10), Hose2 varchar(10), Hose3 varchar(10), Hose4 varchar(10), Hose5 varchar(10), Hose6 varchar(10),
    Hose7 varchar(10), Hose8 varchar(10),
    TimeStamp bigint NOT NULL DEFAULT 1,
    PRIMARY KEY (SiteId, PumpId)
);

-- Tank gauge kinds: 1 TLS-250; 2, 3, 4, 7, 8 and 9 TLS-350; 5 and 6 PV (as the service engine reads them).
CREATE TABLE GaugeTypes (
    Code smallint PRIMARY KEY,
    Description varchar(50) NOT NULL
);
INSERT INTO GaugeTypes VALUES (1, 'TLS-250'), (2, 'TLS-350 (2)'), (3, 'TLS-350 (3)'), (4, 'TLS-350 (4)'), (5, 'PV (5)'),
    (6, 'PV (6)'), (7, 'TLS-350 (7)'), (8, 'TLS-350 (8)'), (9, 'TLS-350 (9)');

-- What the tank gauges report: inventory (Saved false while entered by hand and not yet saved),
-- deliveries and alarms; and the on-demand gauge poll requests for the service engine.
CREATE TABLE ATGInventory (
    InventoryId serial PRIMARY KEY,
    SiteId integer NOT NULL, TankId varchar(10) NOT NULL, InventoryDate timestamp NOT NULL,
    Gross numeric, Net numeric, Ullage numeric, ProductHeight numeric, WaterHeight numeric, Temperature numeric,
    WaterVolume numeric, UseInRec boolean NOT NULL DEFAULT true, Saved boolean NOT NULL DEFAULT true
);
CREATE TABLE ATGDeliveries (
    DeliveryId serial PRIMARY KEY,
    SiteId integer NOT NULL, TankId varchar(10) NOT NULL, StartDate timestamp, EndDate timestamp NOT NULL,
    StartGross numeric, StartNet numeric, StartWater numeric, StartTemp numeric, EndGross numeric, EndNet numeric,
    EndWater numeric, EndTemp numeric, StartHeight numeric, EndHeight numeric
);
CREATE TABLE ATGAlarms (
    AlarmId serial PRIMARY KEY,
    SiteId integer NOT NULL, TankId varchar(10), AlarmTime timestamp NOT NULL, AlarmType varchar(100)
);
-- What each gauge reply brought in, and the commands the gauge polls send (CmdName: the report it asks for).
CREATE TABLE ATGPollSummary (
    SummaryId serial PRIMARY KEY,
    SiteId integer NOT NULL, InventoryRecs integer, DeliveryRecs integer, DeliveryDups integer,
    PollDate timestamp NOT NULL DEFAULT localtimestamp(3)
);
CREATE TABLE ATGCommands (
    Seq smallint PRIMARY KEY,
    CmdCode varchar(10) NOT NULL,
    CmdName varchar(20) NOT NULL
);
INSERT INTO ATGCommands VALUES (1, 'I201', 'INVENTORY'), (2, 'I202', 'DELIVERY'), (3, 'I101', 'ALARMS'),
    (4, 'I111', 'ALARMSHISTORY'), (5, 'I203', 'RECONCILED');
CREATE TABLE ATGPollRequests (
    RequestId serial PRIMARY KEY,
    SiteId integer NOT NULL,
    UserName varchar(50),
    PollId integer,
    Status varchar(20) NOT NULL DEFAULT 'Pending',
    Message varchar(500),
    RequestedAt timestamp NOT NULL DEFAULT localtimestamp(3)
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
    PollDate timestamp NOT NULL,
    Prices varchar(2000), RepricedAt timestamp, RepricedBy varchar(50)
);

-- Security groups: what their members may do in each area (0 none, 1 view, 2 edit).
CREATE TABLE SecurityGroups (
    GroupID serial PRIMARY KEY,
    Name varchar(50) NOT NULL UNIQUE,
    Site smallint NOT NULL DEFAULT 0,
    Accounts smallint NOT NULL DEFAULT 0,
    Cards smallint NOT NULL DEFAULT 0,
    Records smallint NOT NULL DEFAULT 0,
    Transactions smallint NOT NULL DEFAULT 0,
    Administrators smallint NOT NULL DEFAULT 0,
    SitePermission varchar(4000),
    AccountPermission varchar(4000)
);
INSERT INTO SecurityGroups (Name, Site, Accounts, Cards, Records, Transactions, Administrators) VALUES ('Administrators', 2, 2, 2, 2, 2, 2);

-- The address book: everyone the system knows, users or not.
CREATE TABLE AddressBook (
    UserId uuid PRIMARY KEY,
    FirstName varchar(50), LastName varchar(50), Title varchar(50),
    Address1 varchar(200), Address2 varchar(200), City varchar(50), State varchar(50), ZipCode varchar(20),
    Country varchar(50), Company varchar(100), EmpID varchar(50), SSN varchar(50), Email varchar(100),
    HireDate varchar(30), Phone varchar(50), CellPhone varchar(50), Fax varchar(50), SMS varchar(50),
    Manager boolean NOT NULL DEFAULT false, MainCont boolean NOT NULL DEFAULT false, Memo boolean NOT NULL DEFAULT false,
    TimeStamp bigint NOT NULL DEFAULT 1
);

-- Users who log on; each is an address book entry.
CREATE TABLE Users (
    UserName varchar(50) PRIMARY KEY,
    UserId uuid NOT NULL REFERENCES AddressBook (UserId) ON DELETE CASCADE,
    Password varchar(50),
    GroupID integer REFERENCES SecurityGroups (GroupID) ON DELETE SET NULL,
    UserType varchar(20),
    Status boolean NOT NULL DEFAULT true,
    SiteId integer,
    SiteAdmin boolean NOT NULL DEFAULT false,
    udPageSize integer NOT NULL DEFAULT 50,
    LanguageId integer NOT NULL DEFAULT 0,
    SessionTime integer NOT NULL DEFAULT 20,
    TimeStamp bigint NOT NULL DEFAULT 1
);

-- Who did what, and when.
CREATE TABLE AuditTrail (
    AuditId serial PRIMARY KEY,
    EventDate timestamp NOT NULL DEFAULT localtimestamp(3),
    UserName varchar(50),
    Module varchar(50),
    Description varchar(500)
);

-- Fuel providers and the products they supply.
CREATE TABLE FuelProviders (
    FProvId serial PRIMARY KEY,
    Name varchar(50) NOT NULL,
    Address1 varchar(100), Address2 varchar(100), City varchar(50), State varchar(50), ZipCode varchar(20),
    Country varchar(50), ContactName varchar(50), Phone1 varchar(30), Phone2 varchar(30), Fax varchar(30),
    Email varchar(100), Prod1 varchar(30), Prod2 varchar(30), Prod3 varchar(30), Prod4 varchar(30), Prod5 varchar(30),
    Memo text
);

-- Lookup codes: card statuses, products, product and quantity restrictions, reasonability codes,
-- chip-key limits and methods, prompts.
CREATE TABLE CardStatus (
    StatCode varchar(10) PRIMARY KEY,
    Description varchar(100)
);
CREATE TABLE Products (
    ProdCode varchar(10) PRIMARY KEY,
    Description varchar(100),
    ShortName varchar(20),
    AffectsMPG boolean NOT NULL DEFAULT false,
    Price numeric(10, 4)
);
CREATE TABLE ProdRestrictions (
    ProdRestrictCode varchar(10) PRIMARY KEY,
    Description varchar(100),
    Products varchar(500)
);
CREATE TABLE QtyRestrictions (
    QtyRestrictCode varchar(10) PRIMARY KEY,
    Description varchar(100),
    Quantity numeric(12, 3)
);
CREATE TABLE Reasonability (
    ReasonCode varchar(10) PRIMARY KEY,
    Description varchar(100)
);
CREATE TABLE ChipKeyDailyLimits (
    Code varchar(10) PRIMARY KEY,
    Description varchar(100),
    DailyLimit numeric(12, 3)
);
-- Odometer limits (Kind L: lower, H: upper) and fueling methods (Kind M).
CREATE TABLE ChipKeyCodes (
    Kind char(1) NOT NULL,
    Code varchar(10) NOT NULL,
    Description varchar(100),
    PRIMARY KEY (Kind, Code)
);
INSERT INTO ChipKeyCodes VALUES ('L', '0', 'No Limit'), ('H', '0', 'No Limit'),
    ('M', '0', 'Fueling Method 0'), ('M', '1', 'Fueling Method 1'), ('M', '2', 'Fueling Method 2'),
    ('M', '3', 'Fueling Method 3'), ('M', '4', 'Fueling Method 4');
CREATE TABLE CardTypes (
    Code varchar(10) PRIMARY KEY,
    Description varchar(50)
);

CREATE TABLE Prompts (
    PromptID varchar(10) PRIMARY KEY,
    PromptName varchar(50),
    PromptType varchar(10),
    PromptLength varchar(10)
);

-- Settings of the card and account pages and the user-defined titles.
ALTER TABLE SystemSettings
    ADD UOM boolean NOT NULL DEFAULT false, ADD Distance boolean NOT NULL DEFAULT false,
    ADD AutoPin boolean NOT NULL DEFAULT false, ADD UseAcctsOnSys boolean NOT NULL DEFAULT false,
    ADD K800CrdUsedInSys2 boolean NOT NULL DEFAULT false, ADD UpdateAnyModifiedCard boolean NOT NULL DEFAULT false,
    ADD UpdateCards boolean NOT NULL DEFAULT false, ADD AutoImportAfterDwnld boolean NOT NULL DEFAULT false,
    ADD LogCom boolean NOT NULL DEFAULT false, ADD Days2SaveTrans varchar(10),
    ADD BadOd_SingleDigit boolean NOT NULL DEFAULT false, ADD BadOd_SameSeq boolean NOT NULL DEFAULT false,
    ADD BadOd_Incremental boolean NOT NULL DEFAULT false, ADD BadOd_EstMPG boolean NOT NULL DEFAULT false,
    ADD AcctUser1 varchar(50), ADD AcctUser2 varchar(50), ADD AcctUser3 varchar(50), ADD AcctUser4 varchar(50),
    ADD CrdUser1 varchar(50), ADD CrdUser2 varchar(50), ADD Crd1Title varchar(50), ADD Crd2Title varchar(50),
    ADD MiscKBTitle varchar(50), ADD TranCrd1Short varchar(20), ADD TranCrd2Short varchar(20);

-- Fleet accounts.
CREATE TABLE Accounts (
    AcctNum varchar(20) PRIMARY KEY,
    Name varchar(100), ContName varchar(100), Phone varchar(50), Mobile varchar(50), NumberOfCards smallint,
    LastDate timestamp, Sys2Acct varchar(20), ShortName varchar(50), Address1 varchar(100), Address2 varchar(100),
    City varchar(50), State varchar(50), ZipCode varchar(20), Fax varchar(50), OpenDate timestamp,
    User1 varchar(50), User2 varchar(50), User3 varchar(50), User4 varchar(50), Memo text, EMail varchar(100),
    Deleted boolean NOT NULL DEFAULT false, AlphaSort varchar(50), DelType smallint, PRCLV varchar(20),
    NoSys2Status smallint, StatCode varchar(10), ProdRestrictCode varchar(10), QtyRestrictCode varchar(10),
    DailyAlloc varchar(20), MonthAlloc varchar(20), ExpDate timestamp, PromptSeq varchar(20),
    Verify1LetterCode varchar(10), Verify1Data varchar(50), Verify2LetterCode varchar(10), Verify2Data varchar(50),
    Verify3LetterCode varchar(10), Verify3Data varchar(50), V1InvalidateBadData boolean, V2InvalidateBadData boolean,
    V3InvalidateBadData boolean, Modified boolean NOT NULL DEFAULT false, IsNew boolean NOT NULL DEFAULT true,
    UpdateFsc boolean NOT NULL DEFAULT false, Invalid boolean NOT NULL DEFAULT false, GroupID integer,
    TimeStamp bigint NOT NULL DEFAULT 1
);

-- Fuel cards; each belongs to an account.
CREATE TABLE Cards (
    CardNumber varchar(20) PRIMARY KEY,
    AcctNum varchar(20) REFERENCES Accounts (AcctNum) ON UPDATE CASCADE,
    Name varchar(100),
    CardType varchar(10),
    StatCode varchar(10),
    Deleted boolean NOT NULL DEFAULT false,
    UpdateFsc boolean NOT NULL DEFAULT false,
    TimeStamp bigint NOT NULL DEFAULT 1,
    Odometer varchar(20), ExpDate timestamp, ShortName varchar(50), AllowMiscEntry boolean NOT NULL DEFAULT false,
    AllowOdomEntry boolean NOT NULL DEFAULT false, MonthAlloc varchar(20), DailyAlloc varchar(20), ReasonCode varchar(10),
    ProdRestrictCode varchar(10), QtyRestrictCode varchar(10), Pin varchar(20), PromptSeq varchar(20),
    Verify1LetterCode varchar(10), Verify1Data varchar(50), Verify2LetterCode varchar(10), Verify2Data varchar(50),
    Verify3LetterCode varchar(10), Verify3Data varchar(50), User1 varchar(50), User2 varchar(50), CKWarningOdom varchar(20),
    CKNoFuelOdom varchar(20), CKMethod varchar(10), CKDailyLimit varchar(10), CKLowerOdom varchar(20), CKUpperOdom varchar(20),
    Modified boolean NOT NULL DEFAULT false, Memo text, SecondLanguage boolean NOT NULL DEFAULT false,
    IsNew boolean NOT NULL DEFAULT true, EstMPG varchar(10), MPGRange varchar(10), InvalOnBadPin boolean NOT NULL DEFAULT false,
    FuelZoneId varchar(20), LastDate timestamp, Note text, IsGlobalCard boolean NOT NULL DEFAULT false,
    IsChipKey boolean NOT NULL DEFAULT false, AllSites boolean NOT NULL DEFAULT false, Type varchar(10),
    IsExpDate boolean NOT NULL DEFAULT false
);

-- The sites a card may be used at. UpdateFsc: the card still has to be sent to the site's controller;
-- Deleted: it has to be deleted there (the row goes once it is).
CREATE TABLE CardSites (
    CardNumber varchar(20) NOT NULL REFERENCES Cards (CardNumber) ON DELETE CASCADE ON UPDATE CASCADE,
    SiteId integer NOT NULL REFERENCES Site (SiteId) ON DELETE CASCADE,
    UpdateFsc boolean NOT NULL DEFAULT true,
    Deleted boolean NOT NULL DEFAULT false,
    PRIMARY KEY (CardNumber, SiteId)
);

-- The version (TimeStamp) of an account that a site's controller last took.
CREATE TABLE AccountSites (
    AcctNum varchar(20) NOT NULL REFERENCES Accounts (AcctNum) ON DELETE CASCADE ON UPDATE CASCADE,
    SiteId integer NOT NULL REFERENCES Site (SiteId) ON DELETE CASCADE,
    TimeStamp bigint NOT NULL,
    PRIMARY KEY (AcctNum, SiteId)
);

-- Requests to send a site its changed cards (U) or to resend all its cards (R), for the service engine.
CREATE TABLE CardUpdateRequests (
    RequestId serial PRIMARY KEY,
    SiteId integer NOT NULL,
    Kind char(1) NOT NULL,
    UserName varchar(50),
    PollId integer,
    Status varchar(20) NOT NULL DEFAULT 'Pending',
    Message varchar(500),
    RequestedAt timestamp NOT NULL DEFAULT localtimestamp(3)
);

-- Card file backup (B) and restore (R) requests for the service engine.
CREATE TABLE CardBackupRestoreRequests (
    RequestId serial PRIMARY KEY,
    SiteId integer NOT NULL,
    UserId varchar(50),
    BackupOrRestore char(1) NOT NULL,
    PollId integer,
    Status varchar(20) NOT NULL DEFAULT 'Pending',
    Message varchar(500),
    RequestedAt timestamp NOT NULL DEFAULT localtimestamp(3)
);

-- The report catalogue: each report's file, module, kind and card filter.
CREATE TABLE Reports (
    ReportId serial PRIMARY KEY,
    ReportName varchar(100) NOT NULL,
    ModuleName varchar(50),
    ReportFile varchar(200),
    Type integer,
    CardFilter varchar(100),
    CreatedBy varchar(50)
);

-- Site zones and price zones: named lists of sites (comma-separated ids).
CREATE TABLE SiteZones (
    ID serial PRIMARY KEY,
    ZoneName varchar(50) NOT NULL,
    Sites varchar(2000) NOT NULL DEFAULT ''
);
-- Price zones take their ids from the security groups' sequence, so one id names either a group or a
-- zone (Admin deletes both through stp_DeleteGroup).
CREATE TABLE PriceZones (
    ID integer PRIMARY KEY DEFAULT nextval('securitygroups_groupid_seq'),
    ZoneName varchar(50) NOT NULL,
    Sites varchar(2000) NOT NULL DEFAULT '',
    Prices varchar(2000),
    PendingChanges boolean NOT NULL DEFAULT false,
    TimeStamp bigint NOT NULL DEFAULT 1
);
ALTER TABLE SiteZones ADD TimeStamp bigint NOT NULL DEFAULT 1;

-- Administration: security group and system settings, scheduled events (Event_Master for the site
-- controllers, TGEvent_Master for the tank gauges, with one id sequence), what the scheduler did,
-- MPG recalculations, the error log and the states of the country.
ALTER TABLE SecurityGroups ADD CardPermission varchar(4000), ADD AccountAccess varchar(4000), ADD SiteAccess varchar(4000),
    ADD IsPriceZone boolean NOT NULL DEFAULT false, ADD TimeStamp bigint NOT NULL DEFAULT 1;
ALTER TABLE SystemSettings ADD Prod150 boolean NOT NULL DEFAULT false, ADD RWChipkey boolean NOT NULL DEFAULT false,
    ADD PasswordLength varchar(10), ADD PasswordType integer NOT NULL DEFAULT 0, ADD DBBackupTime varchar(50),
    ADD PSQL_CUD uuid, ADD TimeStamp bigint NOT NULL DEFAULT 1;
CREATE TABLE Event_Master (
    Poll_Id serial PRIMARY KEY,
    Name varchar(50), EvPath varchar(50), Enable boolean NOT NULL DEFAULT true, Retries smallint NOT NULL DEFAULT 0,
    LinkPrevious integer NOT NULL DEFAULT 0, LinkNext integer NOT NULL DEFAULT 0, LastResult varchar(50),
    AfterSuccess boolean NOT NULL DEFAULT false, Execute integer, ExeInterval varchar(50), StartDate timestamp,
    EndDate timestamp, Repeat boolean, Type text, Parameter text, Options text, LastUpdate text, Description text,
    PollAfterSiteCtrler boolean, ExeDate timestamp, SiteId varchar(2000), UserName varchar(50), ScheduleType varchar(20),
    PolledData boolean NOT NULL DEFAULT false, CardUpdate boolean NOT NULL DEFAULT false,
    PollTank boolean NOT NULL DEFAULT false, ReportParameters varchar(4000), EmailId varchar(1000),
    IsMail boolean NOT NULL DEFAULT false, IsPrint boolean NOT NULL DEFAULT false, TimeStamp bigint NOT NULL DEFAULT 1
);
CREATE TABLE TGEvent_Master (LIKE Event_Master INCLUDING ALL);
CREATE TABLE SchedulerLog (
    LogId serial PRIMARY KEY,
    PollId integer, SiteId integer, Type varchar(10), Process varchar(50), IsSuccess boolean,
    LogDate timestamp NOT NULL DEFAULT localtimestamp(3)
);
CREATE TABLE MPGCalcStatus (
    CalcId serial PRIMARY KEY,
    StartDate timestamp, EndDate timestamp, AllCards boolean, Transactions integer,
    Status varchar(20), CalculatedAt timestamp NOT NULL DEFAULT localtimestamp(3)
);
CREATE TABLE ErrorLog (
    ErrorId serial PRIMARY KEY,
    ModuleName varchar(200), EventName varchar(200), Source varchar(200), StackTrace text, UserName varchar(50),
    ErrorDate timestamp NOT NULL DEFAULT localtimestamp(3)
);
CREATE TABLE States (
    Code varchar(10) PRIMARY KEY,
    Name varchar(50) NOT NULL
);

-- Site system backup (B), restore (R) and log mail (L) requests for the service engine.
CREATE TABLE SiteBackupRestoreRequests (
    RequestId serial PRIMARY KEY,
    SiteId integer NOT NULL,
    UserId varchar(50),
    BackupOrRestore char(1) NOT NULL,
    LoginName varchar(50),
    Parameter varchar(200),
    Status varchar(20) NOT NULL DEFAULT 'Pending',
    Message varchar(500),
    RequestedAt timestamp NOT NULL DEFAULT localtimestamp(3)
);
-- A site's stored system backup and card backup (XML).
CREATE TABLE SiteBackups (
    SiteId integer PRIMARY KEY,
    BackupXml text,
    UserId varchar(50),
    BackupDate timestamp NOT NULL DEFAULT localtimestamp(3)
);
CREATE TABLE CardBackups (
    SiteId integer PRIMARY KEY,
    BackupXml text,
    UserId varchar(50),
    BackupDate timestamp NOT NULL DEFAULT localtimestamp(3)
);

-- Terminal sessions: commands from the terminal page to a site (Kind S opens a session, I is input to
-- an open one), and the site's replies.
CREATE TABLE TerminalCommands (
    CommandId serial PRIMARY KEY,
    SiteId integer NOT NULL,
    Kind char(1) NOT NULL DEFAULT 'S',
    Command varchar(200),
    ConnectionType varchar(20),
    UserId varchar(50),
    Status varchar(20) NOT NULL DEFAULT 'Pending',
    RequestedAt timestamp NOT NULL DEFAULT localtimestamp(3)
);
CREATE TABLE TerminalOutput (
    OutputId serial PRIMARY KEY,
    SiteId integer NOT NULL,
    Output text,
    Connected boolean,
    OutputTime timestamp NOT NULL DEFAULT localtimestamp(3)
);

-- A user's request to cancel a site's running job.
CREATE TABLE CancelRequests (
    CancelId serial PRIMARY KEY,
    SiteId integer,
    PollId integer,
    UserId varchar(50),
    Action varchar(50),
    Status integer NOT NULL DEFAULT 1,
    Logged boolean NOT NULL DEFAULT false,
    RequestedAt timestamp NOT NULL DEFAULT localtimestamp(3)
);

-- What a poll pushed (backups, transaction data, errors).
CREATE TABLE PollData (
    PollDataId serial PRIMARY KEY,
    PollId varchar(50), SiteId varchar(10), Backups varchar(1000), TransData varchar(1000), ErrorDescription varchar(50),
    PushedAt timestamp NOT NULL DEFAULT localtimestamp(3)
);

-- Custom exports: the kinds of data and the columns each offers, the file types, and the saved export
-- definitions (FieldColumn: the chosen columns as XML).
CREATE TABLE ExportColumns (
    ExportTypeId varchar(30) NOT NULL,
    ColumnName varchar(50) NOT NULL,
    PRIMARY KEY (ExportTypeId, ColumnName)
);
INSERT INTO ExportColumns VALUES ('Transactions', 'SiteId'), ('Transactions', 'SequenceNumber'), ('Transactions', 'TransDate'),
    ('Transactions', 'Record'), ('Transactions', 'PollDate');
CREATE TABLE ExportFileTypes (
    FileType varchar(10) PRIMARY KEY
);
INSERT INTO ExportFileTypes VALUES ('XML'), ('XLS'), ('CSV'), ('TXT'), ('SDF');
CREATE TABLE CustomExports (
    ID serial PRIMARY KEY,
    FileName varchar(100) NOT NULL,
    FieldColumn xml,
    FileType varchar(10),
    CreatedAt timestamp NOT NULL DEFAULT localtimestamp(3)
);

-- Scheduled jobs due now: one per event and site (Type FSC for the site controllers, ATG for the tank
-- gauges), for the service engine's scheduler.
CREATE TABLE SchedulerRequests (
    RequestId serial PRIMARY KEY,
    PollId integer NOT NULL,
    SiteId integer NOT NULL,
    Type varchar(3) NOT NULL,
    Process text,
    Status varchar(20) NOT NULL DEFAULT 'Pending',
    RequestedAt timestamp NOT NULL DEFAULT localtimestamp(3)
);
