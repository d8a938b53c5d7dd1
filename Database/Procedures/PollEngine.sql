-- Procedures that the poll (PollEngine) calls.

-- Whether the site's cards are updated (bUpdate 1/0) and its transactions cleared after a poll.
CREATE OR REPLACE FUNCTION stp_CheckUpdateCardAfterPoll(vSiteId varchar, OUT bUpdate integer, OUT bClear boolean)
LANGUAGE sql AS $$
    SELECT CASE WHEN UpdateCardAfterPoll THEN 1 ELSE 0 END, ClearTransAfterPoll FROM Site WHERE SiteId = vSiteId::integer;
$$;

-- The site's connection settings as the engine reads them (CommonClass.InitializeConnectionProperty):
-- DefaultConn is MODEM, COM or TCPIP; IPAddress is "host/port".
CREATE OR REPLACE FUNCTION stp_GetSiteConnectInfo(vSiteId varchar)
RETURNS TABLE ("SiteID" integer, "DefaultConn" varchar, "IPAddress" varchar, "LoginName" varchar, "Password1" varchar,
    "Password2" varchar, "UserName" varchar, "UpdateCardAfterPoll" boolean, "ClearTransAfterPoll" boolean, "Baud" varchar,
    "Parity" varchar, "Stopbits" varchar, "Length" varchar, "Port" varchar, "SitePhone" varchar, "PreDialStr" varchar,
    "PostDialStr" varchar, "ModemInitString" varchar)
LANGUAGE sql AS $$
    SELECT s.SiteId, c.DefaultConn, c.ipaddress, c.LoginName, c.PassWord1, c.PassWord2, c.UserName, s.UpdateCardAfterPoll,
        s.ClearTransAfterPoll, c.Baud, c.Parity, c.StopBits, c.Length, c.Port, c.SitePhone, c.PreDialStr, c.PostDialStr,
        c.ModemInitString
    FROM Site s JOIN SiteConnectInfo c ON c.SiteId = s.SiteId WHERE s.SiteId = vSiteId::integer;
$$;
