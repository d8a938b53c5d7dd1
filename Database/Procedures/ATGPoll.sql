-- Procedures of the service engine's tank-gauge jobs (ATGSchedulerRequests, ATGPoll and the parsers
-- ATGInventory, ATGDelivery and ATGAlarms).

-- The gauge jobs waiting, taken as they are handed out: 0 gauges on TCP/IP, 1 gauges on COM or modem,
-- 2 report jobs, 3 the events their links lead to, 4 and 5 gauges reached through the site
-- controller's pass-through port over TCP/IP and over COM or modem (in the site controller's columns),
-- 6 the gauge commands. On-demand gauge polls are taken with them.
CREATE OR REPLACE FUNCTION atg_rows()
RETURNS TABLE ("PollID" integer, "SiteID" integer, "Process" text, "LinkToAnother" varchar, "UserName" varchar,
    "LinkNext" integer, "ReportParameters" varchar, "AfterSuccess" boolean, "CalculateMPG" boolean, "SupportsRec" boolean,
    "Retries" smallint, "Baud" varchar, "Parity" varchar, "Stopbits" varchar, "Length" varchar, "Port" varchar,
    "SitePhone" varchar, "PreDialString" varchar, "PostDialString" varchar, "ATGModemInit" varchar, "DefaultConn" varchar,
    "GaugeType" varchar, "Password" varchar, "IPAddress" varchar, "EmailIds" varchar)
LANGUAGE sql AS $$
    SELECT e.Poll_Id, r.SiteId, e.Type, CASE WHEN e.LinkNext <> 0 THEN '1' ELSE '0' END::varchar, e.UserName, e.LinkNext,
        e.ReportParameters, e.AfterSuccess, coalesce(e.Options, '') ILIKE '%CalculateMPG%', coalesce(g.SupportsRec, false),
        e.Retries, coalesce(nullif(g.Baud, ''), '9600'), coalesce(nullif(g.Parity, ''), 'None'), coalesce(nullif(g.StopBits, ''), '1'),
        coalesce(nullif(g.Length, ''), '8'), g.Port, g.GaugePhone, g.PreDialString, g.PostDialString, g.ModemInit,
        coalesce(g.ConnectMethod, ''), coalesce(nullif(g.GaugeType, ''), '0'), g.Password, g.IpAddress, e.EmailId
    FROM SchedulerRequests r JOIN TGEvent_Master e ON e.Poll_Id = r.PollId LEFT JOIN SiteGauge g ON g.SiteId = r.SiteId
    WHERE r.Status = 'InProgress' AND r.Type = 'ATG'
    UNION ALL
    -- On-demand gauge polls (Tanks.SaveATGPollRequest) being taken run as poll 0, once.
    SELECT 0, r.SiteId, 'Polling', '0', r.UserName, 0, NULL, false, false, coalesce(g.SupportsRec, false), 1::smallint,
        coalesce(nullif(g.Baud, ''), '9600'), coalesce(nullif(g.Parity, ''), 'None'), coalesce(nullif(g.StopBits, ''), '1'),
        coalesce(nullif(g.Length, ''), '8'), g.Port, g.GaugePhone, g.PreDialString, g.PostDialString, g.ModemInit,
        coalesce(g.ConnectMethod, ''), coalesce(nullif(g.GaugeType, ''), '0'), g.Password, g.IpAddress, NULL
    FROM ATGPollRequests r LEFT JOIN SiteGauge g ON g.SiteId = r.SiteId WHERE r.Status = 'Taking';
$$;

CREATE OR REPLACE FUNCTION stp_GetATGSchedulerRequests() RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c0 refcursor := 'c0'; c1 refcursor := 'c1'; c2 refcursor := 'c2'; c3 refcursor := 'c3'; c4 refcursor := 'c4';
    c5 refcursor := 'c5'; c6 refcursor := 'c6';
