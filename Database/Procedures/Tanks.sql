-- Procedures that Tanks calls.

-- iResult: 1 when the site has the tank, else 0.
CREATE OR REPLACE FUNCTION stp_CheckTanks(vSiteId varchar, vTankId varchar, OUT iResult integer)
LANGUAGE sql AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM SiteTanks WHERE SiteId = vSiteId::integer AND TankId = vTankId) THEN 1 ELSE 0 END;
$$;

-- A tank added to a site (values by position); the count added.
CREATE OR REPLACE FUNCTION stp_InsertSiteTanks(SiteID varchar, TankId varchar, ProdId_Desc varchar, PrimaryTankId varchar,
    PrimBlendPercentage real, SecondaryTankId varchar, Ttype smallint, SSGrp varchar, UserName varchar,
    OUT rows_affected integer)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO SiteTanks (SiteId, TankId, ProdId, PrimaryTankId, PrimBlendPercentage, SecondaryTankId, Ttype, SSGrp)
    VALUES (SiteID::integer, TankId, ProdId_Desc, PrimaryTankId, PrimBlendPercentage, SecondaryTankId, coalesce(Ttype, 0), SSGrp)
    ON CONFLICT DO NOTHING;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
    IF rows_affected > 0 THEN
        PERFORM audit_log(UserName, 'Tanks', 'Tank ' || TankId || ' of site ' || SiteID || ' added');
    END IF;
END $$;

-- A site's tank changed (and renumbered from OldTankId) while its time stamp is still inChgTimeStamp:
-- Result is the new time stamp, 0 when it changed meanwhile, -1 when there is no such tank.
CREATE OR REPLACE FUNCTION stp_UpdateTanks(SiteId varchar, TankId varchar, ProdId varchar, PrimaryTankId varchar,
    PrimBlendPercentage varchar, SecondaryTankId varchar, Ttype varchar, OldTankId varchar, LoginName varchar,
    inChgTimeStamp bigint)
RETURNS TABLE ("Result" bigint) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE stamp bigint;
BEGIN
    SELECT t.TimeStamp INTO stamp FROM SiteTanks t WHERE t.SiteId = SiteId::integer AND t.TankId = coalesce(nullif(OldTankId, ''), TankId);
    IF NOT FOUND THEN
        RETURN QUERY SELECT -1::bigint;
        RETURN;
    END IF;
    IF coalesce(inChgTimeStamp, 0) <> 0 AND stamp <> inChgTimeStamp THEN
        RETURN QUERY SELECT 0::bigint;
        RETURN;
    END IF;
    UPDATE SiteTanks t SET TankId = TankId, ProdId = ProdId, PrimaryTankId = nullif(PrimaryTankId, ''),
        PrimBlendPercentage = nullif(PrimBlendPercentage, '')::real, SecondaryTankId = nullif(SecondaryTankId, ''),
        Ttype = coalesce(nullif(Ttype, ''), '0')::smallint, TimeStamp = t.TimeStamp + 1
    WHERE t.SiteId = SiteId::integer AND t.TankId = coalesce(nullif(OldTankId, ''), TankId);
    PERFORM audit_log(LoginName, 'Tanks', 'Tank ' || TankId || ' of site ' || SiteId || ' updated');
    RETURN QUERY SELECT stamp + 1;
END $$;

-- Deletes a site's tank (values by position): 1, else 0.
CREATE OR REPLACE FUNCTION stp_DeleteSiteTanks(SiteId varchar, UserName varchar, TankId varchar)
RETURNS integer LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM SiteTanks t WHERE t.SiteId = SiteId::integer AND t.TankId = TankId;
    IF NOT FOUND THEN
        RETURN 0;
    END IF;
    PERFORM audit_log(UserName, 'Tanks', 'Tank ' || TankId || ' of site ' || SiteId || ' deleted');
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION stp_GetSiteTanks(vSiteId varchar) RETURNS SETOF SiteTanks
LANGUAGE sql AS $$ SELECT * FROM SiteTanks WHERE SiteId = vSiteId::integer ORDER BY TankId; $$;

CREATE OR REPLACE FUNCTION stp_GetSiteTanksDetails(vSiteId varchar, vTankId varchar) RETURNS SETOF SiteTanks
LANGUAGE sql AS $$ SELECT * FROM SiteTanks WHERE SiteId = vSiteId::integer AND TankId = vTankId; $$;

