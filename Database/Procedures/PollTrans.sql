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