BEGIN
    UPDATE SchedulerRequests SET Status = 'InProgress' WHERE Status = 'Pending' AND Type = 'ATG';
    UPDATE ATGPollRequests SET Status = 'Taking' WHERE Status = 'Pending';
    CREATE TEMP TABLE IF NOT EXISTS taken_gauge_jobs AS SELECT * FROM atg_rows() WITH NO DATA;
    CREATE TEMP TABLE IF NOT EXISTS taken_passthrough_jobs AS SELECT * FROM scheduler_rows('ATG') WITH NO DATA;
    TRUNCATE taken_gauge_jobs, taken_passthrough_jobs;
    INSERT INTO taken_gauge_jobs SELECT * FROM atg_rows();
    INSERT INTO taken_passthrough_jobs SELECT s.* FROM scheduler_rows('ATG') s JOIN taken_gauge_jobs g ON g."PollID" = s."PollID"
        AND g."SiteID" = s."SiteID" WHERE g."DefaultConn" NOT IN ('1', '2', '4') AND g."Process" NOT IN ('PrintReport', 'Export Data');
    INSERT INTO taken_passthrough_jobs SELECT 0, s.SiteId, 'Polling', '0', g."UserName", 0, NULL, false, false, g."SupportsRec",
        true, false, c.LoginName, c.PassWord1, c.PassWord2, false, 1::smallint, s.UpdateCardAfterPoll, s.ClearTransAfterPoll,
        c.Baud, c.Parity, c.StopBits, c.Length, c.Port, c.SitePhone, c.PreDialStr, c.PostDialStr, c.ModemInitString,
        c.DefaultConn, g."GaugeType", g."Password", CASE WHEN upper(c.DefaultConn) = 'TCPIP' THEN c.ipaddress ELSE g."IPAddress" END,
        NULL, NULL, NULL, NULL
    FROM taken_gauge_jobs g JOIN Site s ON s.SiteId = g."SiteID" LEFT JOIN SiteConnectInfo c ON c.SiteId = s.SiteId
    WHERE g."PollID" = 0 AND g."DefaultConn" NOT IN ('1', '2', '4');
    UPDATE SchedulerRequests SET Status = 'Taken' WHERE Status = 'InProgress' AND Type = 'ATG';
    UPDATE ATGPollRequests SET Status = 'InProgress' WHERE Status = 'Taking';
    OPEN c0 FOR SELECT * FROM taken_gauge_jobs WHERE "DefaultConn" = '4' AND "Process" NOT IN ('PrintReport', 'Export Data');
    RETURN NEXT c0;
    OPEN c1 FOR SELECT * FROM taken_gauge_jobs WHERE "DefaultConn" IN ('1', '2') AND "Process" NOT IN ('PrintReport', 'Export Data');
    RETURN NEXT c1;
    OPEN c2 FOR SELECT * FROM taken_gauge_jobs WHERE "Process" IN ('PrintReport', 'Export Data');
    RETURN NEXT c2;
    OPEN c3 FOR SELECT Poll_Id AS "Poll_ID", ReportParameters AS "ReportParameters", AfterSuccess AS "AfterSuccess",
        coalesce(Options, '') ILIKE '%CalculateMPG%' AS "CalculateMPG" FROM TGEvent_Master;
    RETURN NEXT c3;
    OPEN c4 FOR SELECT * FROM taken_passthrough_jobs WHERE upper("DefaultConn") = 'TCPIP';
    RETURN NEXT c4;
    OPEN c5 FOR SELECT * FROM taken_passthrough_jobs WHERE upper(coalesce("DefaultConn", '')) <> 'TCPIP';
    RETURN NEXT c5;
    OPEN c6 FOR SELECT CmdCode AS "CmdCode", CmdName AS "CmdName" FROM ATGCommands ORDER BY Seq;
    RETURN NEXT c6;
END $$;

