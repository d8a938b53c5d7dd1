-- Procedures that the service engine's status messages (DatabaseMessage) call.

-- Logs what a session did and ends the site's requests of that process that were taken.
CREATE OR REPLACE FUNCTION stp_UpdatePollLogStatus(vSiteId varchar, bIsSuccess boolean, vProcess varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO SitePollLog (SiteId, Process, IsSuccess) VALUES (sql_int(vSiteId), vProcess, bIsSuccess);
    UPDATE PollRequest SET Status = CASE WHEN bIsSuccess THEN 'Done' ELSE 'Failed' END
    WHERE SiteId = sql_int(vSiteId) AND Status = 'InProgress' AND vProcess = 'Polling';
$$;

-- The site's latest poll status message.
CREATE OR REPLACE FUNCTION stp_UpdatePollStatus(vSiteId varchar, vPollStatus varchar, bFlag boolean, vUserId varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO PollStatus (SiteId, PollStatus, Flag, UserId, StatusTime)
    VALUES (vSiteId::integer, vPollStatus, bFlag, vUserId, localtimestamp(3))
    ON CONFLICT (SiteId) DO UPDATE SET PollStatus = EXCLUDED.PollStatus, Flag = EXCLUDED.Flag, UserId = EXCLUDED.UserId, StatusTime = EXCLUDED.StatusTime;
$$;

-- A request's progress message. A message saying it went through (or that there was nothing to do)
-- ends it as Done; any other but the engine's connecting and connected messages ends it as Failed.
CREATE OR REPLACE FUNCTION request_state(vStatus varchar, vMessage varchar) RETURNS varchar
LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN vMessage ILIKE '%successfully%' OR vMessage ILIKE 'No %' OR vMessage ILIKE '%has sent%' THEN 'Done'
        WHEN vMessage ILIKE 'Connecting To the Site' OR vMessage ILIKE 'Connected...%' THEN vStatus ELSE 'Failed' END;
$$;

CREATE OR REPLACE FUNCTION stp_CardUpdateMessageStatus(iCardUpdateSiteId integer, vMessage varchar) RETURNS void
LANGUAGE sql AS $$
    UPDATE CardUpdateRequests SET Message = vMessage, Status = request_state(Status, vMessage) WHERE RequestId = iCardUpdateSiteId;
$$;
CREATE OR REPLACE FUNCTION stp_ResendCardMessageStatus(iRequestId integer, vMessage varchar) RETURNS void
LANGUAGE sql AS $$
    UPDATE CardUpdateRequests SET Message = vMessage, Status = request_state(Status, vMessage) WHERE RequestId = iRequestId;
$$;
CREATE OR REPLACE FUNCTION stp_CardBackupRestoreStatusMessage(iRequestId integer, vMessage varchar) RETURNS void
LANGUAGE sql AS $$
    UPDATE CardBackupRestoreRequests SET Message = vMessage, Status = request_state(Status, vMessage) WHERE RequestId = iRequestId;
$$;
CREATE OR REPLACE FUNCTION stp_SiteBackupRestoreStatusMessage(iRequestId integer, vMessage varchar) RETURNS void
LANGUAGE sql AS $$
    UPDATE SiteBackupRestoreRequests SET Message = vMessage, Status = request_state(Status, vMessage) WHERE RequestId = iRequestId;
$$;

-- A card or account the site's controller took: the site no longer waits for it (a deleted card's
-- row goes).
CREATE OR REPLACE FUNCTION stp_UpdateCardStatusAfterFSCUpdated(vSiteId varchar, vCardNumber varchar) RETURNS void
LANGUAGE sql AS $$
    DELETE FROM CardSites WHERE SiteId::varchar = vSiteId AND CardNumber = vCardNumber AND Deleted;
    UPDATE CardSites SET UpdateFsc = false WHERE SiteId::varchar = vSiteId AND CardNumber = vCardNumber;
    UPDATE Cards c SET IsNew = false, UpdateFsc = EXISTS (SELECT 1 FROM CardSites s WHERE s.CardNumber = c.CardNumber AND s.UpdateFsc)
    WHERE c.CardNumber = vCardNumber;
$$;
-- An account waits until every site of its cards has taken its latest version (vSysActNum: the site).
CREATE OR REPLACE FUNCTION stp_UpdateAccountStatusAfterFSCUpdated(vActNum varchar, vSysActNum varchar) RETURNS void
LANGUAGE sql AS $$
    INSERT INTO AccountSites (AcctNum, SiteId, TimeStamp) SELECT AcctNum, sql_int(vSysActNum), TimeStamp FROM Accounts
    WHERE AcctNum = vActNum ON CONFLICT (AcctNum, SiteId) DO UPDATE SET TimeStamp = EXCLUDED.TimeStamp;
    UPDATE Accounts a SET UpdateFsc = false, IsNew = false WHERE a.AcctNum = vActNum AND NOT EXISTS (SELECT 1 FROM CardSites cs
        JOIN Cards c ON c.CardNumber = cs.CardNumber WHERE c.AcctNum = a.AcctNum AND NOT EXISTS (SELECT 1 FROM AccountSites s
        WHERE s.AcctNum = a.AcctNum AND s.SiteId = cs.SiteId AND s.TimeStamp = a.TimeStamp));
$$;

-- Backups of a site's card file and system configuration, as XML.
CREATE OR REPLACE FUNCTION stp_SaveCardBackupXml(vSiteId varchar, xBackupFile text, vUserId varchar) RETURNS void
LANGUAGE sql AS $$
    INSERT INTO CardBackups (SiteId, BackupXml, UserId) VALUES (vSiteId::integer, xBackupFile, vUserId)
    ON CONFLICT (SiteId) DO UPDATE SET BackupXml = EXCLUDED.BackupXml, UserId = EXCLUDED.UserId, BackupDate = localtimestamp(3);
$$;
CREATE OR REPLACE FUNCTION stp_SaveSiteBackupXml(vSiteId varchar, xBackupFile text, vUserId varchar) RETURNS void
LANGUAGE sql AS $$
    INSERT INTO SiteBackups (SiteId, BackupXml, UserId) VALUES (vSiteId::integer, xBackupFile, vUserId)
    ON CONFLICT (SiteId) DO UPDATE SET BackupXml = EXCLUDED.BackupXml, UserId = EXCLUDED.UserId, BackupDate = localtimestamp(3);
$$;
CREATE OR REPLACE FUNCTION stp_GetCardBackupXml(vSiteId varchar, OUT xBackupFile text)
LANGUAGE sql AS $$ SELECT (SELECT BackupXml FROM CardBackups WHERE SiteId::varchar = vSiteId); $$;
CREATE OR REPLACE FUNCTION stp_GetSiteBackupXml(vSiteId varchar, OUT xBackupFile text)
LANGUAGE sql AS $$ SELECT (SELECT BackupXml FROM SiteBackups WHERE SiteId::varchar = vSiteId); $$;

-- What a site answered in a terminal session (vFlag True while connected).
CREATE OR REPLACE FUNCTION stp_UpdateTerminalEngine(vSiteId varchar, vrecData text, vFlag varchar) RETURNS void
LANGUAGE sql AS $$
    INSERT INTO TerminalOutput (SiteId, Output, Connected) VALUES (vSiteId::integer, vrecData, lower(vFlag) = 'true');
$$;
