-- Procedures that Pumps calls (site pumps and the tanks their hoses draw from).

-- Adds (vOPMode Insert) or changes (and renumbers from OldPumpID, when the time stamp is still
-- inChgTimeStamp) a site's pump. bTimeStamp: the pump's new time stamp, 0 when it exists (add) or
-- changed meanwhile, -1 when there is none to change.
CREATE OR REPLACE FUNCTION stp_SavePumpConfiguration(SiteID varchar, Pump varchar, Hose1 varchar, Hose2 varchar, Hose3 varchar,
    Hose4 varchar, Hose5 varchar, Hose6 varchar, Hose7 varchar, Hose8 varchar, IsNew varchar, LoginName varchar,
    OldPumpID varchar, inChgTimeStamp bigint, vOPMode varchar, OUT bTimeStamp bigint)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    id integer := SiteID::integer;
    old varchar := coalesce(nullif(OldPumpID, ''), Pump);
    stamp bigint;
BEGIN
    IF upper(coalesce(vOPMode, 'INSERT')) = 'INSERT' THEN
        INSERT INTO SitePumps (SiteId, PumpId) VALUES (id, Pump) ON CONFLICT DO NOTHING;
        IF NOT FOUND THEN
            bTimeStamp := 0;
            RETURN;
        END IF;
    ELSE
        SELECT p.TimeStamp INTO stamp FROM SitePumps p WHERE p.SiteId = id AND p.PumpId = old;
        IF NOT FOUND THEN
            bTimeStamp := -1;
            RETURN;
        END IF;
        IF coalesce(inChgTimeStamp, 0) <> 0 AND stamp <> inChgTimeStamp THEN
            bTimeStamp := 0;
            RETURN;
        END IF;
    END IF;
    UPDATE SitePumps p SET PumpId = Pump, Hose1 = Hose1, Hose2 = Hose2, Hose3 = Hose3, Hose4 = Hose4, Hose5 = Hose5,
        Hose6 = Hose6, Hose7 = Hose7, Hose8 = Hose8, TimeStamp = CASE WHEN stamp IS NULL THEN 1 ELSE p.TimeStamp + 1 END
    WHERE p.SiteId = id AND p.PumpId = CASE WHEN stamp IS NULL THEN Pump ELSE old END
    RETURNING p.TimeStamp INTO bTimeStamp;
    PERFORM audit_log(LoginName, 'Pumps', 'Pump ' || Pump || ' of site ' || SiteID || CASE WHEN stamp IS NULL THEN ' added' ELSE ' updated' END);
END $$;

-- A pump's hoses (values by position): 1, or 0 when the site has no such pump.
CREATE OR REPLACE FUNCTION stp_UpdatePumps(SiteId varchar, PumpId varchar, Hose1 varchar, Hose2 varchar, Hose3 varchar,
    Hose4 varchar, Hose5 varchar, Hose6 varchar, Hose7 varchar, Hose8 varchar)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE SitePumps p SET Hose1 = Hose1, Hose2 = Hose2, Hose3 = Hose3, Hose4 = Hose4, Hose5 = Hose5, Hose6 = Hose6,
        Hose7 = Hose7, Hose8 = Hose8, TimeStamp = p.TimeStamp + 1
    WHERE p.SiteId = SiteId::integer AND p.PumpId = PumpId;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- Deletes a site's pump (values by position): 1, else 0.