-- A site's tanks with their products and latest inventory.
CREATE OR REPLACE FUNCTION stp_GetSiteTankData(vSiteId varchar)
RETURNS TABLE ("SiteId" integer, "TankId" varchar, "ProdId" varchar, "Description" varchar, "PrimaryTankId" varchar,
    "SecondaryTankId" varchar, "Ttype" smallint, "InventoryDate" timestamp, "Gross" numeric, "Net" numeric, "Ullage" numeric,
    "TimeStamp" bigint)
LANGUAGE sql AS $$
    SELECT t.SiteId, t.TankId, t.ProdId, p.Description, t.PrimaryTankId, t.SecondaryTankId, t.Ttype, i.InventoryDate, i.Gross,
        i.Net, i.Ullage, t.TimeStamp
    FROM SiteTanks t LEFT JOIN Products p ON p.ProdCode = t.ProdId
    LEFT JOIN LATERAL (SELECT * FROM ATGInventory a WHERE a.SiteId = t.SiteId AND a.TankId = t.TankId
                       ORDER BY a.InventoryDate DESC LIMIT 1) i ON true
    WHERE t.SiteId = vSiteId::integer ORDER BY t.TankId;
$$;

-- The product of the tank's manifold master (its primary tank, or the tank itself).
CREATE OR REPLACE FUNCTION stp_GetManifoldMasterProduct(vTankId varchar, vSiteId varchar)
RETURNS TABLE ("TankId" varchar, "ProdId" varchar) LANGUAGE sql AS $$
    SELECT m.TankId, m.ProdId FROM SiteTanks t JOIN SiteTanks m ON m.SiteId = t.SiteId AND m.TankId = coalesce(t.PrimaryTankId, t.TankId)
    WHERE t.SiteId = vSiteId::integer AND t.TankId = vTankId;
$$;

CREATE OR REPLACE FUNCTION stp_RetrieveProducts() RETURNS TABLE ("ProdCode" varchar, "Description" varchar)
LANGUAGE sql AS $$ SELECT ProdCode, Description FROM Products ORDER BY ProdCode; $$;

