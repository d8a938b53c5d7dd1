-- Procedures that Gauge calls (tank gauges of sites).

-- The gauge kinds (for either edition).
CREATE OR REPLACE FUNCTION GetGaugeType(vProdEdition varchar DEFAULT NULL)
RETURNS TABLE ("Code" smallint, "Description" varchar) LANGUAGE sql AS $$
    SELECT Code, Description FROM GaugeTypes ORDER BY Code;
$$;

-- The sites of a group (all for group 1 or none) that scheduled jobs of a kind can run at: those with a
-- tank gauge for ATG jobs, every site otherwise.
CREATE OR REPLACE FUNCTION stp_GetSitesForScheduler(vType varchar, vGroupID varchar)
RETURNS TABLE ("SiteId" integer, "Name" varchar, "ShortName" varchar) LANGUAGE sql AS $$
    SELECT s.SiteId, s.Name, s.ShortName FROM Site s LEFT JOIN SiteGauge g ON g.SiteId = s.SiteId
    WHERE in_group(vGroupID, s.GroupID)
        AND (upper(coalesce(vType, '')) <> 'ATG' OR coalesce(g.GaugeType, '0') NOT IN ('', '0'))
    ORDER BY s.SiteId;
$$;

-- The sites of a group without a tank gauge.
CREATE OR REPLACE FUNCTION stp_GetSitesForNoATG(vGroupID varchar)
RETURNS TABLE ("SiteId" integer, "Name" varchar, "ShortName" varchar) LANGUAGE sql AS $$
    SELECT s.SiteId, s.Name, s.ShortName FROM Site s LEFT JOIN SiteGauge g ON g.SiteId = s.SiteId
    WHERE in_group(vGroupID, s.GroupID) AND coalesce(g.GaugeType, '0') IN ('', '0')
    ORDER BY s.SiteId;
$$;

-- A site's tank gauge (values by position), replacing the one it had.
CREATE OR REPLACE FUNCTION stp_InsertSiteGauge(SiteID varchar, GaugeType smallint, ConnectMethod smallint, SwitchStr varchar,
    QueryAfterPoll boolean, Port varchar, Baud varchar, Parity varchar, Length varchar, StopBits varchar, GaugePhone varchar,
    SecCode varchar, SupportsRec boolean)
RETURNS TABLE ("Result" integer) LANGUAGE sql AS $$
    INSERT INTO SiteGauge (SiteId, GaugeType, ConnectMethod, SwitchStr, QueryAfterPoll, Port, Baud, Parity, Length, StopBits,
        GaugePhone, SecCode, SupportsRec)
    VALUES (SiteID::integer, GaugeType::varchar, ConnectMethod::varchar, SwitchStr, coalesce(QueryAfterPoll, false), Port, Baud,
        Parity, Length, StopBits, GaugePhone, SecCode, coalesce(SupportsRec, false))
    ON CONFLICT (SiteId) DO UPDATE SET GaugeType = EXCLUDED.GaugeType, ConnectMethod = EXCLUDED.ConnectMethod,
        SwitchStr = EXCLUDED.SwitchStr, QueryAfterPoll = EXCLUDED.QueryAfterPoll, Port = EXCLUDED.Port, Baud = EXCLUDED.Baud,
        Parity = EXCLUDED.Parity, Length = EXCLUDED.Length, StopBits = EXCLUDED.StopBits, GaugePhone = EXCLUDED.GaugePhone,
        SecCode = EXCLUDED.SecCode, SupportsRec = EXCLUDED.SupportsRec
    RETURNING 1;
$$;
