-- Procedures that Com calls (site communication settings).

-- A site's connection settings, replacing those it has (stp_Site writes a row with every site).
CREATE OR REPLACE FUNCTION stp_InsertSiteConnectInfo(
    SiteId varchar, Baud varchar, Parity varchar, Length varchar, StopBits varchar, ipaddress varchar,
    Port varchar, modemname varchar, SitePhone varchar, PreDialStr varchar, PostDialStr varchar,
    LoginName varchar, Password1 varchar, Password2 varchar, InactiveTimeout varchar, PDQLocation varchar,
    comport varchar, defaultConn varchar, phoneport integer, UserName varchar, ModemInitString varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO SiteConnectInfo (SiteId, Baud, Parity, Length, StopBits, ipaddress, Port, ModemName, SitePhone,
        PreDialStr, PostDialStr, LoginName, PassWord1, PassWord2, InactiveTimeout, PDQLocation, comport,
        DefaultConn, phoneport, UserName, ModemInitString)
    VALUES (SiteId::integer, Baud, Parity, Length, StopBits, ipaddress, Port, modemname, SitePhone,
        PreDialStr, PostDialStr, LoginName, Password1, Password2, InactiveTimeout, PDQLocation, comport,
        defaultConn, phoneport, UserName, ModemInitString)
    ON CONFLICT (SiteId) DO UPDATE SET Baud = EXCLUDED.Baud, Parity = EXCLUDED.Parity, Length = EXCLUDED.Length,
        StopBits = EXCLUDED.StopBits, ipaddress = EXCLUDED.ipaddress, Port = EXCLUDED.Port, ModemName = EXCLUDED.ModemName,
        SitePhone = EXCLUDED.SitePhone, PreDialStr = EXCLUDED.PreDialStr, PostDialStr = EXCLUDED.PostDialStr,
        LoginName = EXCLUDED.LoginName, PassWord1 = EXCLUDED.PassWord1, PassWord2 = EXCLUDED.PassWord2,
        InactiveTimeout = EXCLUDED.InactiveTimeout, PDQLocation = EXCLUDED.PDQLocation, comport = EXCLUDED.comport,
        DefaultConn = EXCLUDED.DefaultConn, phoneport = EXCLUDED.phoneport, UserName = EXCLUDED.UserName,
        ModemInitString = EXCLUDED.ModemInitString;
$$;

-- The site's connection settings row, if the site already has one.
CREATE OR REPLACE FUNCTION stp_CheckForSiteConnectInfoIdDup(SiteId varchar)
RETURNS TABLE ("SiteId" integer) LANGUAGE sql AS $$
    SELECT c.SiteId FROM SiteConnectInfo c WHERE c.SiteId = stp_CheckForSiteConnectInfoIdDup.SiteId::integer;
$$;

-- Every site's connection settings with the site's name.
CREATE OR REPLACE FUNCTION stp_AllComDatas()
RETURNS TABLE ("SiteId" integer, "Name" varchar, "DefaultConn" varchar, "comport" varchar, "Baud" varchar,
    "Parity" varchar, "Length" varchar, "StopBits" varchar, "ipaddress" varchar, "Port" varchar, "SitePhone" varchar,
    "ModemName" varchar, "phoneport" varchar)
LANGUAGE sql AS $$
    SELECT c.SiteId, s.Name, c.DefaultConn, c.comport, c.Baud, c.Parity, c.Length, c.StopBits, c.ipaddress, c.Port,
        c.SitePhone, c.ModemName, c.phoneport
    FROM SiteConnectInfo c JOIN Site s ON s.SiteId = c.SiteId ORDER BY c.SiteId;
$$;

-- One site's connection settings.
CREATE OR REPLACE FUNCTION stp_specComDatas(SiteId varchar)
RETURNS SETOF SiteConnectInfo LANGUAGE sql AS $$
    SELECT * FROM SiteConnectInfo c WHERE c.SiteId = stp_specComDatas.SiteId::integer;
$$;

-- A site's serial port settings (values by position): Result 1, or 0 when the site has no settings.
CREATE OR REPLACE FUNCTION stp_UpdateCominfo(SiteId varchar, comport varchar, Baud varchar, Parity varchar,
    Length varchar, StopBits varchar)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE SiteConnectInfo c SET comport = comport, Baud = Baud, Parity = Parity, Length = Length, StopBits = StopBits
    WHERE c.SiteId = SiteId::integer;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- All of a site's connection settings, in stp_InsertSiteConnectInfo's order: Result 1, or 0 when the
-- site has none.
CREATE OR REPLACE FUNCTION stp_UpdateSiteConnectInfo(
    SiteId varchar, Baud varchar, Parity varchar, Length varchar, StopBits varchar, ipaddress varchar,
    Port varchar, modemname varchar, SitePhone varchar, PreDialStr varchar, PostDialStr varchar,
    LoginName varchar, Password1 varchar, Password2 varchar, InactiveTimeout varchar, PDQLocation varchar,
    comport varchar, defaultConn varchar, phoneport integer, UserName varchar, ModemInitString varchar)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE SiteConnectInfo c SET Baud = Baud, Parity = Parity, Length = Length, StopBits = StopBits, ipaddress = ipaddress,
        Port = Port, ModemName = modemname, SitePhone = SitePhone, PreDialStr = PreDialStr, PostDialStr = PostDialStr,
        LoginName = LoginName, PassWord1 = Password1, PassWord2 = Password2, InactiveTimeout = InactiveTimeout,
        PDQLocation = PDQLocation, comport = comport, DefaultConn = defaultConn, phoneport = phoneport, UserName = UserName,
        ModemInitString = ModemInitString
    WHERE c.SiteId = SiteId::integer;
    IF FOUND THEN
        PERFORM audit_log(UserName, 'Site', 'Connection settings of site ' || SiteId || ' updated');
    END IF;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- A user's request to cancel a site's running communication; the return status is the request's id.
CREATE OR REPLACE FUNCTION stp_CancellingThread(vSiteId varchar, vUserId varchar, vAction varchar, vStatus integer,
    OUT return_value integer)
LANGUAGE sql AS $$
    INSERT INTO CancelRequests (SiteId, UserId, Action, Status) VALUES (vSiteId::integer, vUserId, vAction, vStatus)
    RETURNING CancelId;
$$;

-- A user's request to cancel a manual poll; the return status is the request's id, or 0 when the poll
-- is unknown.
CREATE OR REPLACE FUNCTION stp_CancellingThreadForManualRequest(vPollID varchar, vUserId varchar, OUT return_value integer)
LANGUAGE sql AS $$
    WITH i AS (INSERT INTO CancelRequests (SiteId, PollId, UserId, Action)
        SELECT r.SiteId, r.RequestId, vUserId, 'Poll' FROM PollRequest r WHERE r.RequestId = vPollID::integer
        RETURNING CancelId)
    SELECT coalesce((SELECT CancelId FROM i), 0);
$$;

CREATE OR REPLACE FUNCTION stp_GetCardType() RETURNS TABLE ("Code" varchar, "Description" varchar)
LANGUAGE sql AS $$ SELECT Code, Description FROM CardTypes ORDER BY Code; $$;
CREATE OR REPLACE FUNCTION stp_GetPrompts() RETURNS TABLE ("PromptID" varchar, "PromptName" varchar)
LANGUAGE sql AS $$ SELECT PromptID, PromptName FROM Prompts ORDER BY PromptID; $$;
CREATE OR REPLACE FUNCTION stp_VerifyPrompts() RETURNS TABLE ("PromptID" varchar, "PromptName" varchar)
LANGUAGE sql AS $$ SELECT PromptID, PromptName FROM Prompts ORDER BY PromptName; $$;
CREATE OR REPLACE FUNCTION stp_AllPromptsDatas() RETURNS SETOF Prompts
LANGUAGE sql AS $$ SELECT * FROM Prompts ORDER BY PromptID; $$;

-- A security group's row.
CREATE OR REPLACE FUNCTION stp_GroupTypes(iGroupId integer) RETURNS SETOF SecurityGroups
LANGUAGE sql AS $$ SELECT * FROM SecurityGroups WHERE GroupID = iGroupId; $$;

-- Searches a module's records for a field's value (vMatch 'Exact' matches the whole value, anything
-- else a part of it; the value 'NULL' finds empty fields), paged by record bounds.
CREATE OR REPLACE FUNCTION stp_PhoenixSearch(vModuleName varchar, vFieldName varchar, vValue varchar, vMatch varchar,
    vGroupId varchar, Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE plpgsql AS $$
DECLARE
    src text := CASE lower(replace(vModuleName, ' ', ''))
        WHEN 'site' THEN 'site_details()' WHEN 'sites' THEN 'site_details()'
        WHEN 'account' THEN 'Accounts' WHEN 'accounts' THEN 'Accounts' WHEN 'card' THEN 'Cards' WHEN 'cards' THEN 'Cards'
        WHEN 'fuelproviders' THEN 'FuelProviders'
        WHEN 'addressbook' THEN '(SELECT *, trim(coalesce(FirstName, '''') || '' '' || coalesce(LastName, '''')) AS ContName FROM AddressBook) a'
        END;
    col text := quote_ident(lower(trim(vFieldName)));
    -- The group of a site, account or card (its account's); the other modules' rows have none.
    grp text := CASE WHEN lower(vModuleName) LIKE 'site%' OR lower(vModuleName) LIKE 'account%' THEN 'groupid'
        WHEN lower(vModuleName) LIKE 'card%' THEN '(SELECT a.GroupID FROM Accounts a WHERE a.AcctNum = Cards.AcctNum)' END;
BEGIN
    IF src IS NULL THEN
        RAISE EXCEPTION 'Invalid module name %', vModuleName;
    END IF;
    SELECT p.c, p.total INTO c, no_results_total FROM page_open(
        'SELECT * FROM ' || src || ' WHERE ' || CASE
            WHEN vValue = 'NULL' THEN 'coalesce(' || col || '::text, '''') = '''''
            WHEN lower(vMatch) = 'exact' THEN col || '::text ILIKE ' || quote_literal(vValue)
            ELSE col || '::text ILIKE ' || quote_literal('%' || vValue || '%') END
            || CASE WHEN grp IS NULL THEN '' ELSE ' AND in_group(' || quote_nullable(vGroupId) || ', ' || grp || ')' END,
        vFieldName, 'ASC', Start_Record, End_Record) p;
END $$;