-- A site's gauge link (DefaultConn: the gauge's connect method) and the gauge commands, for the gauge
-- poll that follows a scheduled site poll.
CREATE OR REPLACE FUNCTION stp_GetSiteGaugeInfoToPollGauge(vSiteID varchar) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c0 refcursor := 'gauge'; c1 refcursor := 'commands';
BEGIN
    OPEN c0 FOR SELECT SiteId::varchar AS "SiteID", coalesce(nullif(Baud, ''), '9600') AS "Baud", coalesce(nullif(Parity, ''), 'None') AS "Parity",
        coalesce(nullif(StopBits, ''), '1') AS "Stopbits", coalesce(nullif(Length, ''), '8') AS "Length", Port AS "Port",
        GaugePhone AS "SitePhone", PreDialString AS "PreDialString", PostDialString AS "PostDialString", ModemInit AS "ATGModemInit",
        coalesce(ConnectMethod, '') AS "DefaultConn", coalesce(nullif(GaugeType, ''), '0') AS "GaugeType", Password AS "Password",
        IpAddress AS "IPAddress"
        FROM SiteGauge WHERE SiteId::varchar = vSiteID;
    RETURN NEXT c0;
    OPEN c1 FOR SELECT CmdCode AS "CmdCode", CmdName AS "CmdName" FROM ATGCommands ORDER BY Seq;
    RETURN NEXT c1;
END $$;

-- The licence type as activation stored it (ATGPoll compares it; nothing here decides it).
CREATE OR REPLACE FUNCTION stp_GetSiteType() RETURNS TABLE ("SiteType" varchar)
LANGUAGE sql AS $$ SELECT PSQL_LT FROM SystemSettings LIMIT 1; $$;

CREATE OR REPLACE FUNCTION stp_SaveATGInventoryTransForServiceEngine(SiteID varchar, TankID varchar, InventoryDate timestamp,
    InventoryTime timestamp, InventoryGross numeric, InventoryNet numeric, Ullage numeric, ProductHeight numeric,
    WaterHeight numeric, Temperature numeric, WaterVolume numeric, UseInRec integer, vUserName varchar, vOPMode varchar,
    OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO ATGInventory (SiteId, TankId, InventoryDate, Gross, Net, Ullage, ProductHeight, WaterHeight, Temperature,
        WaterVolume, UseInRec)
    VALUES ($1::integer, $2, $3, $5, $6, $7, $8, $9, $10, $11, $12 = 1);
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;

-- A delivery; one the site already has for that tank with the same start and end is not stored again.
CREATE OR REPLACE FUNCTION stp_SaveATGDeliveryTransForServiceEngine(SiteID varchar, TankID varchar, StartDate timestamp,
    EndDate timestamp, StartGross numeric, StartNet numeric, StartWater numeric, StartTemp numeric, EndGross numeric,
    EndNet numeric, EndWater numeric, EndTemp numeric, StartHeight numeric, EndHeight numeric, OUT bDuplicate boolean)
LANGUAGE plpgsql AS $$
BEGIN
    bDuplicate := EXISTS (SELECT 1 FROM ATGDeliveries d WHERE d.SiteId = $1::integer AND d.TankId = $2
        AND d.StartDate IS NOT DISTINCT FROM $3 AND d.EndDate = $4);
    IF NOT bDuplicate THEN
        INSERT INTO ATGDeliveries (SiteId, TankId, StartDate, EndDate, StartGross, StartNet, StartWater, StartTemp, EndGross,
            EndNet, EndWater, EndTemp, StartHeight, EndHeight)
        VALUES ($1::integer, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14);
    END IF;
END $$;

-- An alarm; the same alarm of a tank at the same time is kept once.
CREATE OR REPLACE FUNCTION stp_SaveAlarmDetails(vSiteId varchar, vTankId varchar, dAlarmTime timestamp, vAlarmType varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO ATGAlarms (SiteId, TankId, AlarmTime, AlarmType)
    SELECT vSiteId::integer, vTankId, dAlarmTime, vAlarmType
    WHERE NOT EXISTS (SELECT 1 FROM ATGAlarms a WHERE a.SiteId = vSiteId::integer AND a.TankId = vTankId
        AND a.AlarmTime = dAlarmTime AND a.AlarmType = vAlarmType);
$$;

-- What one gauge reply brought in.
CREATE OR REPLACE FUNCTION stp_SaveATGPollSummary(iInventoryRecs integer, iDeliveryRecs integer, iDeliveryDups integer,
    vSiteID varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO ATGPollSummary (SiteId, InventoryRecs, DeliveryRecs, DeliveryDups) VALUES (vSiteID::integer, iInventoryRecs,
        iDeliveryRecs, iDeliveryDups);
$$;
