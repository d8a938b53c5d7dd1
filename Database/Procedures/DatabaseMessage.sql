-- Procedures that the service engine's status messages (DatabaseMessage) call.

-- Logs what a session did and ends the site's requests of that process that were taken.
CREATE OR REPLACE FUNCTION stp_UpdatePollLogStatus(vSiteId varchar, bIsSuccess boolean, vProcess varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO SitePollLog (SiteId, Process, IsSuccess) VALUES (vSiteId::integer, vProcess, bIsSuccess);
    UPDATE PollRequest SET Status = CASE WHEN bIsSuccess THEN 'Done' ELSE 'Failed' END
    WHERE SiteId = vSiteId::integer AND Status = 'InProgress' AND vProcess = 'Polling';
$$;

-- The site's latest poll status message.
CREATE OR REPLACE FUNCTION stp_UpdatePollStatus(vSiteId varchar, vPollStatus varchar, bFlag boolean, vUserId varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO PollStatus (SiteId, PollStatus, Flag, UserId, StatusTime)
    VALUES (vSiteId::integer, vPollStatus, bFlag, vUserId, localtimestamp(3))
    ON CONFLICT (SiteId) DO UPDATE SET PollStatus = EXCLUDED.PollStatus, Flag = EXCLUDED.Flag, UserId = EXCLUDED.UserId, StatusTime = EXCLUDED.StatusTime;
$$;
