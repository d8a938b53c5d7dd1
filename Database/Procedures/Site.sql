-- Procedures that Site calls: sites, their controller and gauge settings, zones, fuel providers,
-- the address book, backup and restore requests, poll status, audit trail and exports.

-- Adds (vOPMode Insert) or updates (Update, when the time stamp is still inChgTimeStamp) a site with
-- its communication settings (SiteConnectInfo) and tank gauge (SiteGauge). bTimeStamp: the site's new
-- time stamp, 0 when the site exists (Insert) or changed meanwhile (Update), -1 when there is none.
CREATE OR REPLACE FUNCTION stp_Site(SiteId varchar, Name varchar, Phone1 varchar, Address1 varchar, city varchar, State varchar,
    Fax varchar, Email varchar, Port varchar, Baud varchar, StopBits varchar, Length varchar, SitePhone varchar, PreDialStr varchar,
    PostDialStr varchar, Parity varchar, InActiveTimeout varchar, IpAddress varchar, Subnetmask varchar, DefaultGateWay varchar,
    Password1 varchar, Password2 varchar, Password3 varchar, ModemInit varchar, Connection varchar, ATGGaugeType varchar,
    ATGConnectMethod smallint, ATGSwitchStr varchar, ATGQueryAfterPoll boolean, ATGPort varchar, ATGBaud varchar,
    ATGParity varchar, ATGLength varchar, ATGStopBits varchar, ATGGaugePhone varchar, ATGSecCode varchar,
    ATGSupportsRec boolean, ATGType varchar, Notes varchar, SiteManager varchar, ATGPassword varchar, ATGPreDialString varchar,
    ATGPostDialString varchar, ATGIpAddress varchar, ATGSubNetMask varchar, ATGDefaultGateWay varchar, FSCShortName varchar,
    FSCSiteShortName varchar, FSCType varchar, ATGPrimaryFuelProvider varchar, LoginName varchar, ATGModemInit varchar,
    vProcess varchar, bUpdateCardAfterPoll varchar, bClearTransAfterPoll varchar, inChgTimeStamp bigint, vOPMode varchar,
    OUT bTimeStamp bigint, iFuelProvId integer DEFAULT NULL, Address2 varchar DEFAULT NULL, ZipCode varchar DEFAULT NULL,
    vGroupID varchar DEFAULT NULL, Address3 varchar DEFAULT NULL, vSiteCardRel integer DEFAULT 0)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    id integer := SiteId::integer;
    stamp bigint;
