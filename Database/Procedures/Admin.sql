-- Procedures that Admin calls: system setup, lookup codes, security groups, site and price zones,
-- scheduled events, audit trail and error log, MPG recalculation and licence activation.

-- Lookup codes saved from a grid: codes and descriptions as comma-separated lists, in step; each code
-- is added or its description replaced. The count saved.
CREATE OR REPLACE FUNCTION save_codes(vTable text, vCodeColumn text, vCodes varchar, vDescriptions varchar, vUserName varchar,
    vExtra text DEFAULT NULL, vExtraValues varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer := 0; i integer; code text; extra text;
BEGIN
    FOR i IN 1 .. coalesce(array_length(string_to_array(vCodes, ','), 1), 0) LOOP
        code := trim(split_part(vCodes, ',', i));
        CONTINUE WHEN code = '';
        extra := CASE WHEN vExtra IS NULL THEN '' ELSE format(', %I = %L', vExtra, trim(split_part(vExtraValues, ',', i))) END;
        EXECUTE format('INSERT INTO %I (%I) VALUES (%L) ON CONFLICT DO NOTHING', vTable, vCodeColumn, code);
        EXECUTE format('UPDATE %I SET Description = %L%s WHERE %I = %L', vTable, trim(split_part(vDescriptions, ',', i)), extra,
            vCodeColumn, code);
        n := n + 1;
    END LOOP;
    PERFORM audit_log(vUserName, 'System Setup', vTable || ' saved');
    RETURN n;
END $$;

CREATE OR REPLACE FUNCTION stp_SaveReasonability(vDescription varchar, vReasonCode varchar, vUserName varchar, OUT rows_affected integer)
LANGUAGE sql AS $$ SELECT save_codes('reasonability', 'reasoncode', vReasonCode, vDescription, vUserName); $$;
CREATE OR REPLACE FUNCTION stp_SaveProducts(vProductsCode varchar, vProductsDesc varchar, vProductsShortName varchar,
    vProductsAffectsMPG varchar, vUserName varchar, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
DECLARE i integer;
BEGIN
    rows_affected := save_codes('products', 'prodcode', vProductsCode, vProductsDesc, vUserName, 'shortname', vProductsShortName);
    FOR i IN 1 .. coalesce(array_length(string_to_array(vProductsCode, ','), 1), 0) LOOP
        UPDATE Products SET AffectsMPG = lower(trim(split_part(vProductsAffectsMPG, ',', i))) IN ('true', '1')
        WHERE ProdCode = trim(split_part(vProductsCode, ',', i));
    END LOOP;
END $$;
CREATE OR REPLACE FUNCTION stp_SaveProductRestriction(vProductsCode varchar, vProductsDesc varchar, vUserName varchar,
    OUT rows_affected integer)
LANGUAGE sql AS $$ SELECT save_codes('prodrestrictions', 'prodrestrictcode', vProductsCode, vProductsDesc, vUserName); $$;
CREATE OR REPLACE FUNCTION stp_SaveQuantityRestrictions(vQtyRestrictionDesc varchar, vQtyRestrictionCode varchar, vUserName varchar,
    OUT rows_affected integer)
LANGUAGE sql AS $$ SELECT save_codes('qtyrestrictions', 'qtyrestrictcode', vQtyRestrictionCode, vQtyRestrictionDesc, vUserName); $$;
CREATE OR REPLACE FUNCTION stp_SaveCardStatus(vCardStatDescription varchar, vCardStatCode varchar, vUserName varchar,
    OUT rows_affected integer)
LANGUAGE sql AS $$ SELECT save_codes('cardstatus', 'statcode', vCardStatCode, vCardStatDescription, vUserName); $$;
CREATE OR REPLACE FUNCTION stp_SaveCardTypes(vCardStatDescription varchar, vCardStatCode varchar, vUserName varchar,
    OUT rows_affected integer)
LANGUAGE sql AS $$ SELECT save_codes('cardtypes', 'code', vCardStatCode, vCardStatDescription, vUserName); $$;

-- Chip-key odometer limits (kind L lower, H upper).
CREATE OR REPLACE FUNCTION save_chipkey_codes(vKind char, vCodes varchar, vDescriptions varchar, vUserName varchar)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer := 0; i integer;
BEGIN
    FOR i IN 1 .. coalesce(array_length(string_to_array(vCodes, ','), 1), 0) LOOP
        INSERT INTO ChipKeyCodes VALUES (vKind, trim(split_part(vCodes, ',', i)), trim(split_part(vDescriptions, ',', i)))
        ON CONFLICT (Kind, Code) DO UPDATE SET Description = EXCLUDED.Description;
        n := n + 1;
    END LOOP;
    PERFORM audit_log(vUserName, 'System Setup', 'Chip key limits saved');
    RETURN n;
END $$;
CREATE OR REPLACE FUNCTION stp_SaveChipKeyLowerOdom(vChipLowOdomCode varchar, vDescription varchar, vUserName varchar,
    OUT rows_affected integer)
LANGUAGE sql AS $$ SELECT save_chipkey_codes('L', vChipLowOdomCode, vDescription, vUserName); $$;
CREATE OR REPLACE FUNCTION stp_SaveChipKeyUpperOdom(vDescription varchar, ChipKeyCode varchar, vUserName varchar,
    OUT rows_affected integer)
LANGUAGE sql AS $$ SELECT save_chipkey_codes('H', ChipKeyCode, vDescription, vUserName); $$;

-- Prompts (comma-separated, in step).
CREATE OR REPLACE FUNCTION stp_SaveMessage(vPromptId varchar, vPrompt varchar, vPromptType varchar, vPromptLength varchar,
    vUserName varchar, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
DECLARE i integer;
BEGIN
    rows_affected := 0;
    FOR i IN 1 .. coalesce(array_length(string_to_array(vPromptId, ','), 1), 0) LOOP
        INSERT INTO Prompts VALUES (trim(split_part(vPromptId, ',', i)), trim(split_part(vPrompt, ',', i)),
            trim(split_part(vPromptType, ',', i)), trim(split_part(vPromptLength, ',', i)))
        ON CONFLICT (PromptID) DO UPDATE SET PromptName = EXCLUDED.PromptName, PromptType = EXCLUDED.PromptType,
            PromptLength = EXCLUDED.PromptLength;
        rows_affected := rows_affected + 1;
    END LOOP;
    PERFORM audit_log(vUserName, 'System Setup', 'Prompts saved');
END $$;

-- The titles of the user-defined fields and the company name.
CREATE OR REPLACE FUNCTION stp_SaveUserStrings(vCompanyName varchar, vMiscellaneous varchar, vAcctUser1 varchar,
    vAcctUser2 varchar, vAcctUser3 varchar, vAcctUser4 varchar, vCardUser1 varchar, vCardUser2 varchar, vCard1Title varchar,
    vCard2Title varchar, vCard1ShortName varchar, vCard2ShortName varchar, LoginName varchar, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE SystemSettings SET CompanyName = vCompanyName, MiscKBTitle = vMiscellaneous, AcctUser1 = vAcctUser1,
        AcctUser2 = vAcctUser2, AcctUser3 = vAcctUser3, AcctUser4 = vAcctUser4, CrdUser1 = vCardUser1, CrdUser2 = vCardUser2,
        Crd1Title = vCard1Title, Crd2Title = vCard2Title, TranCrd1Short = vCard1ShortName, TranCrd2Short = vCard2ShortName;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
    PERFORM audit_log(LoginName, 'System Setup', 'User strings saved');
END $$;

-- System setup pages saved while the settings' time stamp is still inChgTimeStamp: the new time stamp,
-- or 0 when they changed meanwhile.
CREATE OR REPLACE FUNCTION settings_stamp(vStamp varchar, vUserName varchar, vWhat varchar)
RETURNS bigint LANGUAGE plpgsql AS $$
DECLARE stamp bigint := (SELECT TimeStamp FROM SystemSettings LIMIT 1);
BEGIN
    IF coalesce(nullif(vStamp, ''), '0')::bigint NOT IN (0, stamp) THEN
        RETURN 0;
    END IF;
    UPDATE SystemSettings SET TimeStamp = stamp + 1;
    PERFORM audit_log(vUserName, 'System Setup', vWhat || ' saved');
    RETURN stamp + 1;
END $$;

CREATE OR REPLACE FUNCTION stp_SaveOdometerTracking(bSingleDigitEntry boolean, bSameDigitEntry boolean, bSeqentialEntry boolean,
    bEntryDoesNotMeetRange boolean, vUserName varchar, inChgTimeStamp varchar)
RETURNS bigint LANGUAGE plpgsql AS $$
DECLARE stamp bigint := settings_stamp(inChgTimeStamp, vUserName, 'Odometer tracking');
BEGIN
    IF stamp > 0 THEN
        UPDATE SystemSettings SET BadOd_SingleDigit = bSingleDigitEntry, BadOd_SameSeq = bSameDigitEntry,
            BadOd_Incremental = bSeqentialEntry, BadOd_EstMPG = bEntryDoesNotMeetRange;
    END IF;
    RETURN stamp;
END $$;

CREATE OR REPLACE FUNCTION stp_SaveGeneralSetup(bUseGallonsNotLiters boolean, bUseMilesNotKilometers boolean,
    bAutoGeneratePIN boolean, bProd150 boolean, vUserName varchar, inChgTimeStamp bigint, vRWChipkey boolean DEFAULT false)
RETURNS bigint LANGUAGE plpgsql AS $$
DECLARE stamp bigint := settings_stamp(inChgTimeStamp::varchar, vUserName, 'General setup');
BEGIN
    IF stamp > 0 THEN
        UPDATE SystemSettings SET UOM = bUseGallonsNotLiters, Distance = bUseMilesNotKilometers, AutoPin = bAutoGeneratePIN,
            Prod150 = bProd150, RWChipkey = coalesce(vRWChipkey, false);
    END IF;
    RETURN stamp;
END $$;

CREATE OR REPLACE FUNCTION stp_SaveFSCUsesAccountCards(sUseAcctsOnSys varchar, vUserName varchar, inChgTimeStamp varchar,
    sUpdateCard boolean)
RETURNS bigint LANGUAGE plpgsql AS $$
DECLARE stamp bigint := settings_stamp(inChgTimeStamp, vUserName, 'Site controller account cards');
BEGIN
    IF stamp > 0 THEN
        UPDATE SystemSettings SET UseAcctsOnSys = lower(sUseAcctsOnSys) IN ('true', '1'), UpdateCards = coalesce(sUpdateCard, false);
    END IF;
    RETURN stamp;
END $$;

CREATE OR REPLACE FUNCTION stp_SavePasswordReuirements(vPasswordLength varchar, iPasswordType integer, vUserName varchar,
    inChgTimeStamp varchar)
RETURNS bigint LANGUAGE plpgsql AS $$
DECLARE stamp bigint := settings_stamp(inChgTimeStamp, vUserName, 'Password requirements');
BEGIN
    IF stamp > 0 THEN
        UPDATE SystemSettings SET PasswordLength = vPasswordLength, PasswordType = iPasswordType;
    END IF;
    RETURN stamp;
END $$;

CREATE OR REPLACE FUNCTION stp_SavePollingSetup(bAutoFlagForCardUpdate boolean, bAutoUpdateCardAfterPoll boolean,
    bAutoImportDataAfterPoll boolean, bLogAllPCFSCComm boolean, vUserName varchar, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE SystemSettings SET UpdateAnyModifiedCard = bAutoFlagForCardUpdate, UpdateCards = bAutoUpdateCardAfterPoll,
        AutoImportAfterDwnld = bAutoImportDataAfterPoll, LogCom = bLogAllPCFSCComm;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
    PERFORM audit_log(vUserName, 'System Setup', 'Polling setup saved');
END $$;

-- The system settings as the setup pages show them (no licence fields).
CREATE OR REPLACE FUNCTION stp_LoadSystemSetupInfo()
RETURNS TABLE ("UOM" boolean, "Distance" boolean, "AutoPin" boolean, "Prod150" boolean, "RWChipkey" boolean,
    "UseAcctsOnSys" boolean, "UpdateAnyModifiedCard" boolean, "UpdateCards" boolean, "AutoImportAfterDwnld" boolean,
    "LogCom" boolean, "BadOd_SingleDigit" boolean, "BadOd_SameSeq" boolean, "BadOd_Incremental" boolean,
    "BadOd_EstMPG" boolean, "PasswordLength" varchar, "PasswordType" integer, "CompanyName" varchar, "TimeStamp" bigint)
LANGUAGE sql AS $$
    SELECT UOM, Distance, AutoPin, Prod150, RWChipkey, UseAcctsOnSys, UpdateAnyModifiedCard, UpdateCards, AutoImportAfterDwnld,
        LogCom, BadOd_SingleDigit, BadOd_SameSeq, BadOd_Incremental, BadOd_EstMPG, PasswordLength, PasswordType, CompanyName,
        TimeStamp
    FROM SystemSettings LIMIT 1;
$$;

CREATE OR REPLACE FUNCTION stp_GetProd150() RETURNS TABLE ("Prod150" boolean)
LANGUAGE sql AS $$ SELECT Prod150 FROM SystemSettings LIMIT 1; $$;
CREATE OR REPLACE FUNCTION stp_GetVersionNumber() RETURNS TABLE ("Version" varchar)
LANGUAGE sql AS $$ SELECT ServiceEngineIPAddress FROM SystemSettings LIMIT 1; $$;
CREATE OR REPLACE FUNCTION stp_LoadCountry() RETURNS TABLE ("Code" varchar, "Name" varchar)
LANGUAGE sql AS $$ SELECT Code, Name FROM States ORDER BY Name; $$;

CREATE OR REPLACE FUNCTION stp_InsertDBBackup(vDBBackup boolean, vDBBackupTime varchar) RETURNS integer
LANGUAGE sql AS $$ UPDATE SystemSettings SET DBBackup = vDBBackup, DBBackupTime = vDBBackupTime RETURNING 1; $$;
CREATE OR REPLACE FUNCTION stp_GetDatabaseBackupDetails() RETURNS TABLE ("DBBackup" boolean, "DBBackupTime" varchar)
LANGUAGE sql AS $$ SELECT DBBackup, DBBackupTime FROM SystemSettings LIMIT 1; $$;

-- iResult: 1 when someone in the address book has an e-mail address to send to, else 0.
CREATE OR REPLACE FUNCTION stp_RetrieveMailAdressInfo(OUT iResult integer)
LANGUAGE sql AS $$ SELECT CASE WHEN EXISTS (SELECT 1 FROM AddressBook WHERE coalesce(Email, '') <> '') THEN 1 ELSE 0 END; $$;

-- Security groups and the users in them (grpFlg: the group's price zone flag); Site's call leaves out the
-- group id (a new group) and the login name.
CREATE OR REPLACE FUNCTION stp_CreateNewGroup(Name varchar, Site smallint, Accounts smallint, Cards smallint, Records smallint,
    Transactions smallint, Administrators smallint, UserName varchar, vSitePermission varchar, vAccountPermission varchar,
    vCardPermission varchar, vGroupID varchar DEFAULT NULL, vLoginName varchar DEFAULT NULL, inChgTimeStamp bigint DEFAULT 0,
    vAccountAccess varchar DEFAULT NULL, vSiteAccess varchar DEFAULT NULL, grpFlg varchar DEFAULT NULL,
    vMode varchar DEFAULT NULL, OUT return_value integer)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE stamp bigint; id integer := nullif(nullif(vGroupID, ''), '0')::integer;
BEGIN
    IF EXISTS (SELECT 1 FROM SecurityGroups g WHERE lower(g.Name) = lower(Name) AND g.GroupID IS DISTINCT FROM id) THEN
        return_value := 0;
        RETURN;
    END IF;
    IF id IS NULL THEN
        INSERT INTO SecurityGroups (Name) VALUES (Name) RETURNING GroupID INTO id;
    ELSE
        SELECT g.TimeStamp INTO stamp FROM SecurityGroups g WHERE g.GroupID = id;
        IF NOT FOUND OR (coalesce(inChgTimeStamp, 0) <> 0 AND stamp <> inChgTimeStamp) THEN
            return_value := 0;
            RETURN;
        END IF;
    END IF;
    UPDATE SecurityGroups g SET Name = Name, Site = Site, Accounts = Accounts, Cards = Cards, Records = Records,
        Transactions = Transactions, Administrators = Administrators, SitePermission = vSitePermission,
        AccountPermission = vAccountPermission, CardPermission = vCardPermission, AccountAccess = vAccountAccess,
        SiteAccess = vSiteAccess, IsPriceZone = lower(coalesce(grpFlg, '')) IN ('1', 'true'),
        TimeStamp = CASE WHEN stamp IS NULL THEN 1 ELSE g.TimeStamp + 1 END
    WHERE g.GroupID = id;
    IF coalesce(UserName, '') <> '' THEN
        UPDATE Users u SET GroupID = id WHERE u.UserName = ANY (string_to_array(UserName, ','));
    END IF;
    PERFORM audit_log(vLoginName, 'Groups', 'Group ' || Name || CASE WHEN stamp IS NULL THEN ' created' ELSE ' updated' END);
    return_value := id;
END $$;

-- The groups (all for group 1 or none, else that one).
CREATE OR REPLACE FUNCTION stp_GetGroup(vSortBy varchar, vSortDirection varchar, vGroupID varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c refcursor := 'groups';
BEGIN
    OPEN c FOR EXECUTE format('SELECT g.GroupID AS "GroupID", g.Name AS "Name", g.Site AS "Site", g.Accounts AS "Accounts",
            g.Cards AS "Cards", g.Records AS "Records", g.Transactions AS "Transactions", g.Administrators AS "Administrators",
            (SELECT count(*) FROM Users u WHERE u.GroupID = g.GroupID) AS "Members", g.TimeStamp AS "TimeStamp"
        FROM SecurityGroups g WHERE in_group(%L, g.GroupID) ORDER BY %I %s',
        vGroupID, coalesce(nullif(vSortBy, ''), 'Name'),
        CASE WHEN upper(vSortDirection) LIKE 'DESC%' THEN 'DESC' ELSE 'ASC' END);
    RETURN NEXT c;
END $$;

CREATE OR REPLACE FUNCTION stp_GetGroupData(vGroupId varchar, vLoggedOnUser varchar) RETURNS SETOF SecurityGroups
LANGUAGE sql AS $$ SELECT * FROM SecurityGroups WHERE GroupID::varchar = vGroupId; $$;

CREATE OR REPLACE FUNCTION stp_GetGroupMembers(vGroupID varchar, vSortBy varchar, vSortDirection varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c refcursor := 'members';
BEGIN
    OPEN c FOR EXECUTE format('SELECT u.UserName AS "UserName", a.FirstName AS "FirstName", a.LastName AS "LastName",
            a.Email AS "Email", u.UserType AS "UserType"
        FROM Users u JOIN AddressBook a ON a.UserId = u.UserId WHERE u.GroupID::varchar = %L ORDER BY %I %s',
        vGroupID, coalesce(nullif(vSortBy, ''), 'UserName'), CASE WHEN upper(vSortDirection) LIKE 'DESC%' THEN 'DESC' ELSE 'ASC' END);
    RETURN NEXT c;
END $$;

-- Takes a user out of its group.
CREATE OR REPLACE FUNCTION stp_DeleteGroupMember(vUserName varchar, vLoginName varchar)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Users SET GroupID = NULL WHERE UserName = vUserName;
    PERFORM audit_log(vLoginName, 'Groups', 'User ' || vUserName || ' taken out of its group');
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- Deletes the group or the price zone with this id (they share one sequence).
CREATE OR REPLACE FUNCTION stp_DeleteGroup(vGroupID varchar, vLoginName varchar)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
DECLARE n integer; m integer;
BEGIN
    DELETE FROM SecurityGroups WHERE GroupID::varchar = vGroupID AND GroupID <> 1;
    GET DIAGNOSTICS n = ROW_COUNT;
    DELETE FROM PriceZones WHERE ID::varchar = vGroupID;
    GET DIAGNOSTICS m = ROW_COUNT;
    PERFORM audit_log(vLoginName, 'Groups', CASE WHEN m > 0 THEN 'Price zone ' ELSE 'Group ' END || vGroupID || ' deleted');
    RETURN QUERY SELECT n + m;
END $$;

-- Without the licensed group feature only the administrators' group stays.
CREATE OR REPLACE FUNCTION stp_DeleteGroupForLicense() RETURNS void
LANGUAGE sql AS $$ DELETE FROM SecurityGroups WHERE GroupID <> 1; $$;

-- 1 when the group has members, else 0.
CREATE OR REPLACE FUNCTION stp_CheckGroup(vGroupID varchar, OUT iResult integer)
LANGUAGE sql AS $$ SELECT CASE WHEN EXISTS (SELECT 1 FROM Users WHERE GroupID::varchar = vGroupID) THEN 1 ELSE 0 END; $$;
-- 1 when the user exists, else 0.
CREATE OR REPLACE FUNCTION stp_Checkusers(UserID varchar, OUT iResult integer)
LANGUAGE sql AS $$ SELECT CASE WHEN EXISTS (SELECT 1 FROM Users WHERE lower(UserName) = lower(stp_Checkusers.UserID)) THEN 1 ELSE 0 END; $$;
CREATE OR REPLACE FUNCTION stp_CheckusersToEdit(vUserName varchar, OUT iResult integer)
LANGUAGE sql AS $$ SELECT CASE WHEN EXISTS (SELECT 1 FROM Users WHERE lower(UserName) = lower(vUserName)) THEN 1 ELSE 0 END; $$;

CREATE OR REPLACE FUNCTION stp_GetAddbookUserDetails(UserID varchar) RETURNS SETOF AddressBook
LANGUAGE sql AS $$ SELECT * FROM AddressBook a WHERE a.UserId::varchar = stp_GetAddbookUserDetails.UserID; $$;

CREATE OR REPLACE FUNCTION stp_GetSiteDataForGroup() RETURNS TABLE ("SiteId" integer, "Name" varchar, "ShortName" varchar)
LANGUAGE sql AS $$ SELECT SiteId, Name, ShortName FROM Site ORDER BY SiteId; $$;

-- Site zones and price zones saved with their sites (comma-separated) while the zone's time stamp is
-- still inChgTimeStamp: the zone's id, or 0 when the name is taken or the zone changed meanwhile.
CREATE OR REPLACE FUNCTION save_zone(vTable text, vName varchar, vUserName varchar, vSites varchar, vZoneId varchar, vStamp bigint)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE id integer := nullif(nullif(vZoneId, ''), '0')::integer; stamp bigint; taken boolean;
BEGIN
    EXECUTE format('SELECT EXISTS (SELECT 1 FROM %I WHERE lower(ZoneName) = lower(%L) AND ID IS DISTINCT FROM %L::integer)',
        vTable, vName, id) INTO taken;
    IF taken THEN
        RETURN 0;
    END IF;
    IF id IS NULL THEN
        EXECUTE format('INSERT INTO %I (ZoneName) VALUES (%L) RETURNING ID', vTable, vName) INTO id;
    ELSE
        EXECUTE format('SELECT TimeStamp FROM %I WHERE ID = %L', vTable, id) INTO stamp;
        IF stamp IS NULL OR (coalesce(vStamp, 0) <> 0 AND stamp <> vStamp) THEN
            RETURN 0;
        END IF;
    END IF;
    EXECUTE format('UPDATE %I SET ZoneName = %L, Sites = %L, TimeStamp = TimeStamp + %s WHERE ID = %L', vTable, vName,
        coalesce(vSites, ''), CASE WHEN stamp IS NULL THEN 0 ELSE 1 END, id);
    PERFORM audit_log(vUserName, 'Zones', 'Zone ' || vName || ' saved');
    RETURN id;
END $$;

CREATE OR REPLACE FUNCTION stp_SaveSiteZones(vGroupName varchar, vUserName varchar, vSiteID varchar, vGroupID varchar,
    inChgTimeStamp bigint, OUT return_value integer)
LANGUAGE sql AS $$ SELECT save_zone('sitezones', vGroupName, vUserName, vSiteID, vGroupID, inChgTimeStamp); $$;
CREATE OR REPLACE FUNCTION stp_SavePriceZones(vGroupName varchar, vUserName varchar, vSiteID varchar, vGroupID varchar,
    inChgTimeStamp bigint, OUT return_value integer)
LANGUAGE sql AS $$ SELECT save_zone('pricezones', vGroupName, vUserName, vSiteID, vGroupID, inChgTimeStamp); $$;

CREATE OR REPLACE FUNCTION stp_GetSiteZoneData(vGroupId varchar) RETURNS SETOF SiteZones
LANGUAGE sql AS $$ SELECT * FROM SiteZones WHERE coalesce(vGroupId, '') IN ('', '0', '1') OR ID::varchar = vGroupId ORDER BY ZoneName; $$;
CREATE OR REPLACE FUNCTION stp_GetPriceZoneData(vGroupId varchar) RETURNS SETOF PriceZones
LANGUAGE sql AS $$ SELECT * FROM PriceZones WHERE coalesce(vGroupId, '') IN ('', '0', '1') OR ID::varchar = vGroupId ORDER BY ZoneName; $$;

-- The price zones.
CREATE OR REPLACE FUNCTION stp_GetPriceGroup(vSortBy varchar, vSortDirection varchar, vGroupID varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c refcursor := 'zones';
BEGIN
    OPEN c FOR EXECUTE format('SELECT ID AS "ID", ZoneName AS "ZoneName", Sites AS "Sites", Prices AS "Prices",
            PendingChanges AS "PendingChanges", TimeStamp AS "TimeStamp" FROM PriceZones ORDER BY %I %s',
        coalesce(nullif(vSortBy, ''), 'ZoneName'), CASE WHEN upper(vSortDirection) LIKE 'DESC%' THEN 'DESC' ELSE 'ASC' END);
    RETURN NEXT c;
END $$;

-- The sites of a price zone.
CREATE OR REPLACE FUNCTION stp_GetPriceZoneMembers(vGroupID varchar, vSortBy varchar, vSortDirection varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c refcursor := 'members';
BEGIN
    OPEN c FOR EXECUTE format('SELECT s.SiteId AS "SiteId", s.Name AS "Name", s.ShortName AS "ShortName"
        FROM PriceZones z JOIN Site s ON s.SiteId::varchar = ANY (string_to_array(z.Sites, %L)) WHERE z.ID::varchar = %L
        ORDER BY %I %s', ',', vGroupID, coalesce(nullif(vSortBy, ''), 'SiteId'),
        CASE WHEN upper(vSortDirection) LIKE 'DESC%' THEN 'DESC' ELSE 'ASC' END);
    RETURN NEXT c;
END $$;

-- The sites a price zone can take: those in no price zone, and (when editing) the zone's own.
CREATE OR REPLACE FUNCTION stp_GetPriceDataForGroup(sOPMode varchar, vGroupId varchar)
RETURNS TABLE ("SiteId" integer, "Name" varchar, "InZone" boolean) LANGUAGE sql AS $$
    SELECT s.SiteId, s.Name, EXISTS (SELECT 1 FROM PriceZones z WHERE z.ID::varchar = vGroupId AND s.SiteId::varchar = ANY (string_to_array(z.Sites, ',')))
    FROM Site s
    WHERE NOT EXISTS (SELECT 1 FROM PriceZones z WHERE z.ID::varchar IS DISTINCT FROM vGroupId AND s.SiteId::varchar = ANY (string_to_array(z.Sites, ',')))
        AND (upper(coalesce(sOPMode, '')) <> 'INSERT' OR NOT EXISTS (SELECT 1 FROM PriceZones z WHERE s.SiteId::varchar = ANY (string_to_array(z.Sites, ','))))
    ORDER BY s.SiteId;
$$;

-- Takes sites (comma-separated) out of a price zone: '1', or '0' when the zone is unknown.
CREATE OR REPLACE FUNCTION stp_DeleteZoneMember(vSiteIds varchar, vZoneId varchar, vLoginName varchar, vGroupID varchar,
    OUT vReturnValue varchar)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE PriceZones SET Sites = coalesce((SELECT string_agg(x, ',') FROM unnest(string_to_array(Sites, ',')) x
                                            WHERE NOT x = ANY (string_to_array(vSiteIds, ','))), ''), TimeStamp = TimeStamp + 1
    WHERE ID::varchar = vZoneId;
    vReturnValue := CASE WHEN FOUND THEN '1' ELSE '0' END;
    PERFORM audit_log(vLoginName, 'Price Zones', 'Sites ' || vSiteIds || ' taken out of price zone ' || vZoneId);
END $$;

-- The prices of a price zone, marked as still to be sent to its sites (bflag) or not. When a price is
-- marked changed ("T"), the zone's sites' price state becomes CHANGED, which the scheduled reprice sends.
CREATE OR REPLACE FUNCTION stp_updatePriceZone(vPrice varchar, bflag boolean, vZoneId varchar, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE PriceZones SET Prices = vPrice, PendingChanges = coalesce(bflag, false) WHERE ID::varchar = vZoneId;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
    INSERT INTO SitePollLog (SiteId, Process, Reprice)
    SELECT s::integer, 'Reprice', 'CHANGED' FROM PriceZones z, unnest(string_to_array(z.Sites, ',')) s
    WHERE z.ID::varchar = vZoneId AND s <> '' AND vPrice ~ 'T(,|$)';
END $$;

CREATE OR REPLACE FUNCTION STP_CLEARPRICEZONEPENDINGCHANGES(ID varchar, OUT return_value integer)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE PriceZones z SET PendingChanges = false WHERE z.ID::varchar = STP_CLEARPRICEZONEPENDINGCHANGES.ID;
    return_value := CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- A price zone with its prices, and the products they are for.
CREATE OR REPLACE FUNCTION STP_LoadPriceZoneConfigurationSetup(vZoneId varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE z refcursor := 'zone'; p refcursor := 'products';
BEGIN
    OPEN z FOR SELECT * FROM PriceZones WHERE ID::varchar = vZoneId; RETURN NEXT z;
    OPEN p FOR SELECT * FROM stp_GetProducts(); RETURN NEXT p;
END $$;

-- 1 when the price zone still has prices to be sent to its sites, else 0.
CREATE OR REPLACE FUNCTION stp_CheckPriceZone(vGroupID varchar, OUT iResult integer)
LANGUAGE sql AS $$ SELECT coalesce((SELECT PendingChanges::integer FROM PriceZones WHERE ID::varchar = vGroupID), 0); $$;

-- Scheduled events: vType / ScheduleType ATG for the tank gauges (TGEvent_Master), anything else for the
-- site controllers (Event_Master).
CREATE OR REPLACE FUNCTION event_table(vType varchar) RETURNS text
LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN upper(coalesce(vType, '')) = 'ATG' THEN 'tgevent_master' ELSE 'event_master' END; $$;

-- Adds an event (sOPMode Insert; PollId comes back as its id) or changes event PollId while its time
-- stamp is still inChgTimeStamp. The return status is the event's new time stamp, 0 when the name is
-- taken or the event changed meanwhile.
CREATE OR REPLACE FUNCTION stp_SaveScheduledEvents(Name varchar, EvPath varchar, Enable boolean, retries smallint,
    Linkprevious integer, LinkNext integer, lastResult varchar, aftersuccess boolean, "execute" integer, exeInterval varchar,
    StartDate timestamp, EndDate timestamp, repeat boolean, type text, parameter text, option text, lastUpdate text,
    "desc" text, pollAftersitectrler boolean, exedate timestamp, Siteid varchar, UserName varchar, ScheduleType varchar,
    IsNew varchar, inChgTimeStamp bigint, INOUT PollId integer, PolledData boolean, CardUpdate boolean, PollTank boolean,
    sOPMode varchar, Reportparametres varchar, Emailid varchar, IsMail boolean, IsPrint boolean, OUT return_value integer)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE t text := event_table(ScheduleType); stamp bigint; taken boolean;
BEGIN
    IF upper(coalesce(sOPMode, '')) = 'INSERT' OR coalesce(PollId, 0) = 0 THEN
        EXECUTE format('SELECT EXISTS (SELECT 1 FROM %I WHERE lower(Name) = lower(%L))', t, Name) INTO taken;
        IF taken THEN
            return_value := 0;
            RETURN;
        END IF;
        EXECUTE format('INSERT INTO %I (Name) VALUES (%L) RETURNING Poll_Id', t, Name) INTO PollId;
    ELSE
        EXECUTE format('SELECT TimeStamp FROM %I WHERE Poll_Id = %s', t, PollId) INTO stamp;
        IF stamp IS NULL OR (coalesce(inChgTimeStamp, 0) <> 0 AND stamp <> inChgTimeStamp) THEN
            return_value := 0;
            RETURN;
        END IF;
    END IF;
    EXECUTE format('UPDATE %I SET Name = $1, EvPath = $2, Enable = coalesce($3, true), Retries = coalesce($4, 0),
            LinkPrevious = coalesce($5, 0), LinkNext = coalesce($6, 0), LastResult = $7, AfterSuccess = coalesce($8, false),
            Execute = $9, ExeInterval = $10, StartDate = $11, EndDate = $12, Repeat = $13, Type = $14, Parameter = $15,
            Options = $16, LastUpdate = $17, Description = $18, PollAfterSiteCtrler = $19, ExeDate = $20, SiteId = $21,
            UserName = $22, ScheduleType = $23, PolledData = coalesce($24, false), CardUpdate = coalesce($25, false),
            PollTank = coalesce($26, false), ReportParameters = $27, EmailId = $28, IsMail = coalesce($29, false),
            IsPrint = coalesce($30, false), TimeStamp = TimeStamp + $31 WHERE Poll_Id = $32 RETURNING TimeStamp', t)
    INTO return_value
    USING Name, EvPath, Enable, retries, Linkprevious, LinkNext, lastResult, aftersuccess, "execute", exeInterval, StartDate,
        EndDate, repeat, type, parameter, option, lastUpdate, "desc", pollAftersitectrler, exedate, Siteid, UserName,
        ScheduleType, PolledData, CardUpdate, PollTank, Reportparametres, Emailid, IsMail, IsPrint,
        CASE WHEN stamp IS NULL THEN 0 ELSE 1 END, PollId;
    PERFORM audit_log(UserName, 'Scheduler', 'Event ' || Name || CASE WHEN stamp IS NULL THEN ' added' ELSE ' updated' END);
END $$;

-- One page of the events of a kind.
CREATE OR REPLACE FUNCTION stp_LoadSchedulerEvents(vType varchar, vGroupId varchar, vSortBy varchar, vSortDirection varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT Poll_Id AS poll_id, Name AS name, Type AS type, Enable AS enable, SiteId AS siteid,
            ExeDate AS exedate, ExeInterval AS exeinterval, LastResult AS lastresult, UserName AS username, TimeStamp AS timestamp
        FROM %I', event_table(vType)), coalesce(nullif(vSortBy, ''), 'name'), vSortDirection, Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_LoadSchedulerEvents(vType varchar, vGroupId varchar, vSortBy varchar, vSortDirection varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_LoadSchedulerEvents(vType, vGroupId, vSortBy, vSortDirection, Start_Record, End_Record); $$;

-- An event to edit.
CREATE OR REPLACE FUNCTION stp_LoadExistingEventData(vType varchar, iPollID integer)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c refcursor := 'event';
BEGIN
    OPEN c FOR EXECUTE format('SELECT * FROM %I WHERE Poll_Id = %s', event_table(vType), iPollID);
    RETURN NEXT c;
END $$;

-- The sites an event of a kind can run at, and whether event iPollID runs at each.
CREATE OR REPLACE FUNCTION stp_LoadSchedulerConfiguration(vType varchar, vGroupID varchar, iPollID bigint, vSortBy varchar,
    vSortDirection varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c refcursor := 'sites'; sites text;
BEGIN
    EXECUTE format('SELECT SiteId FROM %I WHERE Poll_Id = %s', event_table(vType), coalesce(iPollID, 0)) INTO sites;
    OPEN c FOR EXECUTE format('SELECT "SiteId", "Name", "SiteId"::varchar = ANY (string_to_array(%L, %L)) AS "Selected"
        FROM stp_GetSitesForScheduler(%L, %L) ORDER BY %I %s', coalesce(sites, ''), ',', vType, vGroupID,
        coalesce(nullif(vSortBy, ''), 'SiteId'), CASE WHEN upper(vSortDirection) LIKE 'DESC%' THEN 'DESC' ELSE 'ASC' END);
    RETURN NEXT c;
END $$;

-- iResult: 1 when the event exists, else 0.
CREATE OR REPLACE FUNCTION stp_CheckEvents(vScheduleType varchar, vPollID varchar, OUT iResult integer)
LANGUAGE plpgsql AS $$
BEGIN
    EXECUTE format('SELECT count(*)::integer FROM %I WHERE Poll_Id::varchar = %L', event_table(vScheduleType), vPollID) INTO iResult;
END $$;

CREATE OR REPLACE FUNCTION stp_DeleteScheduledEvent(vType varchar, iPollID integer, userName varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    EXECUTE format('DELETE FROM %I WHERE Poll_Id = %s', event_table(vType), iPollID);
    PERFORM audit_log(userName, 'Scheduler', 'Event ' || iPollID || ' deleted');
END $$;

-- Without a licence no event runs.
CREATE OR REPLACE FUNCTION stp_DisableScheduledEvents() RETURNS void
LANGUAGE sql AS $$ UPDATE Event_Master SET Enable = false; UPDATE TGEvent_Master SET Enable = false; $$;

-- One page of what the scheduler did at a site (all for an empty one), of a kind (FSC or ATG).
CREATE OR REPLACE FUNCTION stp_GetSchedulerStatus(vSiteId varchar, vType varchar, Start_Record integer, End_Record integer,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT l.LogId AS logid, l.PollId AS pollid, l.SiteId AS siteid, s.Name AS sitename,
            l.Process AS process, CASE WHEN l.IsSuccess THEN %L ELSE %L END AS result, l.LogDate AS logdate
        FROM SchedulerLog l LEFT JOIN Site s ON s.SiteId = l.SiteId
        WHERE (%L = %L OR l.SiteId::varchar = %L) AND (%L = %L OR upper(l.Type) = upper(%L))', 'Success', 'Failed',
        coalesce(vSiteId, ''), '', vSiteId, coalesce(vType, ''), '', vType), 'logdate', 'DESC', Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetSchedulerStatus(vSiteId varchar, vType varchar, Start_Record integer, End_Record integer,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_GetSchedulerStatus(vSiteId, vType, Start_Record, End_Record); $$;

-- Clears what the scheduler did at a site (every site for an empty one): the count cleared.
CREATE OR REPLACE FUNCTION stp_ClearSchedulerStatus(vSiteId varchar, vType varchar, vUserName varchar DEFAULT NULL,
    OUT return_value integer)
LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM SchedulerLog WHERE (coalesce(vSiteId, '') = '' OR SiteId::varchar = vSiteId)
        AND (coalesce(vType, '') = '' OR upper(Type) = upper(vType));
    GET DIAGNOSTICS return_value = ROW_COUNT;
    PERFORM audit_log(vUserName, 'Scheduler', 'Scheduler status cleared');
END $$;

-- Deletes the audit trail between two dates (either may be empty): the count deleted.
CREATE OR REPLACE FUNCTION stp_DeleteAuditTrailEvents(vStartDate varchar, vEndDate varchar, OUT return_value integer)
LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM AuditTrail WHERE (coalesce(vStartDate, '') = '' OR EventDate >= vStartDate::timestamp)
        AND (coalesce(vEndDate, '') = '' OR EventDate < vEndDate::date + 1);
    GET DIAGNOSTICS return_value = ROW_COUNT;
END $$;

-- The error log: written by Error.WriteErrorsToTable, paged newest first by default.
CREATE OR REPLACE FUNCTION stp_SaveErrors(vModuleName varchar, vEventName varchar, vSource varchar, vStackTrace text,
    vUserName varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO ErrorLog (ModuleName, EventName, Source, StackTrace, UserName) VALUES (vModuleName, vEventName, vSource, vStackTrace, vUserName);
$$;

CREATE OR REPLACE FUNCTION stp_RetrieveErrors(vSortBy varchar, vSortDirection varchar, Start_Record integer, End_Record integer,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open('SELECT ErrorId AS errorid, ErrorDate AS errordate, ModuleName AS modulename, EventName AS eventname,
            Source AS source, StackTrace AS stacktrace, UserName AS username FROM ErrorLog',
        coalesce(nullif(vSortBy, ''), 'errordate'), coalesce(nullif(vSortDirection, ''), 'DESC'), Start_Record, End_Record);
$$;

-- MPG recalculation over the transactions between two dates (all when bAll; without dates or bAll, as
-- the service engine asks after a scheduled job, those polled since the last calculation): iReturn 1
-- when done.
CREATE OR REPLACE FUNCTION stp_MPGCalculation(bCalculateOption boolean, bAll boolean, dStartDate timestamp, dEndDate timestamp,
    OUT iReturn integer)
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO MPGCalcStatus (StartDate, EndDate, AllCards, Transactions, Status)
    SELECT dStartDate, dEndDate, bAll, count(*), 'Completed' FROM Transactions
    WHERE coalesce(bAll, false) OR TransDate BETWEEN dStartDate::date AND dEndDate::date
        OR (bAll IS NULL AND dStartDate IS NULL AND dEndDate IS NULL
            AND PollDate > coalesce((SELECT max(CalculatedAt) FROM MPGCalcStatus), '-infinity'));
    iReturn := 1;
END $$;

CREATE OR REPLACE FUNCTION stp_GetMPGCalcStatus() RETURNS SETOF MPGCalcStatus
LANGUAGE sql AS $$ SELECT * FROM MPGCalcStatus ORDER BY CalcId DESC; $$;
CREATE OR REPLACE FUNCTION STP_DELETE_MPGSTATUS(OUT rows_affected integer)
LANGUAGE plpgsql AS $$ BEGIN DELETE FROM MPGCalcStatus; GET DIAGNOSTICS rows_affected = ROW_COUNT; END $$;

-- Report data: the tanks and pumps of the sites in a range, and the transactions of cards (here
-- sites) in a range between two times.
CREATE OR REPLACE FUNCTION stp_rpt_Tanksand_Pumps(rptId varchar, startSiteId varchar, endSiteId varchar, startDate varchar,
    endDate varchar, GroupId varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE t refcursor := 'tanks'; p refcursor := 'pumps';
BEGIN
    OPEN t FOR SELECT * FROM SiteTanks k WHERE k.SiteId BETWEEN coalesce(nullif(startSiteId, ''), '0')::integer
        AND coalesce(nullif(endSiteId, ''), '999')::integer
        AND in_group(stp_rpt_Tanksand_Pumps.GroupId, (SELECT s.GroupID FROM Site s WHERE s.SiteId = k.SiteId)) ORDER BY k.SiteId, k.TankId;
    RETURN NEXT t;
    OPEN p FOR SELECT * FROM SitePumps k WHERE k.SiteId BETWEEN coalesce(nullif(startSiteId, ''), '0')::integer
        AND coalesce(nullif(endSiteId, ''), '999')::integer
        AND in_group(stp_rpt_Tanksand_Pumps.GroupId, (SELECT s.GroupID FROM Site s WHERE s.SiteId = k.SiteId)) ORDER BY k.SiteId, k.PumpId;
    RETURN NEXT p;
END $$;

CREATE OR REPLACE FUNCTION stp_rpt_ActDetRptByVehicleCRD(CardNumber1 varchar, CardNumber2 varchar, DateTime1 timestamp,
    DateTime2 timestamp, GroupId varchar)
RETURNS TABLE ("SiteId" integer, "SequenceNumber" varchar, "TransDate" date, "Record" varchar) LANGUAGE sql AS $$
    SELECT SiteId, SequenceNumber, TransDate, Record FROM Transactions
    WHERE SiteId BETWEEN coalesce(nullif(CardNumber1, ''), '0')::integer AND coalesce(nullif(CardNumber2, ''), '999')::integer
        AND TransDate BETWEEN DateTime1::date AND DateTime2::date
        AND in_group(stp_rpt_ActDetRptByVehicleCRD.GroupId, (SELECT s.GroupID FROM Site s WHERE s.SiteId = Transactions.SiteId))
    ORDER BY SiteId, TransDate, SequenceNumber;
$$;

-- Licence activation: the values come encrypted by the licence-encryption library and are stored as
-- they come; nothing here decides whether a licence is valid.
CREATE OR REPLACE FUNCTION stp_SaveInformation(vLVersion varchar, vGroup varchar, vSites varchar, vLType varchar, PSQL_CUD uuid,
    Company varchar, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE SystemSettings s SET PSQL_PLV = vLVersion, PSQL_PG = vGroup, PSQL_PNS = vSites, PSQL_LT = vLType,
        PSQL_CUD = stp_SaveInformation.PSQL_CUD, CompanyName = Company, PSQL_ACT = localtimestamp(0);
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;

CREATE OR REPLACE FUNCTION stp_SaveOfflineInformation(vLVersion varchar, vGroup varchar, vSites varchar, vLType varchar,
    PSQL_CUD uuid, Company varchar, vSerialNo varchar, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    rows_affected := stp_SaveInformation(vLVersion, vGroup, vSites, vLType, PSQL_CUD, Company);
    UPDATE SystemSettings SET PSQL_PLS = vSerialNo;
END $$;

CREATE OR REPLACE FUNCTION stp_PLite_SaveInformation(vLVersion varchar, vGroup varchar, vSites varchar, vLType varchar,
    PSQL_CUD uuid, Company varchar, vSerialNo varchar, vIsTechSupport integer, vIsSupportMaintenance integer,
    vTS_StartDate timestamp, vTS_Enddate timestamp, vSM_StartDate timestamp, vSM_Enddate timestamp, vActivationDate timestamp,
    OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    rows_affected := stp_SaveOfflineInformation(vLVersion, vGroup, vSites, vLType, PSQL_CUD, Company, vSerialNo);
    UPDATE SystemSettings SET PSQL_TSSTDate = CASE WHEN vIsTechSupport = 1 THEN vTS_StartDate END,
        PSQL_TSEXP = CASE WHEN vIsTechSupport = 1 THEN vTS_Enddate END,
        PSQL_SMSTDate = CASE WHEN vIsSupportMaintenance = 1 THEN vSM_StartDate END,
        PSQL_SMEXP = CASE WHEN vIsSupportMaintenance = 1 THEN vSM_Enddate END,
        PSQL_ACT = coalesce(vActivationDate, PSQL_ACT);
END $$;

CREATE OR REPLACE FUNCTION stp_LoadCustomerInformation()
RETURNS TABLE ("PSQL_CUD" uuid, "CompanyName" varchar, "PSQL_PLS" varchar, "PSQL_ACT" timestamp) LANGUAGE sql AS $$
    SELECT PSQL_CUD, CompanyName, PSQL_PLS, PSQL_ACT FROM SystemSettings LIMIT 1;
$$;

CREATE OR REPLACE FUNCTION STP_GETLICENSETYPE() RETURNS TABLE ("PSQL_LT" varchar)
LANGUAGE sql AS $$ SELECT PSQL_LT FROM SystemSettings LIMIT 1; $$;

-- Scheduled events as Site, Tanks and Pumps read and change them.
CREATE OR REPLACE FUNCTION stp_GetEventMaster() RETURNS SETOF Event_Master
LANGUAGE sql AS $$ SELECT * FROM Event_Master ORDER BY Poll_Id; $$;
CREATE OR REPLACE FUNCTION Ous_EventData() RETURNS SETOF Event_Master
LANGUAGE sql AS $$ SELECT * FROM Event_Master WHERE Enable ORDER BY ExeDate; $$;
CREATE OR REPLACE FUNCTION stp_PollId() RETURNS TABLE ("Poll_Id" integer, "Name" varchar)
LANGUAGE sql AS $$ SELECT Poll_Id, Name FROM Event_Master ORDER BY Poll_Id; $$;
-- The events of a kind (Type; all for an empty one) of the tank gauges.
CREATE OR REPLACE FUNCTION stp_GetATGEventData(vType varchar) RETURNS SETOF TGEvent_Master
LANGUAGE sql AS $$ SELECT * FROM TGEvent_Master WHERE coalesce(vType, '') IN ('', Type) ORDER BY Poll_Id; $$;

-- Deletes an event (the id comes by position).
CREATE OR REPLACE FUNCTION stp_DeleteEvent_Master(iPollId integer) RETURNS TABLE ("Result" integer)
LANGUAGE sql AS $$ DELETE FROM Event_Master WHERE Poll_Id = iPollId RETURNING 1; $$;
CREATE OR REPLACE FUNCTION stp_DeleteATGEvent_Master(iPollId integer) RETURNS TABLE ("Result" integer)
LANGUAGE sql AS $$ DELETE FROM TGEvent_Master WHERE Poll_Id = iPollId RETURNING 1; $$;

-- Turns an event on or off (values by position).
CREATE OR REPLACE FUNCTION Ous_EventUpdate(iPollId integer, bEnable boolean) RETURNS TABLE ("Result" integer)
LANGUAGE sql AS $$ UPDATE Event_Master SET Enable = bEnable, TimeStamp = TimeStamp + 1 WHERE Poll_Id = iPollId RETURNING 1; $$;
CREATE OR REPLACE FUNCTION stp_ATGUpdateScheduler(iPollId integer, bEnable boolean) RETURNS TABLE ("Result" integer)
LANGUAGE sql AS $$ UPDATE TGEvent_Master SET Enable = bEnable, TimeStamp = TimeStamp + 1 WHERE Poll_Id = iPollId RETURNING 1; $$;

-- Takes the sites that no longer exist out of the events.
CREATE OR REPLACE FUNCTION stp_DeletePollSite() RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE Event_Master e SET SiteId = (SELECT string_agg(x, ',') FROM unnest(string_to_array(e.SiteId, ',')) x
                                        WHERE EXISTS (SELECT 1 FROM Site s WHERE s.SiteId::varchar = x))
    WHERE EXISTS (SELECT 1 FROM unnest(string_to_array(e.SiteId, ',')) x WHERE NOT EXISTS (SELECT 1 FROM Site s WHERE s.SiteId::varchar = x));
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT n;
END $$;
