-- Procedures that PollTrans calls.

-- Queues a poll of the site for the service engine; returns 1, or 0 when one is already waiting.
CREATE OR REPLACE FUNCTION stp_OnDemandSaveManaualPollRequestForSite(iPollID varchar, vType varchar, vUserName varchar, iSiteId varchar, OUT return_value integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM PollRequest WHERE SiteId = iSiteId::integer AND Status IN ('Pending', 'InProgress')) THEN
        return_value := 0;
    ELSE
        INSERT INTO PollRequest (PollId, SiteId, UserName, RequestType) VALUES (coalesce(nullif(iPollID, '')::integer, 0), iSiteId::integer, vUserName, vType);
        return_value := 1;
    END IF;
END $$;

CREATE OR REPLACE FUNCTION stp_SaveManaualPollRequestForSite(iPollID varchar, vType varchar, vUserName varchar, iSiteId varchar,
    OUT return_value integer)
LANGUAGE sql AS $$ SELECT stp_OnDemandSaveManaualPollRequestForSite(iPollID, vType, vUserName, iSiteId); $$;

-- Queues a poll of every site of scheduled event iPollID: the last request's id, 0 when none was queued.
CREATE OR REPLACE FUNCTION stp_SaveManaualRequestForPoll(iPollID varchar, vType varchar, vUserName varchar, OUT iRequestId integer)
LANGUAGE plpgsql AS $$
DECLARE site text;
BEGIN
    iRequestId := 0;
    FOR site IN SELECT unnest(string_to_array(SiteId, ',')) FROM Event_Master WHERE Poll_Id::varchar = iPollID LOOP
        IF stp_OnDemandSaveManaualPollRequestForSite(iPollID, vType, vUserName, site) = 1 THEN
            iRequestId := currval(pg_get_serial_sequence('pollrequest', 'requestid'));
        END IF;
    END LOOP;
END $$;

-- A site's latest poll status message, and its flag.
CREATE OR REPLACE FUNCTION stp_CheckThePollStatusForSite(vSiteId varchar, OUT vPollStatus varchar, OUT bFlag boolean)
LANGUAGE sql AS $$ SELECT PollStatus, Flag FROM PollStatus WHERE SiteId = vSiteId::integer; $$;

-- The state of a site's latest poll request, and whether it has finished.
CREATE OR REPLACE FUNCTION stp_CheckThePollStatusFromSiteRequest(vSiteId varchar, OUT vPollStatus varchar, OUT bFlag boolean)
LANGUAGE sql AS $$
    SELECT Status, Status IN ('Done', 'Failed') FROM PollRequest WHERE SiteId = vSiteId::integer ORDER BY RequestId DESC LIMIT 1;
$$;

-- The state of a poll request.
CREATE OR REPLACE FUNCTION stp_CheckThePollStatus(iRequestId integer) RETURNS varchar
LANGUAGE sql AS $$ SELECT Status FROM PollRequest WHERE RequestId = iRequestId; $$;

CREATE OR REPLACE FUNCTION stp_DeletePollStatus(vSiteId varchar, OUT rows_affected integer)
LANGUAGE plpgsql AS $$ BEGIN DELETE FROM PollStatus WHERE SiteId = vSiteId::integer; GET DIAGNOSTICS rows_affected = ROW_COUNT; END $$;