BEGIN
    IF upper(coalesce(vOPMode, 'INSERT')) = 'INSERT' THEN
        IF EXISTS (SELECT 1 FROM Site s WHERE s.SiteId = id) THEN
            bTimeStamp := 0;
            RETURN;
        END IF;
        INSERT INTO Site (SiteId) VALUES (id);
        INSERT INTO SiteConnectInfo (SiteId) VALUES (id) ON CONFLICT DO NOTHING;
        INSERT INTO SiteGauge (SiteId) VALUES (id) ON CONFLICT DO NOTHING;
    ELSE
        SELECT s.TimeStamp INTO stamp FROM Site s WHERE s.SiteId = id;
        IF NOT FOUND THEN
            bTimeStamp := -1;
            RETURN;
        END IF;
        IF coalesce(inChgTimeStamp, 0) <> 0 AND stamp <> inChgTimeStamp THEN
            bTimeStamp := 0;
            RETURN;
        END IF;
        INSERT INTO SiteConnectInfo (SiteId) VALUES (id) ON CONFLICT DO NOTHING;
        INSERT INTO SiteGauge (SiteId) VALUES (id) ON CONFLICT DO NOTHING;
    END IF;
    UPDATE Site s SET Name = Name, ShortName = FSCSiteShortName, FSCShortName = FSCShortName,
        System = nullif(FSCType, '')::integer, Phone1 = Phone1, Address1 = Address1, Address2 = Address2, Address3 = Address3,
        City = city, State = State, ZipCode = ZipCode, Fax = Fax, Email = Email, Notes = Notes, SiteManager = SiteManager,
        Process = vProcess, UpdateCardAfterPoll = coalesce(bUpdateCardAfterPoll::boolean, false),
        ClearTransAfterPoll = coalesce(bClearTransAfterPoll::boolean, false), FuelProvId = iFuelProvId,
        GroupID = nullif(vGroupID, '')::integer, SiteCardRel = coalesce(vSiteCardRel, 0), TimeStamp = s.TimeStamp + 1
    WHERE s.SiteId = id
    RETURNING s.TimeStamp INTO bTimeStamp;
    UPDATE SiteConnectInfo c SET Port = Port, Baud = Baud, StopBits = StopBits, Length = Length, SitePhone = SitePhone,
        PreDialStr = PreDialStr, PostDialStr = PostDialStr, Parity = Parity, InactiveTimeout = InActiveTimeout,
        ipaddress = IpAddress, Subnetmask = Subnetmask, DefaultGateWay = DefaultGateWay, LoginName = Password1,
        PassWord1 = Password2, PassWord2 = Password3, ModemInitString = ModemInit, DefaultConn = Connection,
        UserName = LoginName
    WHERE c.SiteId = id;
    UPDATE SiteGauge g SET GaugeType = ATGGaugeType, ConnectMethod = ATGConnectMethod::varchar, SwitchStr = ATGSwitchStr,
        QueryAfterPoll = coalesce(ATGQueryAfterPoll, false), Port = ATGPort, Baud = ATGBaud, Parity = ATGParity,
        Length = ATGLength, StopBits = ATGStopBits, GaugePhone = ATGGaugePhone, SecCode = ATGSecCode,
        SupportsRec = coalesce(ATGSupportsRec, false), Type = ATGType, Password = ATGPassword,
        PreDialString = ATGPreDialString, PostDialString = ATGPostDialString, IpAddress = ATGIpAddress,
        SubNetMask = ATGSubNetMask, DefaultGateWay = ATGDefaultGateWay, PrimaryFuelProvider = ATGPrimaryFuelProvider,
        ModemInit = ATGModemInit
    WHERE g.SiteId = id;
    PERFORM audit_log(LoginName, 'Site', 'Site ' || SiteId || CASE WHEN upper(coalesce(vOPMode, 'INSERT')) = 'INSERT' THEN ' added' ELSE ' updated' END);
END $$;

