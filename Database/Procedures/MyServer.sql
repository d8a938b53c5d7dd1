-- Procedures that the service engine's pass (MyServer) calls.

-- Marks the engine running (1) or stopped (0).
CREATE OR REPLACE FUNCTION stp_ServiceEngineStatus(serviceEngineStatus boolean)
RETURNS void LANGUAGE sql AS $$
    UPDATE SystemSettings SET ServiceEngineStatus = stp_ServiceEngineStatus.serviceEngineStatus, ServiceEngineStatusTime = localtimestamp(3);
$$;

-- The next pending request of each kind, taken (marked InProgress) as it is handed out; NULLs where
-- none is pending. The scheduler counts are 0 when nothing is due.
CREATE OR REPLACE FUNCTION stp_GetUpdatedRecordsForServiceEngine(
    OUT iCUSRCardUpdateId integer, OUT vCUSRSiteId varchar, OUT vCUSRUserName varchar,
    OUT iRCRRequestId integer, OUT vRCRSiteId varchar, OUT vRCRUserId varchar,
    OUT vSBRRSiteId varchar, OUT vSBRRUserId varchar, OUT cSBRRBackupOrRestore varchar, OUT iSBRRRequestId integer,
    OUT vCBRRSiteId varchar, OUT vCBRRUserId varchar, OUT cCBRRBackupOrRestore varchar, OUT iCBRRRequestId integer,
    OUT iPollingPollId integer, OUT vPollingSiteId varchar, OUT vPollingUserId varchar,
    OUT vTerminalSiteId varchar, OUT vSendCommand varchar, OUT vConnectionType varchar, OUT vTerminalUserId varchar,
    OUT vATGSiteId varchar, OUT iATGPollId integer, OUT vATGPollUserId varchar, OUT iATGRequestId varchar,
    OUT iCBRRPollId integer, OUT vCUSRPollId integer, OUT iSBRRPollId integer,
    OUT iSchedulerReq integer, OUT iATGSchedulerReq integer,
    OUT vCancellingSiteID varchar, OUT vCancellingUserID varchar, OUT vCancellingAction varchar,
    OUT vSBRRLogDate varchar, OUT vSBRREmailLog varchar, OUT vIsTrnFileCreation varchar)
LANGUAGE plpgsql AS $$
DECLARE
    r record;
BEGIN
    SELECT * INTO r FROM PollRequest WHERE Status = 'Pending' ORDER BY RequestId LIMIT 1 FOR UPDATE SKIP LOCKED;
    IF FOUND THEN
        UPDATE PollRequest SET Status = 'InProgress', StartedAt = localtimestamp(3) WHERE RequestId = r.RequestId;
        iPollingPollId := r.PollId;
        vPollingSiteId := r.SiteId::varchar;
        vPollingUserId := r.UserName;
    END IF;
    SELECT * INTO r FROM CardUpdateRequests WHERE Status = 'Pending' AND Kind = 'U' ORDER BY RequestId LIMIT 1 FOR UPDATE SKIP LOCKED;
    IF FOUND THEN
        UPDATE CardUpdateRequests SET Status = 'InProgress' WHERE RequestId = r.RequestId;
        iCUSRCardUpdateId := r.RequestId;
        vCUSRSiteId := r.SiteId::varchar;
        vCUSRUserName := r.UserName;
        vCUSRPollId := r.PollId;
    END IF;
    SELECT * INTO r FROM CardUpdateRequests WHERE Status = 'Pending' AND Kind = 'R' ORDER BY RequestId LIMIT 1 FOR UPDATE SKIP LOCKED;
    IF FOUND THEN
        UPDATE CardUpdateRequests SET Status = 'InProgress' WHERE RequestId = r.RequestId;
        iRCRRequestId := r.RequestId;
        vRCRSiteId := r.SiteId::varchar;
        vRCRUserId := r.UserName;
    END IF;
    SELECT * INTO r FROM SiteBackupRestoreRequests WHERE Status = 'Pending' ORDER BY RequestId LIMIT 1 FOR UPDATE SKIP LOCKED;
    IF FOUND THEN
        UPDATE SiteBackupRestoreRequests SET Status = 'InProgress' WHERE RequestId = r.RequestId;
        vSBRRSiteId := r.SiteId::varchar;
        vSBRRUserId := r.UserId;
        cSBRRBackupOrRestore := r.BackupOrRestore;
        iSBRRRequestId := r.RequestId;
        -- A log mail request: the day of the log (Parameter), sent to the requesting user's address.
        vSBRRLogDate := r.Parameter;
        vSBRREmailLog := (SELECT a.Email FROM Users u JOIN AddressBook a ON a.UserId = u.UserId WHERE u.UserName = r.LoginName);
    END IF;
    SELECT * INTO r FROM CardBackupRestoreRequests WHERE Status = 'Pending' ORDER BY RequestId LIMIT 1 FOR UPDATE SKIP LOCKED;
    IF FOUND THEN
        UPDATE CardBackupRestoreRequests SET Status = 'InProgress' WHERE RequestId = r.RequestId;
        vCBRRSiteId := r.SiteId::varchar;
        vCBRRUserId := r.UserId;
        cCBRRBackupOrRestore := r.BackupOrRestore;
        iCBRRRequestId := r.RequestId;
        iCBRRPollId := r.PollId;
    END IF;
    SELECT * INTO r FROM TerminalCommands WHERE Status = 'Pending' AND Kind = 'S' ORDER BY CommandId LIMIT 1 FOR UPDATE SKIP LOCKED;
    IF FOUND THEN
        UPDATE TerminalCommands SET Status = 'Sent' WHERE CommandId = r.CommandId;
        vTerminalSiteId := r.SiteId::varchar;
        vSendCommand := r.Command;
        vConnectionType := r.ConnectionType;
        vTerminalUserId := r.UserId;
    END IF;
    SELECT * INTO r FROM CancelRequests WHERE NOT Logged ORDER BY CancelId LIMIT 1 FOR UPDATE SKIP LOCKED;
    IF FOUND THEN
        UPDATE CancelRequests SET Logged = true WHERE CancelId = r.CancelId;
        vCancellingSiteID := r.SiteId::varchar;
        vCancellingUserID := r.UserId;
        vCancellingAction := r.Action;
    END IF;
    iSchedulerReq := (SELECT count(*) FROM SchedulerRequests WHERE Status = 'Pending' AND Type = 'FSC');
    -- On-demand gauge polls go to the gauge jobs (stp_GetATGSchedulerRequests), not to the ATG outputs.
    iATGSchedulerReq := (SELECT count(*) FROM SchedulerRequests WHERE Status = 'Pending' AND Type = 'ATG')
        + (SELECT count(*) FROM ATGPollRequests WHERE Status = 'Pending');
END $$;