-- One page of a site's gauge data: iType 1 inventory, 2 deliveries, 3 alarms.
CREATE OR REPLACE FUNCTION stp_GetATGData(vSiteId varchar, iType integer, vSortBy varchar, vSortDirection varchar,
    start_record integer, end_record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format(CASE iType
        WHEN 1 THEN 'SELECT InventoryId AS id, TankId AS tankid, InventoryDate AS date, Gross AS gross, Net AS net, Ullage AS ullage,
            ProductHeight AS productheight, WaterHeight AS waterheight, Temperature AS temperature FROM ATGInventory WHERE Saved AND SiteId = %L'
        WHEN 2 THEN 'SELECT DeliveryId AS id, TankId AS tankid, EndDate AS date, StartDate AS startdate, StartGross AS startgross,
            EndGross AS endgross, EndGross - StartGross AS delivered FROM ATGDeliveries WHERE SiteId = %L'
        ELSE 'SELECT AlarmId AS id, TankId AS tankid, AlarmTime AS date, AlarmType AS alarmtype FROM ATGAlarms WHERE SiteId = %L' END,
        vSiteId::integer), coalesce(nullif(vSortBy, ''), 'date'), coalesce(nullif(vSortDirection, ''), 'DESC'), start_record, end_record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetATGData(vSiteId varchar, iType integer, vSortBy varchar, vSortDirection varchar,
    start_record integer, end_record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_GetATGData(vSiteId, iType, vSortBy, vSortDirection, start_record, end_record); $$;

-- The alarms of a site (all sites for an empty one).
CREATE OR REPLACE FUNCTION stp_GetAlarmData(vSortBy varchar, vSortDirection varchar, vGroupId varchar, vSiteId varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c refcursor := 'alarms';
BEGIN
    OPEN c FOR EXECUTE format('SELECT a.AlarmId AS "AlarmId", a.SiteId AS "SiteId", s.Name AS "SiteName", a.TankId AS "TankId",
            a.AlarmTime AS "AlarmTime", a.AlarmType AS "AlarmType"
        FROM ATGAlarms a LEFT JOIN Site s ON s.SiteId = a.SiteId WHERE (%L = %L OR a.SiteId::varchar = %L) AND in_group(%L, s.GroupID)
        ORDER BY %I %s', coalesce(vSiteId, ''), '', vSiteId, vGroupId, coalesce(nullif(vSortBy, ''), 'AlarmTime'),
        CASE WHEN upper(vSortDirection) LIKE 'ASC%' THEN 'ASC' ELSE 'DESC' END);
    RETURN NEXT c;
END $$;

-- 1 when the gauge data of that kind (Inventory or Delivery) and time is already stored, else 0.
CREATE OR REPLACE FUNCTION stp_CheckATGData(SiteId varchar, TankId varchar, "Date" varchar, Type varchar, OUT iResult integer)
LANGUAGE sql AS $$
    SELECT (CASE WHEN lower(stp_CheckATGData.Type) LIKE 'deliver%' THEN
            (SELECT count(*) FROM ATGDeliveries d WHERE d.SiteId = stp_CheckATGData.SiteId::integer AND d.TankId = stp_CheckATGData.TankId AND d.EndDate = "Date"::timestamp)
        ELSE (SELECT count(*) FROM ATGInventory i WHERE i.SiteId = stp_CheckATGData.SiteId::integer AND i.TankId = stp_CheckATGData.TankId
              AND i.InventoryDate = "Date"::timestamp) END > 0)::integer;
$$;

-- Deletes gauge data of a kind (Inventory or Delivery) stored for a tank at a minute.
CREATE OR REPLACE FUNCTION stp_DeleteInventoryData(SiteId varchar, TankId varchar, "Date" timestamp, Type varchar, vUserName varchar)
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF lower(Type) LIKE 'deliver%' THEN
        DELETE FROM ATGDeliveries d WHERE d.SiteId = SiteId::integer AND d.TankId = TankId AND date_trunc('minute', d.EndDate) = "Date";
    ELSE
        DELETE FROM ATGInventory i WHERE i.SiteId = SiteId::integer AND i.TankId = TankId AND date_trunc('minute', i.InventoryDate) = "Date";
    END IF;
    PERFORM audit_log(vUserName, 'Tanks', Type || ' of tank ' || TankId || ' at site ' || SiteId || ' deleted');
END $$;

-- Deletes inventory entered for a site and not saved.
CREATE OR REPLACE FUNCTION stp_DeleteSiteInventory(SiteId varchar, ProductHeight varchar)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM ATGInventory i WHERE i.SiteId = stp_DeleteSiteInventory.SiteId::integer AND NOT i.Saved
        AND (coalesce(stp_DeleteSiteInventory.ProductHeight, '') = '' OR i.ProductHeight = stp_DeleteSiteInventory.ProductHeight::numeric);
$$;

-- Queues an on-demand gauge poll of a site: the request's id, or 0 when one is already waiting.
CREATE OR REPLACE FUNCTION stp_SaveATGPollRequest(vSiteId varchar, vUserName varchar)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE id integer;
BEGIN
    IF EXISTS (SELECT 1 FROM ATGPollRequests WHERE SiteId = vSiteId::integer AND Status IN ('Pending', 'InProgress')) THEN
        RETURN 0;
    END IF;
    INSERT INTO ATGPollRequests (SiteId, UserName) VALUES (vSiteId::integer, vUserName) RETURNING RequestId INTO id;
    PERFORM audit_log(vUserName, 'Tanks', 'Gauge poll requested for site ' || vSiteId);
    RETURN id;
END $$;

CREATE OR REPLACE FUNCTION stp_GetATGPollStatus(iRequestId integer) RETURNS varchar
LANGUAGE sql AS $$ SELECT Status FROM ATGPollRequests WHERE RequestId = iRequestId; $$;

-- One page of the tanks of a site (all sites of the group for an empty one), for Site's tank setup.
CREATE OR REPLACE FUNCTION stp_AllTankConfig(vSiteId varchar, vSortBy varchar, vSortDirection varchar, vGroupId varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT t.SiteId AS siteid, s.Name AS sitename, t.TankId AS tankid, t.ProdId AS prodid,
            p.Description AS product, t.PrimaryTankId AS primarytankid, t.SecondaryTankId AS secondarytankid, t.Ttype AS ttype,
            t.TimeStamp AS timestamp
        FROM SiteTanks t JOIN Site s ON s.SiteId = t.SiteId LEFT JOIN Products p ON p.ProdCode = t.ProdId
        WHERE (%L = %L OR t.SiteId::varchar = %L) AND in_group(%L, s.GroupID)',
        coalesce(vSiteId, ''), '', vSiteId, vGroupId),
        coalesce(nullif(vSortBy, ''), 'tankid'), vSortDirection, Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_AllTankConfig(vSiteId varchar, vSortBy varchar, vSortDirection varchar, vGroupId varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_AllTankConfig(vSiteId, vSortBy, vSortDirection, vGroupId, Start_Record, End_Record); $$;