-- Terminal: opening a session with a site (values by position), and input to an open session.
CREATE OR REPLACE FUNCTION stp_TerminalIp(siteid varchar, sendcommand varchar, connectionType varchar, vUserId varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO TerminalCommands (SiteId, Kind, Command, ConnectionType, UserId) VALUES (siteid::integer, 'S', sendcommand, connectionType, vUserId);
$$;
CREATE OR REPLACE FUNCTION stp_TerminalInputCommand(siteid varchar, sendcommand varchar, connectionType varchar, userid varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO TerminalCommands (SiteId, Kind, Command, ConnectionType, UserId) VALUES (siteid::integer, 'I', sendcommand, connectionType, userid);
$$;

-- The next input waiting for the terminal session with a site, taken as it is handed out.
CREATE OR REPLACE FUNCTION stp_GetUpdatedInputRecordsForTerminalEngine(connectedSiteID varchar, OUT terminalSiteId varchar,
    OUT sendcommand varchar, OUT connectionType varchar)
LANGUAGE plpgsql AS $$
DECLARE r record;
BEGIN
    SELECT * INTO r FROM TerminalCommands WHERE Kind = 'I' AND Status = 'Pending' AND SiteId::varchar = connectedSiteID
    ORDER BY CommandId LIMIT 1 FOR UPDATE SKIP LOCKED;
    IF FOUND THEN
        UPDATE TerminalCommands SET Status = 'Sent' WHERE CommandId = r.CommandId;
        terminalSiteId := r.SiteId::varchar;
        sendcommand := r.Command;
        connectionType := r.ConnectionType;
    END IF;
END $$;

-- What a poll pushed (values by position): the row's id.
CREATE OR REPLACE FUNCTION Ous_Insertpolldata(Pollid varchar, Backups varchar, transdata varchar, SiteId varchar,
    ErrorDescription varchar)
RETURNS integer LANGUAGE sql AS $$
    INSERT INTO PollData (PollId, SiteId, Backups, TransData, ErrorDescription) VALUES (Pollid, SiteId, Backups, transdata, ErrorDescription)
    RETURNING PollDataId;
$$;

-- What the polls of a scheduled event pushed (all for an empty id; the id comes by position).
CREATE OR REPLACE FUNCTION PollTracks(vPollId varchar) RETURNS SETOF PollData
LANGUAGE sql AS $$ SELECT * FROM PollData WHERE coalesce(vPollId, '') IN ('', PollId) ORDER BY PollDataId; $$;

-- The scheduled events of the site controllers and of the tank gauges.
CREATE OR REPLACE FUNCTION Ous_EventSelect() RETURNS TABLE ("Poll_Id" integer, "Name" varchar, "Type" text, "Enable" boolean)
LANGUAGE sql AS $$ SELECT Poll_Id, Name, Type, Enable FROM Event_Master ORDER BY Poll_Id; $$;
CREATE OR REPLACE FUNCTION ATGEventSelect() RETURNS TABLE ("Poll_Id" integer, "Name" varchar, "Type" text, "Enable" boolean)
LANGUAGE sql AS $$ SELECT Poll_Id, Name, Type, Enable FROM TGEvent_Master ORDER BY Poll_Id; $$;

-- A site controller event stored under a given id.
CREATE OR REPLACE FUNCTION Ous_EventInsertAll(pollId integer, Name varchar, EvPath varchar, Enable boolean, retries smallint,
    Linkprevious integer, LinkNext integer, lastResult varchar, aftersuccess boolean, "execute" integer, exeInterval varchar,
    StartDate timestamp, EndDate timestamp, repeat boolean, type text, parameter text, option text, lastUpdate text, "desc" text,
    pollAftersitectrler boolean, exedate timestamp, Siteid varchar, UserName varchar, ScheduleType varchar,
    OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO Event_Master (Poll_Id, Name, EvPath, Enable, Retries, LinkPrevious, LinkNext, LastResult, AfterSuccess, Execute,
        ExeInterval, StartDate, EndDate, Repeat, Type, Parameter, Options, LastUpdate, Description, PollAfterSiteCtrler, ExeDate,
        SiteId, UserName, ScheduleType)
    VALUES (pollId, Name, EvPath, Enable, retries, Linkprevious, LinkNext, lastResult, aftersuccess, "execute", exeInterval,
        StartDate, EndDate, repeat, type, parameter, option, lastUpdate, "desc", pollAftersitectrler, exedate, Siteid, UserName,
        ScheduleType);
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;