CREATE OR REPLACE FUNCTION stp_DeleteSitePumps(vSiteId varchar, vPumpId varchar, vUserName varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM SitePumps WHERE SiteId = vSiteId::integer AND PumpId = vPumpId;
    IF NOT FOUND THEN
        RETURN 0;
    END IF;
    PERFORM audit_log(vUserName, 'Pumps', 'Pump ' || vPumpId || ' of site ' || vSiteId || ' deleted');
    RETURN 1;
END $$;

-- One page of the pumps of a site (all sites of the group for an empty one).
CREATE OR REPLACE FUNCTION stp_GetSitePumps(vSiteId varchar, vSortBy varchar, vSortDirection varchar, vGroupId varchar,
    start_record integer, end_record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT p.SiteId AS siteid, s.Name AS sitename, p.PumpId AS pumpid, p.Hose1 AS hose1,
            p.Hose2 AS hose2, p.Hose3 AS hose3, p.Hose4 AS hose4, p.Hose5 AS hose5, p.Hose6 AS hose6, p.Hose7 AS hose7,
            p.Hose8 AS hose8, p.TimeStamp AS timestamp
        FROM SitePumps p JOIN Site s ON s.SiteId = p.SiteId
        WHERE (%L = %L OR p.SiteId::varchar = %L) AND in_group(%L, s.GroupID)',
        coalesce(vSiteId, ''), '', vSiteId, vGroupId),
        coalesce(nullif(vSortBy, ''), 'pumpid'), vSortDirection, start_record, end_record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetSitePumps(vSiteId varchar, vSortBy varchar, vSortDirection varchar, vGroupId varchar,
    start_record integer, end_record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_GetSitePumps(vSiteId, vSortBy, vSortDirection, vGroupId, start_record, end_record); $$;

CREATE OR REPLACE FUNCTION stp_GetPumpInformation(vSiteId varchar, vPumpId varchar) RETURNS SETOF SitePumps
LANGUAGE sql AS $$ SELECT * FROM SitePumps WHERE SiteId = vSiteId::integer AND PumpId = vPumpId; $$;

-- iResult: 1 when the site has the pump, else 0.
CREATE OR REPLACE FUNCTION stp_CheckPumps(vSiteId varchar, vPumpId varchar, OUT iResult integer)
LANGUAGE sql AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM SitePumps WHERE SiteId = vSiteId::integer AND PumpId = vPumpId) THEN 1 ELSE 0 END;
$$;

-- Each hose of the site's pumps with the tank it draws from and that tank's product.
CREATE OR REPLACE FUNCTION stp_GetTankstoHoseMapping(vSiteId varchar)
RETURNS TABLE ("PumpId" varchar, "Hose" integer, "TankId" varchar, "ProdId" varchar) LANGUAGE sql AS $$
    SELECT p.PumpId, h.n::integer, h.tank, t.ProdId
    FROM SitePumps p, unnest(ARRAY[p.Hose1, p.Hose2, p.Hose3, p.Hose4, p.Hose5, p.Hose6, p.Hose7, p.Hose8]) WITH ORDINALITY AS h(tank, n)
    LEFT JOIN SiteTanks t ON t.SiteId = vSiteId::integer AND t.TankId = h.tank
    WHERE p.SiteId = vSiteId::integer AND coalesce(h.tank, '') <> '' ORDER BY p.PumpId, h.n;
$$;

CREATE OR REPLACE FUNCTION stp_SelectSites() RETURNS TABLE ("SiteId" integer, "Name" varchar, "ShortName" varchar)
LANGUAGE sql AS $$ SELECT SiteId, Name, ShortName FROM Site ORDER BY SiteId; $$;

-- The sites with a card backup to import cards from.
CREATE OR REPLACE FUNCTION stp_SelectSitesToImportCards()
RETURNS TABLE ("SiteId" integer, "Name" varchar, "BackupDate" timestamp) LANGUAGE sql AS $$
    SELECT s.SiteId, s.Name, b.BackupDate FROM Site s JOIN CardBackups b ON b.SiteId = s.SiteId ORDER BY s.SiteId;
$$;

-- The sites of a group that jobs of a kind (ATG or other) can run at.
CREATE OR REPLACE FUNCTION stp_GetSiteidForGroup_ScedulerStatus(vGroupID varchar, vtype varchar)
RETURNS TABLE ("SiteId" integer, "Name" varchar, "ShortName" varchar) LANGUAGE sql AS $$
    SELECT * FROM stp_GetSitesForScheduler(vtype, vGroupID);
$$;