-- Updates a site's names (values by position).
CREATE OR REPLACE FUNCTION stp_UpdateSites(SiteId varchar, Name varchar, ShortName varchar, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE Site s SET Name = Name, ShortName = ShortName, TimeStamp = s.TimeStamp + 1 WHERE s.SiteId = SiteId::integer;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- Deletes a site with its settings: the count deleted as a result and as the rows affected.
CREATE OR REPLACE FUNCTION stp_DeleteSites(SiteId varchar, UserName varchar, OUT c refcursor, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM Site s WHERE s.SiteId = SiteId::integer;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
    IF rows_affected > 0 THEN
        PERFORM audit_log(UserName, 'Site', 'Site ' || SiteId || ' deleted');
    END IF;
    OPEN c FOR SELECT rows_affected AS "Result";
END $$;

-- Every site with its settings.
CREATE OR REPLACE FUNCTION site_details()
RETURNS TABLE (siteid integer, name varchar, shortname varchar, system integer, systemtype varchar, phone1 varchar,
    address1 varchar, city varchar, state varchar, zipcode varchar, sitemanager varchar, groupid integer,
    defaultconn varchar, ipaddress varchar, port varchar, baud varchar, sitephone varchar, gaugetype varchar,
    connectmethod varchar, updatecardafterpoll boolean, cleartransafterpoll boolean, "timestamp" bigint)
LANGUAGE sql AS $$
    SELECT s.SiteId, s.Name, s.ShortName, s.System, t.Description, s.Phone1, s.Address1, s.City, s.State, s.ZipCode,
        s.SiteManager, s.GroupID, c.DefaultConn, c.ipaddress, c.Port, c.Baud, c.SitePhone, g.GaugeType, g.ConnectMethod,
        s.UpdateCardAfterPoll, s.ClearTransAfterPoll, s.TimeStamp
    FROM Site s LEFT JOIN SiteConnectInfo c ON c.SiteId = s.SiteId LEFT JOIN SiteGauge g ON g.SiteId = s.SiteId
    LEFT JOIN Systemtypes t ON t.SysCode = s.System;
$$;

-- One page of the sites of a group (all for group 1 or none given).
CREATE OR REPLACE FUNCTION stp_AllSiteDatas(vGroupId varchar DEFAULT NULL, vSortBy varchar DEFAULT NULL,
    vSortDirection varchar DEFAULT NULL, Start_Record integer DEFAULT 0, End_Record integer DEFAULT 0,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT * FROM site_details() WHERE in_group(%L, groupid)',
        vGroupId), coalesce(nullif(vSortBy, ''), 'siteid'), vSortDirection, Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_AllSiteDatas(vGroupId varchar, vSortBy varchar, vSortDirection varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM stp_AllSiteDatas(vGroupId, vSortBy, vSortDirection, Start_Record, End_Record);
$$;

-- A site with all its settings: the site, its communication settings, its tank gauge.
CREATE OR REPLACE FUNCTION stp_GetSiteInformation(vSiteId varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE a refcursor := 'site'; b refcursor := 'connectinfo'; g refcursor := 'gauge';
BEGIN
    OPEN a FOR SELECT * FROM Site WHERE SiteId = vSiteId::integer;
    RETURN NEXT a;
    OPEN b FOR SELECT * FROM SiteConnectInfo WHERE SiteId = vSiteId::integer;
    RETURN NEXT b;
    OPEN g FOR SELECT * FROM SiteGauge WHERE SiteId = vSiteId::integer;
    RETURN NEXT g;
END $$;

CREATE OR REPLACE FUNCTION stp_GetSiteComInfo(vSiteId integer)
RETURNS SETOF SiteConnectInfo LANGUAGE sql AS $$
    SELECT * FROM SiteConnectInfo WHERE SiteId = vSiteId;
$$;

CREATE OR REPLACE FUNCTION Stp_GetSiteSystemInfo(SiteID varchar)
RETURNS TABLE ("SiteId" integer, "System" integer, "Description" varchar) LANGUAGE sql AS $$
    SELECT s.SiteId, s.System, t.Description FROM Site s LEFT JOIN Systemtypes t ON t.SysCode = s.System
    WHERE s.SiteId = Stp_GetSiteSystemInfo.SiteID::integer;
$$;

-- The site's row when it exists.
CREATE OR REPLACE FUNCTION stp_CheckSites(siteid varchar)
RETURNS TABLE ("SiteId" integer, "ShortName" varchar) LANGUAGE sql AS $$
    SELECT s.SiteId, s.ShortName FROM Site s WHERE s.SiteId = stp_CheckSites.siteid::integer;
$$;

CREATE OR REPLACE FUNCTION stp_GetSites()
RETURNS TABLE ("SiteId" integer, "ShortName" varchar, "Name" varchar) LANGUAGE sql AS $$
    SELECT SiteId, ShortName, Name FROM Site ORDER BY SiteId;
$$;

CREATE OR REPLACE FUNCTION stp_SiteId()
RETURNS TABLE ("SiteId" integer) LANGUAGE sql AS $$
    SELECT SiteId FROM Site ORDER BY SiteId;
$$;

CREATE OR REPLACE FUNCTION GetSiteInfo()
RETURNS TABLE ("SiteId" integer, "ShortName" varchar, "Name" varchar, "SiteManager" varchar) LANGUAGE sql AS $$
    SELECT SiteId, ShortName, Name, SiteManager FROM Site ORDER BY SiteId;
$$;

CREATE OR REPLACE FUNCTION GetSiteMgrDetails(id varchar)
RETURNS TABLE ("SiteId" integer, "SiteManager" varchar, "Phone1" varchar, "Email" varchar) LANGUAGE sql AS $$
    SELECT SiteId, SiteManager, Phone1, Email FROM Site WHERE SiteId = id::integer;
$$;

CREATE OR REPLACE FUNCTION stp_GetSiteCount()
RETURNS TABLE ("SiteCount" bigint) LANGUAGE sql AS $$
    SELECT count(*) FROM Site;
$$;

CREATE OR REPLACE FUNCTION stp_GetSiteidForGroup(vGroupId varchar)
RETURNS TABLE ("SiteId" integer, "ShortName" varchar) LANGUAGE sql AS $$
    SELECT SiteId, ShortName FROM Site WHERE vGroupId IN ('', '1') OR GroupID::varchar = vGroupId ORDER BY SiteId;
$$;

CREATE OR REPLACE FUNCTION stp_SystemTypesDescription()
RETURNS TABLE ("SysCode" integer, "Description" varchar) LANGUAGE sql AS $$
    SELECT SysCode, Description FROM Systemtypes ORDER BY SysCode;
$$;

-- Sites with a tank gauge.
CREATE OR REPLACE FUNCTION stp_rpt_TGGetSites()
RETURNS TABLE ("SiteId" integer, "ShortName" varchar, "GaugeType" varchar) LANGUAGE sql AS $$
    SELECT s.SiteId, s.ShortName, g.GaugeType FROM Site s JOIN SiteGauge g ON g.SiteId = s.SiteId
    WHERE coalesce(g.GaugeType, '') NOT IN ('', '0') ORDER BY s.SiteId;
$$;

CREATE OR REPLACE FUNCTION stp_rpt_SelectTGInventorySites()
RETURNS TABLE ("SiteId" integer, "ShortName" varchar, "GaugeType" varchar) LANGUAGE sql AS $$
    SELECT * FROM stp_rpt_TGGetSites();
$$;

-- The number of cards that may be used at the site.
CREATE OR REPLACE FUNCTION stp_GetCountSiteCardRelationship(vSiteId varchar)
RETURNS TABLE ("CardCount" bigint) LANGUAGE sql AS $$
    SELECT count(*) FROM CardSites WHERE SiteId = vSiteId::integer AND NOT Deleted;
$$;

-- Site zones and price zones.
CREATE OR REPLACE FUNCTION stp_GetSiteZones(vSortBy varchar, vSortDirection varchar, Start_Record integer, End_Record integer,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open('SELECT ID AS id, ZoneName AS zonename, Sites AS sites FROM SiteZones',
        coalesce(nullif(vSortBy, ''), 'zonename'), vSortDirection, Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetSiteZones(vSortBy varchar, vSortDirection varchar, Start_Record integer,
    End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_GetSiteZones(vSortBy, vSortDirection, Start_Record, End_Record); $$;

CREATE OR REPLACE FUNCTION stp_GetPriceZones(vSortBy varchar, vSortDirection varchar, Start_Record integer, End_Record integer,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open('SELECT ID AS id, ZoneName AS zonename, Sites AS sites, Prices AS prices FROM PriceZones',
        coalesce(nullif(vSortBy, ''), 'zonename'), vSortDirection, Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetPriceZones(vSortBy varchar, vSortDirection varchar, Start_Record integer,
    End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_GetPriceZones(vSortBy, vSortDirection, Start_Record, End_Record); $$;

-- Deletes a zone (the values come by position): 1, else 0.
CREATE OR REPLACE FUNCTION stp_DeleteSiteZone(vZoneId varchar, vUserName varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM SiteZones WHERE ID::varchar = vZoneId;
    IF NOT FOUND THEN RETURN 0; END IF;
    PERFORM audit_log(vUserName, 'Site Zones', 'Site zone ' || vZoneId || ' deleted');
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION stp_DeletePriceZone(vZoneId varchar, vUserName varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM PriceZones WHERE ID::varchar = vZoneId;
    IF NOT FOUND THEN RETURN 0; END IF;
    PERFORM audit_log(vUserName, 'Price Zones', 'Price zone ' || vZoneId || ' deleted');
    RETURN 1;
END $$;

-- 1 when the site zone has sites, else 0.
CREATE OR REPLACE FUNCTION stp_CheckSiteZones(vZoneId varchar, OUT iResult integer)
LANGUAGE sql AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM SiteZones WHERE ID::varchar = vZoneId AND Sites <> '') THEN 1 ELSE 0 END;
$$;

-- The zones the site is in.
CREATE OR REPLACE FUNCTION stp_CheckforSiteFuelZones(SiteID varchar)
RETURNS TABLE ("ID" integer, "ZoneName" varchar) LANGUAGE sql AS $$
    SELECT z.ID, z.ZoneName FROM SiteZones z WHERE stp_CheckforSiteFuelZones.SiteID = ANY (string_to_array(z.Sites, ','));
$$;

-- The cards limited to a zone.
CREATE OR REPLACE FUNCTION stp_CheckFuelZonesCard(ZONEID varchar)
RETURNS TABLE ("CardNumber" varchar) LANGUAGE sql AS $$
    SELECT CardNumber FROM Cards WHERE lower(Type) = 'zone' AND FuelZoneId = ZONEID AND NOT Deleted;
$$;

-- 1 when a request of the site is waiting or running, else 0.
CREATE OR REPLACE FUNCTION stp_SiteActivities(vSiteID varchar, OUT iReturnVal integer)
LANGUAGE sql AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM PollRequest WHERE SiteId = vSiteID::integer AND Status IN ('Pending', 'InProgress'))
        OR EXISTS (SELECT 1 FROM SiteBackupRestoreRequests WHERE SiteId = vSiteID::integer AND Status IN ('Pending', 'InProgress'))
        THEN 1 ELSE 0 END;
$$;

-- The price zone's sites that have a request waiting or running, comma-separated.
CREATE OR REPLACE FUNCTION stp_SiteActivitiesforPriceZone(vZoneID varchar, OUT vSiteID varchar)
LANGUAGE sql AS $$
    SELECT coalesce(string_agg(s, ','), '') FROM PriceZones z, unnest(string_to_array(z.Sites, ',')) s
    WHERE z.ID::varchar = vZoneID AND (SELECT iReturnVal FROM stp_SiteActivities(s)) = 1;
$$;

-- The zone's price list when it differs from vPrice.
CREATE OR REPLACE FUNCTION stp_CheckforNewPrice(vZoneID varchar, vPrice varchar)
RETURNS TABLE ("ID" integer, "Prices" varchar) LANGUAGE sql AS $$
    SELECT ID, Prices FROM PriceZones WHERE ID::varchar = vZoneID AND coalesce(Prices, '') <> coalesce(vPrice, '');
$$;

-- Fuel providers.
-- Adds a fuel provider, or (Process Update) changes provider FuelID; the count written as the rows affected.
CREATE OR REPLACE FUNCTION stp_InsertFuelProviders(Name varchar, Address1 varchar, Address2 varchar, City varchar, State varchar,
    ZipCode varchar, Country varchar, ContactName varchar, Phone1 varchar, Phone2 varchar, Fax varchar, Email varchar,
    Prod1 varchar, Prod2 varchar, Prod3 varchar, Prod4 varchar, Prod5 varchar, Memo text, Process text, LoginName text,
    FuelID integer, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF upper(coalesce(Process, '')) = 'UPDATE' THEN
        UPDATE FuelProviders f SET Name = Name, Address1 = Address1, Address2 = Address2, City = City, State = State,
            ZipCode = ZipCode, Country = Country, ContactName = ContactName, Phone1 = Phone1, Phone2 = Phone2, Fax = Fax,
            Email = Email, Prod1 = Prod1, Prod2 = Prod2, Prod3 = Prod3, Prod4 = Prod4, Prod5 = Prod5, Memo = Memo
        WHERE f.FProvId = FuelID;
    ELSE
        INSERT INTO FuelProviders (Name, Address1, Address2, City, State, ZipCode, Country, ContactName, Phone1, Phone2, Fax,
            Email, Prod1, Prod2, Prod3, Prod4, Prod5, Memo)
        VALUES (Name, Address1, Address2, City, State, ZipCode, Country, ContactName, Phone1, Phone2, Fax, Email, Prod1, Prod2,
            Prod3, Prod4, Prod5, Memo);
    END IF;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
    IF rows_affected > 0 THEN
        PERFORM audit_log(LoginName, 'Fuel Providers', 'Fuel provider ' || Name || CASE WHEN upper(coalesce(Process, '')) = 'UPDATE' THEN ' updated' ELSE ' added' END);
    END IF;
END $$;

CREATE OR REPLACE FUNCTION stp_UpdateFuelProviders(FProvId integer, Name varchar, Address1 varchar, Address2 varchar, City varchar,
    State varchar, ZipCode varchar, Country varchar, ContactName varchar, Phone1 varchar, Phone2 varchar, Fax varchar,
    Email varchar, Prod1 varchar, Prod2 varchar, Prod3 varchar, Prod4 varchar, Prod5 varchar, UserName varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE FuelProviders f SET Name = Name, Address1 = Address1, Address2 = Address2, City = City, State = State,
        ZipCode = ZipCode, Country = Country, ContactName = ContactName, Phone1 = Phone1, Phone2 = Phone2, Fax = Fax,
        Email = Email, Prod1 = Prod1, Prod2 = Prod2, Prod3 = Prod3, Prod4 = Prod4, Prod5 = Prod5
    WHERE f.FProvId = FProvId;
END $$;

CREATE OR REPLACE FUNCTION stp_FuelProvidersName()
RETURNS TABLE ("FProvId" integer, "Name" varchar) LANGUAGE sql AS $$
    SELECT FProvId, Name FROM FuelProviders ORDER BY Name;
$$;

CREATE OR REPLACE FUNCTION stp_GetFuelProviderData(ProvID varchar)
RETURNS SETOF FuelProviders LANGUAGE sql AS $$
    SELECT * FROM FuelProviders WHERE FProvId::varchar = ProvID;
$$;

CREATE OR REPLACE FUNCTION stp_GetFuelProviders(vSortBy varchar, vSortDirection varchar, Start_Record integer, End_Record integer,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open('SELECT FProvId AS fprovid, Name AS name, City AS city, ContactName AS contactname, Phone1 AS phone1 FROM FuelProviders',
        vSortBy, vSortDirection, Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetFuelProviders(vSortBy varchar, vSortDirection varchar, Start_Record integer,
    End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_GetFuelProviders(vSortBy, vSortDirection, Start_Record, End_Record); $$;

-- One page of the address book, filtered by text in the names, company or employee id.
CREATE OR REPLACE FUNCTION stp_AddressBook(FilterBy varchar DEFAULT NULL, Sort1 varchar DEFAULT NULL, Sort2 varchar DEFAULT NULL,
    Sort3 varchar DEFAULT NULL, vSecFilter varchar DEFAULT NULL, start_record integer DEFAULT 0, end_record integer DEFAULT 0,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT a.UserId AS userid, a.FirstName AS firstname, a.LastName AS lastname,
        a.Company AS company, a.EmpID AS empid, a.Email AS email, a.Phone AS phone, u.UserName AS username
        FROM AddressBook a LEFT JOIN Users u ON u.UserId = a.UserId
        WHERE concat_ws(%L, a.FirstName, a.LastName, a.Company, a.EmpID, u.UserName) ILIKE %L',
        ' ', '%' || coalesce(FilterBy, '') || '%'), coalesce(nullif(Sort1, ''), 'lastname'), coalesce(nullif(Sort2, ''), 'ASC'),
        start_record, end_record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_AddressBook(FilterBy varchar, Sort1 varchar, Sort2 varchar, Sort3 varchar, vSecFilter varchar,
    start_record integer, end_record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_AddressBook(FilterBy, Sort1, Sort2, Sort3, vSecFilter, start_record, end_record); $$;

-- Deletes an address book entry that is no user: return status 1, else 0.
CREATE OR REPLACE FUNCTION stp_DeleteAddressBook(UserId uuid, LoginName varchar, UserName varchar, vGroupID varchar DEFAULT NULL,
    OUT return_value integer)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF EXISTS (SELECT 1 FROM Users u WHERE u.UserId = UserId) THEN
        return_value := 0;
        RETURN;
    END IF;
    DELETE FROM AddressBook a WHERE a.UserId = UserId;
    return_value := CASE WHEN FOUND THEN 1 ELSE 0 END;
    PERFORM audit_log(LoginName, 'Address Book', 'Entry ' || coalesce(UserName, '') || ' deleted');
END $$;

CREATE OR REPLACE FUNCTION stp_GetAddbookUserDetailsforWindowsusers()
RETURNS TABLE ("UserId" uuid, "FirstName" varchar, "LastName" varchar, "Email" varchar) LANGUAGE sql AS $$
    SELECT UserId, FirstName, LastName, Email FROM AddressBook ORDER BY LastName, FirstName;
$$;

-- Queues a site system backup (B), restore (R) or log mail (L) request; return status 1, or 0 when one
-- of the site's requests is already waiting.
CREATE OR REPLACE FUNCTION stp_SaveSiteBackupRestoreRequest(vSiteId varchar, vUserId varchar, cBackupOrRestore varchar,
    vLoginName varchar, vParameter varchar DEFAULT NULL, OUT return_value integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM SiteBackupRestoreRequests WHERE SiteId = vSiteId::integer AND Status IN ('Pending', 'InProgress'))
        OR (upper(cBackupOrRestore) = 'R' AND NOT EXISTS (SELECT 1 FROM SiteBackups WHERE SiteId = vSiteId::integer)) THEN
        return_value := 0;
        RETURN;
    END IF;
    INSERT INTO SiteBackupRestoreRequests (SiteId, UserId, BackupOrRestore, LoginName, Parameter)
    VALUES (vSiteId::integer, vUserId, upper(cBackupOrRestore), vLoginName, vParameter);
    PERFORM audit_log(vLoginName, 'Site', 'Site ' || vSiteId || CASE upper(cBackupOrRestore) WHEN 'B' THEN ' backup' WHEN 'R' THEN ' restore' ELSE ' log' END || ' requested');
    return_value := 1;
END $$;

CREATE OR REPLACE FUNCTION stp_ManualSaveSiteBackupRestoreRequest(vSiteId varchar, vUserId varchar, cBackupOrRestore varchar,
    vLoginName varchar, vParameter varchar DEFAULT NULL, OUT return_value integer)
LANGUAGE sql AS $$
    SELECT stp_SaveSiteBackupRestoreRequest(vSiteId, vUserId, cBackupOrRestore, vLoginName, vParameter);
$$;

-- One page of the backup and restore requests (all sites for an empty vSiteID, every kind for an empty vType).
CREATE OR REPLACE FUNCTION stp_GetStatusOfSiteBackupRestore(vUserId varchar, vSortBy varchar, vSortDirection varchar,
    vSiteID varchar, vType varchar, Start_Record integer DEFAULT 0, End_Record integer DEFAULT 0,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT RequestId AS requestid, SiteId AS siteid, BackupOrRestore AS type, UserId AS userid,
        Status AS status, Message AS message, RequestedAt AS requestedat FROM SiteBackupRestoreRequests
        WHERE (%L = %L OR SiteId::varchar = %L) AND (%L = %L OR BackupOrRestore = upper(%L))',
        coalesce(vSiteID, ''), '', vSiteID, coalesce(vType, ''), '', vType),
        coalesce(nullif(vSortBy, ''), 'requestid'), coalesce(nullif(vSortDirection, ''), 'DESC'), Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetStatusOfSiteBackupRestore(vUserId varchar, vSortBy varchar, vSortDirection varchar,
    vSiteID varchar, vType varchar, Start_Record integer DEFAULT 0, End_Record integer DEFAULT 0,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM stp_GetStatusOfSiteBackupRestore(vUserId, vSortBy, vSortDirection, vSiteID, vType, Start_Record, End_Record);
$$;

-- One page of the sites' poll status.
CREATE OR REPLACE FUNCTION stp_GetPollStatus(Start_Record integer, End_Record integer, vGroupID varchar DEFAULT NULL,
    OUT no_results_total integer, OUT c refcursor)
LANGUAGE sql AS $$
    SELECT total, p.c FROM page_open(format('SELECT s.SiteId AS siteid, s.ShortName AS shortname, p.PollStatus AS pollstatus,
        p.Flag AS flag, p.UserId AS userid, p.StatusTime AS statustime FROM Site s JOIN PollStatus p ON p.SiteId = s.SiteId
        WHERE in_group(%L, s.GroupID)', vGroupID),
        'siteid', 'ASC', Start_Record, End_Record) p;
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetPollStatus(Start_Record integer, End_Record integer, vGroupID varchar DEFAULT NULL,
    OUT no_results_total integer, OUT c refcursor)
LANGUAGE sql AS $$ SELECT * FROM stp_GetPollStatus(Start_Record, End_Record, vGroupID); $$;

-- Clears the poll status of every site.
CREATE OR REPLACE FUNCTION stp_PurgeAllTransStatus(OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM PollStatus;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;

-- The terminal output of a site, and its removal.
CREATE OR REPLACE FUNCTION stp_GetTerminalOutputForCommands(vSiteId varchar)
RETURNS TABLE ("OutputId" integer, "Output" text, "Connected" boolean, "OutputTime" timestamp) LANGUAGE sql AS $$
    SELECT OutputId, Output, Connected, OutputTime FROM TerminalOutput WHERE SiteId = vSiteId::integer ORDER BY OutputId;
$$;

CREATE OR REPLACE FUNCTION stp_DeleteTerminalOutPut(vSiteId varchar)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM TerminalOutput WHERE SiteId = vSiteId::integer;
    DELETE FROM TerminalCommands WHERE SiteId = vSiteId::integer;
$$;

-- One page of the audit trail, newest first by default.
CREATE OR REPLACE FUNCTION stp_SelectAuditrail(vSortBy varchar, vSortDirection varchar, Start_Record integer, End_Record integer,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open('SELECT AuditId AS auditid, EventDate AS eventdate, UserName AS username, Module AS module,
        Description AS description FROM AuditTrail', coalesce(nullif(vSortBy, ''), 'auditid'),
        coalesce(nullif(vSortDirection, ''), 'DESC'), Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_SelectAuditrail(vSortBy varchar, vSortDirection varchar, Start_Record integer,
    End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_SelectAuditrail(vSortBy, vSortDirection, Start_Record, End_Record); $$;

-- Audit trail entries sent as XML: <AuditTrail><Entry UserName=".." Module=".." Description=".."/></AuditTrail>.
CREATE OR REPLACE FUNCTION xmlsp(xData text)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    INSERT INTO AuditTrail (UserName, Module, Description)
    SELECT x.UserName, x.Module, x.Description FROM xmltable('//Entry' PASSING CAST(xData AS xml)
        COLUMNS UserName text PATH '@UserName', Module text PATH '@Module', Description text PATH '@Description') x;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT n;
END $$;

-- A group created from the site pages (same as the administration's).
CREATE OR REPLACE FUNCTION stp_InsertSystemGroup(Name varchar, UserName varchar DEFAULT NULL, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO SecurityGroups (Name) VALUES (Name) ON CONFLICT DO NOTHING;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;

-- Transactions to export: one site's (or all for an empty vSiteId or All), one account's (or all), between two
-- dates (mm/dd/yyyy, either may be empty), in the columns the exports write. The sequence number and
-- the date are the record fields the poll reads; the meaning of the other fields of a site's
-- transaction record is not known here, so those columns stay empty. The CSV export reads the date as
-- yyyyMMdd, the others as MM/dd/yyyy (the Excel export from the third column).
CREATE OR REPLACE FUNCTION stp_GetDataToExport(vSiteId varchar, vAccountNumber varchar, vExportStatus varchar, vNetworkTrans varchar,
    vManualEntry varchar, bExportAll varchar, dStartDate varchar, dEndDate varchar, vGroupId varchar DEFAULT NULL,
    bFlagasFleetTrans boolean DEFAULT false, vLoginName varchar DEFAULT NULL, vFileType varchar DEFAULT NULL,
    bCastleReport boolean DEFAULT false, bColumnName varchar DEFAULT NULL)
RETURNS TABLE ("SiteId" integer, "SeqNum" varchar, "Date" varchar, "TransNum" integer, "TransTime" varchar, "Account" varchar,
    "AcctName" varchar, "Vehicle" varchar, "VehcName" varchar, "Single/Driver" varchar, "DrvrName" varchar, "Odom" varchar,
    "ProdId" varchar, "Quantity" varchar, "Price" varchar, "Pump" varchar, "TCode" varchar, "UMeas" varchar, "Manual" varchar,
    "MiscKeyBoard" varchar, "NetworkTrans" varchar, "RcptPrn" varchar, "FuelSiteValue" varchar, "ConvType" varchar,
    "DtConv" varchar, "Record" varchar)
LANGUAGE sql AS $$
    SELECT t.SiteId, t.SequenceNumber, to_char(t.TransDate, CASE WHEN vFileType ILIKE '%csv%' THEN 'YYYYMMDD' ELSE 'MM/DD/YYYY' END),
        t.TransId, '', '', '', '', '', '', '', '', '', '', '',
        '', '', '', '', '', '', '', '', '', '', t.Record
    FROM Transactions t
    WHERE (coalesce(vSiteId, '') IN ('', '0', 'All') OR t.SiteId::varchar = vSiteId)
      AND (coalesce(vAccountNumber, '') IN ('', 'All') OR t.Record LIKE '%/' || vAccountNumber || '/%')
      AND (coalesce(dStartDate, '') = '' OR t.TransDate >= to_date(dStartDate, 'MM/DD/YYYY'))
      AND (coalesce(dEndDate, '') = '' OR t.TransDate <= to_date(dEndDate, 'MM/DD/YYYY'))
      AND in_group(vGroupId, (SELECT s.GroupID FROM Site s WHERE s.SiteId = t.SiteId))
    ORDER BY t.SiteId, t.SequenceNumber;
$$;
