-- Procedures of the service engine's scheduled jobs (MyServer's stp_Scheduler, SchedulerRequests,
-- CommonClass's scheduler log).

-- Turns the enabled events that are due into one request per site, and moves each to its next time
-- by its interval (Once: disabled).
CREATE OR REPLACE FUNCTION stp_Scheduler() RETURNS void LANGUAGE plpgsql AS $$
DECLARE t text; kind text;
BEGIN
    FOREACH t IN ARRAY ARRAY['event_master', 'tgevent_master'] LOOP
        kind := CASE t WHEN 'event_master' THEN 'FSC' ELSE 'ATG' END;
        EXECUTE format('INSERT INTO SchedulerRequests (PollId, SiteId, Type, Process)
            SELECT e.Poll_Id, s.SiteId, %L, e.Type FROM %I e
            JOIN Site s ON s.SiteId::varchar = ANY (string_to_array(e.SiteId, %L))
            WHERE e.Enable AND e.ExeDate <= localtimestamp AND (e.EndDate IS NULL OR e.EndDate >= localtimestamp)
                AND NOT EXISTS (SELECT 1 FROM SchedulerRequests r WHERE r.PollId = e.Poll_Id AND r.SiteId = s.SiteId
                                AND r.Status IN (%L, %L))', kind, t, ',', 'Pending', 'InProgress');
        EXECUTE format('UPDATE %I SET Enable = Enable AND lower(coalesce(ExeInterval, %L)) <> %L,
                ExeDate = ExeDate + CASE lower(coalesce(ExeInterval, %L)) WHEN %L THEN interval %L WHEN %L THEN interval %L
                    WHEN %L THEN interval %L ELSE interval %L END
            WHERE Enable AND ExeDate <= localtimestamp', t, '', 'once', '', 'hourly', '1 hour', 'weekly', '7 days',
            'monthly', '1 month', '1 day');
    END LOOP;
END $$;

-- The site controller jobs waiting, taken as they are handed out: 0 TCP/IP jobs, 1 serial and modem
-- jobs, 2 report jobs, 3 the events their links lead to, 4 TCP/IP reprices. Row positions 4
-- (UserName) and 34 (ZoneName) are read by number.
CREATE OR REPLACE FUNCTION scheduler_rows(vType varchar)
RETURNS TABLE ("PollID" integer, "SiteID" integer, "Process" text, "LinkToAnother" varchar, "UserName" varchar,
    "LinkNext" integer, "ReportParameters" varchar, "AfterSuccess" boolean, "CalculateMPG" boolean, "SupportsRec" boolean,
    "DisableCardUpdate" boolean, "ImportPollData" boolean, "LoginName" varchar, "Password1" varchar, "Password2" varchar,
    "PollTankGauge" boolean, "Retries" smallint, "UpdateCardAfterPoll" boolean, "ClearTransAfterPoll" boolean,
    "Baud" varchar, "Parity" varchar, "Stopbits" varchar, "Length" varchar, "Port" varchar, "SitePhone" varchar,
    "PreDialStr" varchar, "PostDialStr" varchar, "ModemInitString" varchar, "DefaultConn" varchar, "GaugeType" varchar,
    "Password" varchar, "IPAddress" varchar, "EmailId" varchar, "Options" text, "ZoneName" varchar, "EmailIds" varchar)
LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY EXECUTE format('SELECT e.Poll_Id, r.SiteId, e.Type, CASE WHEN e.LinkNext <> 0 THEN %L ELSE %L END::varchar,
            e.UserName, e.LinkNext, e.ReportParameters, e.AfterSuccess, coalesce(e.Options, %L) ILIKE %L, coalesce(g.SupportsRec, false),
            NOT e.CardUpdate, e.PolledData, c.LoginName, c.PassWord1, c.PassWord2, e.PollTank, e.Retries, s.UpdateCardAfterPoll,
            s.ClearTransAfterPoll, c.Baud, c.Parity, c.StopBits, c.Length, c.Port, c.SitePhone, c.PreDialStr, c.PostDialStr,
            c.ModemInitString, c.DefaultConn, coalesce(nullif(g.GaugeType, %L), %L)::varchar, g.Password,
            CASE WHEN upper(c.DefaultConn) = %L THEN c.ipaddress ELSE g.IpAddress END, e.EmailId, e.Options,
            (SELECT z.ZoneName FROM PriceZones z WHERE r.SiteId::varchar = ANY (string_to_array(z.Sites, %L)) LIMIT 1), e.EmailId
        FROM SchedulerRequests r JOIN %I e ON e.Poll_Id = r.PollId JOIN Site s ON s.SiteId = r.SiteId
        LEFT JOIN SiteConnectInfo c ON c.SiteId = r.SiteId LEFT JOIN SiteGauge g ON g.SiteId = r.SiteId
        WHERE r.Status = %L AND r.Type = %L ORDER BY r.RequestId', '1', '0', '', '%CalculateMPG%', '', '0', 'TCPIP', ',',
        event_table(vType), 'InProgress', upper(vType));
END $$;

CREATE OR REPLACE FUNCTION stp_GetSchedulerRequests() RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c0 refcursor := 'c0'; c1 refcursor := 'c1'; c2 refcursor := 'c2'; c3 refcursor := 'c3'; c4 refcursor := 'c4';
BEGIN
    UPDATE SchedulerRequests SET Status = 'InProgress' WHERE Status = 'Pending' AND Type = 'FSC';
    CREATE TEMP TABLE IF NOT EXISTS taken_jobs AS SELECT * FROM scheduler_rows('FSC') WITH NO DATA;
    TRUNCATE taken_jobs;
    INSERT INTO taken_jobs SELECT * FROM scheduler_rows('FSC');
    UPDATE SchedulerRequests SET Status = 'Taken' WHERE Status = 'InProgress' AND Type = 'FSC';
    OPEN c0 FOR SELECT * FROM taken_jobs WHERE upper("DefaultConn") = 'TCPIP' AND "Process" NOT IN ('Reprice', 'PrintReport', 'Export Data');
    RETURN NEXT c0;
    OPEN c1 FOR SELECT * FROM taken_jobs WHERE upper(coalesce("DefaultConn", '')) <> 'TCPIP' AND "Process" NOT IN ('PrintReport', 'Export Data');
    RETURN NEXT c1;
    OPEN c2 FOR SELECT * FROM taken_jobs WHERE "Process" IN ('PrintReport', 'Export Data');
    RETURN NEXT c2;
    OPEN c3 FOR SELECT Poll_Id AS "Poll_ID", ReportParameters AS "ReportParameters", AfterSuccess AS "AfterSuccess",
        coalesce(Options, '') ILIKE '%CalculateMPG%' AS "CalculateMPG" FROM Event_Master;
    RETURN NEXT c3;
    OPEN c4 FOR SELECT * FROM taken_jobs WHERE upper("DefaultConn") = 'TCPIP' AND "Process" = 'Reprice';
    RETURN NEXT c4;
END $$;

-- What a scheduled job did at a site; the site's request of that event ends (poll 0: its on-demand gauge poll).
CREATE OR REPLACE FUNCTION stp_UpdateSchedulerPollLog(vSiteId varchar, bIsSuccess boolean, vProcess varchar, vPollId varchar,
    bIsPollCardUpdate varchar DEFAULT NULL, bIsPollGauge varchar DEFAULT NULL)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO SchedulerLog (PollId, SiteId, Type, Process, IsSuccess)
    SELECT sql_int(vPollId), sql_int(vSiteId), coalesce((SELECT Type FROM SchedulerRequests WHERE PollId::varchar = vPollId
        AND SiteId::varchar = vSiteId ORDER BY RequestId DESC LIMIT 1), CASE WHEN vPollId = '0' THEN 'ATG' ELSE 'FSC' END),
        vProcess, bIsSuccess;
    UPDATE SchedulerRequests SET Status = CASE WHEN bIsSuccess THEN 'Done' ELSE 'Failed' END
    WHERE PollId::varchar = vPollId AND SiteId::varchar = vSiteId AND Status IN ('Taken', 'InProgress');
    UPDATE ATGPollRequests SET Status = CASE WHEN bIsSuccess THEN 'Done' ELSE 'Failed' END
    WHERE vPollId = '0' AND SiteId::varchar = vSiteId AND Status = 'InProgress';
$$;

-- An event's last result, once every site of it has run.
CREATE OR REPLACE FUNCTION stp_UpdateSchedulerLastResult(vSiteId varchar, bIsSuccess boolean, vProcess varchar, vPollId varchar,
    vType varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    EXECUTE format('UPDATE %I SET LastResult = %L, LastUpdate = %L WHERE Poll_Id::varchar = %L', event_table(vType),
        CASE WHEN bIsSuccess THEN 'Success' ELSE 'Failed' END, to_char(localtimestamp, 'MM/DD/YYYY HH24:MI:SS'), vPollId);
END $$;

-- An event and the events linked after it, with their reports.
CREATE OR REPLACE FUNCTION linked_events(vTable text, iPollID integer)
RETURNS TABLE ("PollID" integer, "ReportParameters" varchar, "LinkNext" integer, "AfterSuccess" boolean, "CalculateMPG" boolean,
    "Emailid" varchar)
LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY EXECUTE format('WITH RECURSIVE chain AS (SELECT e.*, 1 AS depth FROM %I e WHERE e.Poll_Id = %s
            UNION ALL SELECT e.*, c.depth + 1 FROM %I e JOIN chain c ON e.Poll_Id = c.LinkNext WHERE c.LinkNext <> 0 AND c.depth < 20)
        SELECT Poll_Id, ReportParameters, LinkNext, AfterSuccess, coalesce(Options, %L) ILIKE %L, EmailId FROM chain ORDER BY depth',
        vTable, iPollID, vTable, '', '%CalculateMPG%');
END $$;

CREATE OR REPLACE FUNCTION stp_GetLinkedReportEvents(iPollID integer) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c refcursor := 'linked';
BEGIN
    OPEN c FOR SELECT * FROM linked_events('event_master', iPollID); RETURN NEXT c;
END $$;
CREATE OR REPLACE FUNCTION stp_GetATGLinkedReportEvents(iPollID integer) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c refcursor := 'linked';
BEGIN
    OPEN c FOR SELECT * FROM linked_events('tgevent_master', iPollID); RETURN NEXT c;
END $$;

-- Reprices. A site's price state is the Reprice column of its latest poll log row that has one:
-- CHANGED when its zone's prices have changed, then Pass or Fail once they were sent.
CREATE OR REPLACE FUNCTION stp_GetRepriceValues(nZoneName varchar) RETURNS TABLE ("Prices" varchar)
LANGUAGE sql AS $$ SELECT Prices FROM PriceZones WHERE ZoneName = nZoneName ORDER BY ID LIMIT 1; $$;

CREATE OR REPLACE FUNCTION stp_SiteStatusToUpdatePrice(UserName varchar, ZoneName varchar, SiteId varchar)
RETURNS TABLE ("Reprice" varchar) LANGUAGE sql AS $$
    SELECT l.Reprice FROM SitePollLog l WHERE l.SiteId::varchar = stp_SiteStatusToUpdatePrice.SiteId
        AND length(l.Reprice) > 0 AND l.IsRepriceDeleted = 0 ORDER BY l.Date DESC, l.LogId DESC LIMIT 1;
$$;

CREATE OR REPLACE FUNCTION SP_UPDATEPRICESTATUS(ZONENAME varchar, SITEID varchar, STATUS varchar, ZONEID varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO SitePollLog (SiteId, Process, IsSuccess, Reprice)
    VALUES (SP_UPDATEPRICESTATUS.SITEID::integer, 'Reprice', SP_UPDATEPRICESTATUS.STATUS = 'Pass', SP_UPDATEPRICESTATUS.STATUS);
$$;
