-- Procedures that Cards calls: cards, the sites they are used at, and the card update, resend, backup
-- and restore requests that the service engine carries out.

-- Adds (Mode A, or a new card) or updates (when the time stamp is still inChgTimeStamp) a card. Its
-- sites: every site (AllSites), a site zone's sites (Type Zone, FuelZoneId), or those set through
-- stp_SiteCardRelationship (Type ID). Every site of a changed card is marked to be sent the card. The
-- return status is the card's new time stamp, 0 when the card exists (add) or changed meanwhile.
CREATE OR REPLACE FUNCTION stp_SaveCardInfo(CardNumber varchar, Name varchar, Odometer varchar, StatCode varchar,
    ExpDate timestamp, ShortName varchar, AcctNum varchar, AllowMiscEntry boolean, AllowOdomEntry boolean,
    MonthAlloc varchar, DailyAlloc varchar, ReasonCode varchar, ProdRestrictCode varchar, QtyRestrictCode varchar,
    CardType varchar, Pin varchar, PromptSeq varchar, Verify1LetterCode varchar, Verify1Data varchar,
    Verify2LetterCode varchar, Verify2Data varchar, Verify3LetterCode varchar, Verify3Data varchar, User1 varchar,
    User2 varchar, CKWarningOdom varchar, CKNoFuelOdom varchar, CKMethod varchar, CKDailyLimit varchar,
    CKLowerOdom varchar, CKUpperOdom varchar, Modified boolean, "update" boolean, Memo varchar, SecondLanguage boolean,
    "new" boolean, EstMPG varchar, MPGRange varchar, InvalOnBadPin boolean, UserName varchar, FuelZoneId varchar,
    Mode varchar, LastDate timestamp DEFAULT NULL, Note varchar DEFAULT NULL, IsGlobalCard boolean DEFAULT false,
    inChgTimeStamp bigint DEFAULT 0, IsChipKey boolean DEFAULT false, AllSites boolean DEFAULT false,
    Type varchar DEFAULT NULL, IsExpDate boolean DEFAULT false, OUT return_value integer)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    stamp bigint;
    adding boolean := upper(coalesce(Mode, '')) = 'A';
BEGIN
    SELECT c.TimeStamp INTO stamp FROM Cards c WHERE c.CardNumber = CardNumber;
    IF FOUND AND (adding OR (coalesce(inChgTimeStamp, 0) <> 0 AND stamp <> inChgTimeStamp)) THEN
        return_value := 0;
        RETURN;
    END IF;
    INSERT INTO Cards (CardNumber) VALUES (CardNumber) ON CONFLICT DO NOTHING;
    UPDATE Cards c SET Name = Name, Odometer = Odometer, StatCode = StatCode, ExpDate = ExpDate, ShortName = ShortName,
        AcctNum = nullif(AcctNum, ''), AllowMiscEntry = coalesce(AllowMiscEntry, false),
        AllowOdomEntry = coalesce(AllowOdomEntry, false), MonthAlloc = MonthAlloc, DailyAlloc = DailyAlloc,
        ReasonCode = ReasonCode, ProdRestrictCode = ProdRestrictCode, QtyRestrictCode = QtyRestrictCode, CardType = CardType,
        Pin = Pin, PromptSeq = PromptSeq, Verify1LetterCode = Verify1LetterCode, Verify1Data = Verify1Data,
        Verify2LetterCode = Verify2LetterCode, Verify2Data = Verify2Data, Verify3LetterCode = Verify3LetterCode,
        Verify3Data = Verify3Data, User1 = User1, User2 = User2, CKWarningOdom = CKWarningOdom, CKNoFuelOdom = CKNoFuelOdom,
        CKMethod = CKMethod, CKDailyLimit = CKDailyLimit, CKLowerOdom = CKLowerOdom, CKUpperOdom = CKUpperOdom,
        Modified = NOT adding, Memo = Memo, SecondLanguage = coalesce(SecondLanguage, false), IsNew = stamp IS NULL,
        EstMPG = EstMPG, MPGRange = MPGRange, InvalOnBadPin = coalesce(InvalOnBadPin, false), FuelZoneId = FuelZoneId,
        LastDate = coalesce(LastDate, localtimestamp(0)), Note = Note, IsGlobalCard = coalesce(IsGlobalCard, false),
        IsChipKey = coalesce(IsChipKey, false), AllSites = coalesce(AllSites, false), Type = Type,
        IsExpDate = coalesce(IsExpDate, false), Deleted = false, UpdateFsc = true,
        TimeStamp = CASE WHEN stamp IS NULL THEN 1 ELSE c.TimeStamp + 1 END
    WHERE c.CardNumber = CardNumber
    RETURNING c.TimeStamp INTO return_value;
    IF coalesce(AllSites, false) THEN
        INSERT INTO CardSites (CardNumber, SiteId) SELECT CardNumber, s.SiteId FROM Site s ON CONFLICT DO NOTHING;
    ELSIF lower(coalesce(Type, '')) = 'zone' AND coalesce(FuelZoneId, '0') <> '0' THEN
        INSERT INTO CardSites (CardNumber, SiteId)
        SELECT CardNumber, s.SiteId FROM SiteZones z JOIN Site s ON s.SiteId::varchar = ANY (string_to_array(z.Sites, ','))
        WHERE z.ID::varchar = FuelZoneId ON CONFLICT DO NOTHING;
    END IF;
    UPDATE CardSites cs SET UpdateFsc = true, Deleted = false WHERE cs.CardNumber = CardNumber;
    PERFORM audit_log(UserName, 'Cards', 'Card ' || CardNumber || CASE WHEN stamp IS NULL THEN ' added' ELSE ' updated' END);
END $$;

-- The card import's add: the same as stp_SaveCardInfo.
CREATE OR REPLACE FUNCTION stp_ImportSaveCardInfo(CardNumber varchar, Name varchar, Odometer varchar, StatCode varchar,
    ExpDate timestamp, ShortName varchar, AcctNum varchar, AllowMiscEntry boolean, AllowOdomEntry boolean,
    MonthAlloc varchar, DailyAlloc varchar, ReasonCode varchar, ProdRestrictCode varchar, QtyRestrictCode varchar,
    CardType varchar, Pin varchar, PromptSeq varchar, Verify1LetterCode varchar, Verify1Data varchar,
    Verify2LetterCode varchar, Verify2Data varchar, Verify3LetterCode varchar, Verify3Data varchar, User1 varchar,
    User2 varchar, CKWarningOdom varchar, CKNoFuelOdom varchar, CKMethod varchar, CKDailyLimit varchar,
    CKLowerOdom varchar, CKUpperOdom varchar, Modified boolean, "update" boolean, Memo varchar, SecondLanguage boolean,
    "new" boolean, EstMPG varchar, MPGRange varchar, InvalOnBadPin boolean, UserName varchar, FuelZoneId varchar,
    Mode varchar, LastDate timestamp DEFAULT NULL, Note varchar DEFAULT NULL, IsGlobalCard boolean DEFAULT false,
    inChgTimeStamp bigint DEFAULT 0, IsChipKey boolean DEFAULT false, AllSites boolean DEFAULT false,
    Type varchar DEFAULT NULL, IsExpDate boolean DEFAULT false, OUT return_value integer)
LANGUAGE sql AS $$
    SELECT stp_SaveCardInfo(CardNumber, Name, Odometer, StatCode, ExpDate, ShortName, AcctNum, AllowMiscEntry, AllowOdomEntry,
        MonthAlloc, DailyAlloc, ReasonCode, ProdRestrictCode, QtyRestrictCode, CardType, Pin, PromptSeq, Verify1LetterCode,
        Verify1Data, Verify2LetterCode, Verify2Data, Verify3LetterCode, Verify3Data, User1, User2, CKWarningOdom,
        CKNoFuelOdom, CKMethod, CKDailyLimit, CKLowerOdom, CKUpperOdom, Modified, "update", Memo, SecondLanguage, "new",
        EstMPG, MPGRange, InvalOnBadPin, UserName, FuelZoneId, Mode, LastDate, Note, IsGlobalCard, inChgTimeStamp,
        IsChipKey, AllSites, Type, IsExpDate);
$$;

-- A card with one row per site it is used at.
CREATE OR REPLACE FUNCTION stp_GetCardData(CardId varchar)
RETURNS TABLE ("CardNumber" varchar, "Name" varchar, "AcctNum" varchar, "CardType" varchar, "StatCode" varchar,
    "TimeStamp" bigint, "SiteId" integer)
LANGUAGE sql AS $$
    SELECT c.CardNumber, c.Name, c.AcctNum, c.CardType, c.StatCode, c.TimeStamp, cs.SiteId
    FROM Cards c JOIN CardSites cs ON cs.CardNumber = c.CardNumber AND NOT cs.Deleted
    WHERE c.CardNumber = CardId ORDER BY cs.SiteId;
$$;

-- One page of the cards of an account (all for an empty one) and card type (all for an empty one).
CREATE OR REPLACE FUNCTION stp_AllCardDatas(vGroupId varchar DEFAULT NULL, vAccountNumber varchar DEFAULT NULL,
    vCardType varchar DEFAULT NULL, vSortBy varchar DEFAULT NULL, vSortDirection varchar DEFAULT NULL,
    start_record integer DEFAULT 0, end_record integer DEFAULT 0, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT c.CardNumber AS cardnumber, c.Name AS name, c.AcctNum AS acctnum,
            a.Name AS acctname, c.CardType AS cardtype, c.StatCode AS statcode, c.ShortName AS shortname,
            c.ExpDate AS expdate, c.Modified AS modified, c.TimeStamp AS timestamp
        FROM Cards c LEFT JOIN Accounts a ON a.AcctNum = c.AcctNum
        WHERE NOT c.Deleted AND (%L = %L OR c.AcctNum = %L) AND (%L = %L OR c.CardType = %L) AND in_group(%L, a.GroupID)',
        coalesce(vAccountNumber, ''), '', vAccountNumber, coalesce(vCardType, ''), '', vCardType, vGroupId),
        coalesce(nullif(vSortBy, ''), 'cardnumber'), vSortDirection, start_record, end_record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_AllCardDatas(vGroupId varchar, vAccountNumber varchar, vCardType varchar,
    vSortBy varchar, vSortDirection varchar, start_record integer, end_record integer,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM stp_AllCardDatas(vGroupId, vAccountNumber, vCardType, vSortBy, vSortDirection, start_record, end_record);
$$;

-- Card numbers for the maintenance pages: all cards, cards with their accounts, cards of a type.
CREATE OR REPLACE FUNCTION stp_AllMaintenceCardDatas() RETURNS TABLE ("CardNumber" varchar, "Name" varchar)
LANGUAGE sql AS $$ SELECT CardNumber, Name FROM Cards WHERE NOT Deleted ORDER BY CardNumber; $$;
CREATE OR REPLACE FUNCTION stp_AllCardMainTenDatas() RETURNS TABLE ("CardNumber" varchar, "AcctNum" varchar, "Name" varchar)
LANGUAGE sql AS $$ SELECT CardNumber, AcctNum, Name FROM Cards WHERE NOT Deleted ORDER BY AcctNum, CardNumber; $$;
CREATE OR REPLACE FUNCTION stp_AllCardTypeDatas(vCardType varchar DEFAULT NULL)
RETURNS TABLE ("CardNumber" varchar, "CardType" varchar, "Name" varchar)
LANGUAGE sql AS $$
    SELECT CardNumber, CardType, Name FROM Cards WHERE NOT Deleted AND coalesce(vCardType, '') IN ('', CardType)
    ORDER BY CardNumber;
$$;

-- The cards of a type on an account (all accounts for an empty one), for changing their type.
CREATE OR REPLACE FUNCTION stp_GetCardTypeInfo(CardType varchar, AccNumber varchar, vGroupId varchar DEFAULT NULL)
RETURNS TABLE ("CardNumber" varchar, "Name" varchar, "AcctNum" varchar, "CardType" varchar)
LANGUAGE sql AS $$
    SELECT c.CardNumber, c.Name, c.AcctNum, c.CardType FROM Cards c
    WHERE NOT c.Deleted AND c.CardType = stp_GetCardTypeInfo.CardType AND coalesce(AccNumber, '') IN ('', c.AcctNum)
    ORDER BY c.CardNumber;
$$;

-- Gives the cards (comma-separated) another type, to be sent to their sites.
CREATE OR REPLACE FUNCTION stp_ChangeCardType(vCardType varchar, vUserName varchar, vCardNumber varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Cards SET CardType = vCardType, Modified = true, UpdateFsc = true, TimeStamp = TimeStamp + 1
    WHERE CardNumber = ANY (string_to_array(vCardNumber, ','));
    UPDATE CardSites SET UpdateFsc = true WHERE CardNumber = ANY (string_to_array(vCardNumber, ','));
    PERFORM audit_log(vUserName, 'Cards', 'Cards ' || vCardNumber || ' changed to type ' || vCardType);
END $$;

-- Moves the cards (comma-separated) from their accounts to vAcctNum, to be sent to their sites.
CREATE OR REPLACE FUNCTION stp_ReassignAccount(vAcctNum varchar, vUserName varchar, vCardNumber varchar, vPrevAcctNum varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Cards SET AcctNum = vAcctNum, Modified = true, UpdateFsc = true, TimeStamp = TimeStamp + 1
    WHERE CardNumber = ANY (string_to_array(vCardNumber, ','));
    UPDATE CardSites SET UpdateFsc = true WHERE CardNumber = ANY (string_to_array(vCardNumber, ','));
    PERFORM audit_log(vUserName, 'Cards', 'Cards ' || vCardNumber || ' moved from account ' || coalesce(vPrevAcctNum, '')
        || ' to account ' || vAcctNum);
END $$;

-- The global cards of a type: the type's default card.
CREATE OR REPLACE FUNCTION stp_GetDefaultCardData(CardType varchar) RETURNS SETOF Cards
LANGUAGE sql AS $$
    SELECT * FROM Cards c WHERE c.CardType = stp_GetDefaultCardData.CardType AND c.IsGlobalCard AND NOT c.Deleted;
$$;

CREATE OR REPLACE FUNCTION stp_GetCardCount(vAccountId varchar) RETURNS TABLE ("CardCount" integer)
LANGUAGE sql AS $$ SELECT count(*)::integer FROM Cards WHERE AcctNum = vAccountId AND NOT Deleted; $$;

-- 1 when the card exists, else 0.
CREATE OR REPLACE FUNCTION stp_CheckCards(vCardNo varchar, OUT iResult integer)
LANGUAGE sql AS $$ SELECT CASE WHEN EXISTS (SELECT 1 FROM Cards WHERE CardNumber = vCardNo) THEN 1 ELSE 0 END; $$;

CREATE OR REPLACE FUNCTION stp_CheckForReasonCodeDup(ProdId varchar) RETURNS SETOF Reasonability
LANGUAGE sql AS $$ SELECT * FROM Reasonability WHERE ReasonCode = ProdId; $$;

-- Removes a card from a site (every site for an empty vSiteId): the site is sent the deletion. When
-- IsDeleted is true, or the card is left at no site, the card is deleted.
CREATE OR REPLACE FUNCTION stp_DeleteCards(CardNumber varchar, SiteId varchar, UserName varchar, IsDeleted varchar DEFAULT 'true')
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE CardSites cs SET Deleted = true, UpdateFsc = true
    WHERE cs.CardNumber = CardNumber AND coalesce(SiteId, '') IN ('', cs.SiteId::varchar);
    IF lower(coalesce(IsDeleted, 'true')) IN ('true', '1')
        OR NOT EXISTS (SELECT 1 FROM CardSites cs WHERE cs.CardNumber = CardNumber AND NOT cs.Deleted) THEN
        UPDATE Cards c SET Deleted = true, TimeStamp = c.TimeStamp + 1 WHERE c.CardNumber = CardNumber;
    END IF;
    PERFORM audit_log(UserName, 'Cards', 'Card ' || CardNumber || ' deleted');
    RETURN QUERY SELECT CASE WHEN EXISTS (SELECT 1 FROM Cards c WHERE c.CardNumber = CardNumber) THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_DeleteCards_CardInfo(CardNumber varchar, SiteId varchar, UserName varchar)
RETURNS TABLE ("Result" integer) LANGUAGE sql AS $$ SELECT * FROM stp_DeleteCards(CardNumber, SiteId, UserName, 'false'); $$;

-- A card's verify prompts and chip-key settings, to be sent to its sites.
CREATE OR REPLACE FUNCTION stp_UpdateVerifyPrompts(PromptSeq varchar, Verify1LetterCode varchar, Verify1Data varchar,
    Verify2LetterCode varchar, Verify2Data varchar, Verify3LetterCode varchar, Verify3Data varchar, CardNumber varchar)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE Cards c SET PromptSeq = PromptSeq, Verify1LetterCode = Verify1LetterCode, Verify1Data = Verify1Data,
        Verify2LetterCode = Verify2LetterCode, Verify2Data = Verify2Data, Verify3LetterCode = Verify3LetterCode,
        Verify3Data = Verify3Data, Modified = true, UpdateFsc = true, TimeStamp = c.TimeStamp + 1
    WHERE c.CardNumber = CardNumber;
    UPDATE CardSites cs SET UpdateFsc = true WHERE cs.CardNumber = CardNumber;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_UpdateChipKeyPrompts(CardNumber varchar, CKWarningOdom varchar, CKNoFuelOdom varchar,
    CKMethod varchar, CKDailyLimit varchar, CKLowerOdom varchar, CKUpperOdom varchar)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE Cards c SET CKWarningOdom = CKWarningOdom, CKNoFuelOdom = CKNoFuelOdom, CKMethod = CKMethod,
        CKDailyLimit = CKDailyLimit, CKLowerOdom = CKLowerOdom, CKUpperOdom = CKUpperOdom, IsChipKey = true,
        Modified = true, UpdateFsc = true, TimeStamp = c.TimeStamp + 1
    WHERE c.CardNumber = CardNumber;
    UPDATE CardSites cs SET UpdateFsc = true WHERE cs.CardNumber = CardNumber;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- A card's status changed for several cards (comma-separated).
CREATE OR REPLACE FUNCTION stp_UpdateCards(vCardNumber varchar, vStatCode varchar, vUserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE Cards SET StatCode = vStatCode, Modified = true, UpdateFsc = true, TimeStamp = TimeStamp + 1
    WHERE CardNumber = ANY (string_to_array(vCardNumber, ','));
    GET DIAGNOSTICS n = ROW_COUNT;
    UPDATE CardSites SET UpdateFsc = true WHERE CardNumber = ANY (string_to_array(vCardNumber, ','));
    RETURN QUERY SELECT n;
END $$;

-- The sites (comma-separated) a card is used at, replacing those it had.
CREATE OR REPLACE FUNCTION stp_SiteCardRelationship(vCardNumber varchar, vSiteId varchar, vUserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE CardSites SET Deleted = true, UpdateFsc = true
    WHERE CardNumber = vCardNumber AND NOT SiteId::varchar = ANY (string_to_array(vSiteId, ','));
    INSERT INTO CardSites (CardNumber, SiteId)
    SELECT vCardNumber, s.SiteId FROM Site s WHERE s.SiteId::varchar = ANY (string_to_array(vSiteId, ','))
    ON CONFLICT (CardNumber, SiteId) DO UPDATE SET Deleted = false, UpdateFsc = true;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT n;
END $$;

CREATE OR REPLACE FUNCTION stp_GetSitesForCards(sCardId varchar)
RETURNS TABLE ("SiteId" integer, "Name" varchar, "ShortName" varchar) LANGUAGE sql AS $$
    SELECT s.SiteId, s.Name, s.ShortName FROM CardSites cs JOIN Site s ON s.SiteId = cs.SiteId
    WHERE cs.CardNumber = sCardId AND NOT cs.Deleted ORDER BY s.SiteId;
$$;

-- A card's chip-key settings as the site uses them.
CREATE OR REPLACE FUNCTION stp_VerifyChipKeyStatus(vSiteID varchar, vCardId varchar)
RETURNS TABLE ("CardNumber" varchar, "IsChipKey" boolean, "CKWarningOdom" varchar, "CKNoFuelOdom" varchar,
    "CKMethod" varchar, "CKDailyLimit" varchar, "CKLowerOdom" varchar, "CKUpperOdom" varchar)
LANGUAGE sql AS $$
    SELECT c.CardNumber, c.IsChipKey, c.CKWarningOdom, c.CKNoFuelOdom, c.CKMethod, c.CKDailyLimit, c.CKLowerOdom, c.CKUpperOdom
    FROM Cards c JOIN CardSites cs ON cs.CardNumber = c.CardNumber
    WHERE c.CardNumber = vCardId AND cs.SiteId::varchar = vSiteID;
$$;

-- The estimated MPG and its range for every card of a type; the count changed.
CREATE OR REPLACE FUNCTION stp_ApplyCalculatedMPGtoAll(cCardType varchar, iEstMPG integer, iMPGRange integer,
    OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Cards SET EstMPG = iEstMPG::varchar, MPGRange = iMPGRange::varchar WHERE CardType = cCardType AND NOT Deleted;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;

-- Lists for the card import template: statuses, product and quantity restrictions, reasonability
-- codes, accounts, card types, prompts, chip-key methods and daily limits, site zones.
CREATE OR REPLACE FUNCTION stp_LoadCardInfo(vGroupId varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c0 refcursor := 'c0'; c1 refcursor := 'c1'; c2 refcursor := 'c2'; c3 refcursor := 'c3'; c4 refcursor := 'c4';
    c5 refcursor := 'c5'; c6 refcursor := 'c6'; c7 refcursor := 'c7'; c8 refcursor := 'c8'; c9 refcursor := 'c9';
BEGIN
    OPEN c0 FOR SELECT * FROM stp_GetCardStatus(); RETURN NEXT c0;
    OPEN c1 FOR SELECT * FROM stp_GetProRestriction(); RETURN NEXT c1;
    OPEN c2 FOR SELECT * FROM stp_GetQtyRestriction(); RETURN NEXT c2;
    OPEN c3 FOR SELECT * FROM stp_GetReasonability(); RETURN NEXT c3;
    OPEN c4 FOR SELECT AcctNum AS "AcctNum", Name AS "Name" FROM Accounts WHERE NOT Deleted ORDER BY AcctNum; RETURN NEXT c4;
    OPEN c5 FOR SELECT * FROM stp_GetCardType(); RETURN NEXT c5;
    OPEN c6 FOR SELECT * FROM stp_GetPrompts(); RETURN NEXT c6;
    OPEN c7 FOR SELECT * FROM stp_GetChipKeyMethod(); RETURN NEXT c7;
    OPEN c8 FOR SELECT "Code", "Description" FROM stp_GetChipKeyDailyLimits(); RETURN NEXT c8;
    OPEN c9 FOR SELECT ID AS "ID", ZoneName AS "ZoneName" FROM SiteZones ORDER BY ZoneName; RETURN NEXT c9;
END $$;

-- Queues a request to send the site its changed cards (U) or all its cards again (R): return status 1,
-- or 0 when one is already waiting.
CREATE OR REPLACE FUNCTION card_request(vSiteId varchar, vUser varchar, vKind char)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM CardUpdateRequests WHERE SiteId = vSiteId::integer AND Kind = vKind AND Status IN ('Pending', 'InProgress')) THEN
        RETURN 0;
    END IF;
    INSERT INTO CardUpdateRequests (SiteId, Kind, UserName) VALUES (vSiteId::integer, vKind, vUser);
    PERFORM audit_log(vUser, 'Cards', CASE vKind WHEN 'U' THEN 'Card update' ELSE 'Card resend' END || ' requested for site ' || vSiteId);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION stp_SaveSiteIdForUpdateCard(vSiteId varchar, iUserId varchar, OUT return_value integer)
LANGUAGE sql AS $$ SELECT card_request(vSiteId, iUserId, 'U'); $$;
CREATE OR REPLACE FUNCTION stp_OnDemandSaveSiteIdForUpdateCard(vSiteId varchar, iUserId varchar, OUT return_value integer)
LANGUAGE sql AS $$ SELECT card_request(vSiteId, iUserId, 'U'); $$;
CREATE OR REPLACE FUNCTION stp_SaveSiteIdForResendCard(vSiteId varchar, iUserId varchar, OUT return_value integer)
LANGUAGE sql AS $$ SELECT card_request(vSiteId, iUserId, 'R'); $$;
CREATE OR REPLACE FUNCTION stp_OnDemandSaveSiteIdForResendCard(vSiteId varchar, iUserId varchar, OUT return_value integer)
LANGUAGE sql AS $$ SELECT card_request(vSiteId, iUserId, 'R'); $$;

-- One page of the card update (U) or resend (R) requests of a site (all for an empty one).
CREATE OR REPLACE FUNCTION card_request_page(vKind char, vSiteId varchar, iStart integer, iEnd integer,
    OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT r.RequestId AS requestid, r.SiteId AS siteid, s.Name AS sitename,
            r.UserName AS username, r.Status AS status, r.Message AS message, r.RequestedAt AS requestedat
        FROM CardUpdateRequests r LEFT JOIN Site s ON s.SiteId = r.SiteId WHERE r.Kind = %L AND (%L = %L OR r.SiteId::varchar = %L)',
        vKind, coalesce(vSiteId, ''), '', vSiteId), 'requestid', 'DESC', iStart, iEnd);
$$;

CREATE OR REPLACE FUNCTION stp_GetStausOfCardUpdate(iUserId varchar, SiteId varchar, Start_Record integer,
    End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM card_request_page('U', SiteId, Start_Record, End_Record); $$;
CREATE OR REPLACE FUNCTION stp_GetStausOfResendCard(iUserId varchar, SiteId varchar, Start_Record integer,
    End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM card_request_page('R', SiteId, Start_Record, End_Record); $$;

-- Queues a card file backup (B) or restore (R): return status 1, or 0 when one of the site's is already
-- waiting, or there is no backup to restore.
CREATE OR REPLACE FUNCTION stp_SaveCardBackupRestoreRequest(vSiteId varchar, vUserId varchar, cBackupOrRestore varchar,
    OUT return_value integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM CardBackupRestoreRequests WHERE SiteId = vSiteId::integer AND Status IN ('Pending', 'InProgress'))
        OR (upper(cBackupOrRestore) = 'R' AND NOT EXISTS (SELECT 1 FROM CardBackups WHERE SiteId = vSiteId::integer)) THEN
        return_value := 0;
        RETURN;
    END IF;
    INSERT INTO CardBackupRestoreRequests (SiteId, UserId, BackupOrRestore) VALUES (vSiteId::integer, vUserId, upper(cBackupOrRestore));
    PERFORM audit_log(vUserId, 'Cards', 'Card ' || CASE upper(cBackupOrRestore) WHEN 'B' THEN 'backup' ELSE 'restore' END
        || ' requested for site ' || vSiteId);
    return_value := 1;
END $$;

CREATE OR REPLACE FUNCTION stp_OnDemandSaveCardBackupRestoreRequest(vSiteId varchar, vUserId varchar, cBackupOrRestore varchar,
    OUT return_value integer)
LANGUAGE sql AS $$ SELECT stp_SaveCardBackupRestoreRequest(vSiteId, vUserId, cBackupOrRestore); $$;

-- One page of the card backup or restore requests of a kind (all for an empty one) and site.
CREATE OR REPLACE FUNCTION stp_GetStatusOfCardBackupRestore(vUserId varchar, vType varchar, vSiteId varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT r.RequestId AS requestid, r.SiteId AS siteid, s.Name AS sitename,
            r.BackupOrRestore AS type, r.UserId AS userid, r.Status AS status, r.Message AS message, r.RequestedAt AS requestedat
        FROM CardBackupRestoreRequests r LEFT JOIN Site s ON s.SiteId = r.SiteId
        WHERE (%L = %L OR r.BackupOrRestore = upper(%L)) AND (%L = %L OR r.SiteId::varchar = %L)',
        coalesce(vType, ''), '', vType, coalesce(vSiteId, ''), '', vSiteId), 'requestid', 'DESC', Start_Record, End_Record);
$$;

-- Clears the finished card backup or restore requests of a kind; the count cleared.
CREATE OR REPLACE FUNCTION stp_ClearAllCardBckupRequests(cType varchar, vUserId varchar, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM CardBackupRestoreRequests WHERE BackupOrRestore = upper(cType) AND Status NOT IN ('Pending', 'InProgress');
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;

-- One page of the sites with their cards' state, for the card utilities.
CREATE OR REPLACE FUNCTION stp_GetSiteDetailsForCardUtilities(vGroupID varchar, vSortBy varchar, vSortDirection varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT s.SiteId AS siteid, s.Name AS name, s.ShortName AS shortname,
            (SELECT count(*) FROM CardSites cs WHERE cs.SiteId = s.SiteId AND NOT cs.Deleted) AS cards,
            (SELECT count(*) FROM CardSites cs WHERE cs.SiteId = s.SiteId AND cs.UpdateFsc) AS pendingcards,
            (SELECT b.BackupDate FROM CardBackups b WHERE b.SiteId = s.SiteId) AS lastbackup
        FROM Site s WHERE in_group(%L, s.GroupID)', vGroupID),
        coalesce(nullif(vSortBy, ''), 'siteid'), vSortDirection, Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetSiteDetailsForCardUtilities(vGroupID varchar, vSortBy varchar, vSortDirection varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM stp_GetSiteDetailsForCardUtilities(vGroupID, vSortBy, vSortDirection, Start_Record, End_Record); $$;

-- The card backup the service engine stored for the site, to import its cards; cUseAcctsOnSys is set
-- (not NULL) when accounts are imported too.
CREATE OR REPLACE FUNCTION stp_ImportCardsFromBackupFile(vSiteId varchar, OUT c refcursor, OUT cUseAcctsOnSys boolean)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN c FOR SELECT regexp_replace(BackupXml, '^\s*<\?xml[^>]*\?>', '') AS "BackupXml" FROM CardBackups WHERE SiteId = vSiteId::integer;
    cUseAcctsOnSys := (SELECT true FROM SystemSettings WHERE UseAcctsOnSys LIMIT 1);
END $$;

CREATE OR REPLACE FUNCTION stp_ImportCardFromFsc(vSiteId varchar)
RETURNS TABLE ("SiteId" integer, "BackupDate" timestamp, "UserId" varchar) LANGUAGE sql AS $$
    SELECT SiteId, BackupDate, UserId FROM CardBackups WHERE SiteId = vSiteId::integer;
$$;

CREATE OR REPLACE FUNCTION stp_ImportSiteCardAuditTrail(vSiteID varchar, vType varchar, vUserName varchar)
RETURNS void LANGUAGE sql AS $$ SELECT audit_log(vUserName, 'Cards', vType || ' cards imported from site ' || vSiteID); $$;

-- An account read from a card backup, added or replaced.
CREATE OR REPLACE FUNCTION stp_ImportAccounts(vAccountNumber varchar, vStatCode varchar, ExpDate varchar, MonthAlloc varchar,
    DailyAlloc varchar, ProdRestrictCode varchar, QtyRestrictCode varchar, ShortName varchar, Verify1LetterCode varchar,
    Verify1Data varchar, Verify2LetterCode varchar, Verify2Data varchar, Verify3LetterCode varchar, Verify3Data varchar,
    PromptSeq varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO Accounts (AcctNum, Name, StatCode, ExpDate, MonthAlloc, DailyAlloc, ProdRestrictCode, QtyRestrictCode, ShortName,
        Verify1LetterCode, Verify1Data, Verify2LetterCode, Verify2Data, Verify3LetterCode, Verify3Data, PromptSeq, OpenDate)
    VALUES (vAccountNumber, ShortName, vStatCode, to_timestamp(nullif(ExpDate, ''), 'MM/DD/YY'), MonthAlloc, DailyAlloc,
        ProdRestrictCode, QtyRestrictCode, ShortName, Verify1LetterCode, Verify1Data, Verify2LetterCode, Verify2Data,
        Verify3LetterCode, Verify3Data, PromptSeq, localtimestamp(0))
    ON CONFLICT (AcctNum) DO UPDATE SET StatCode = EXCLUDED.StatCode, ExpDate = EXCLUDED.ExpDate, MonthAlloc = EXCLUDED.MonthAlloc,
        DailyAlloc = EXCLUDED.DailyAlloc, ProdRestrictCode = EXCLUDED.ProdRestrictCode, QtyRestrictCode = EXCLUDED.QtyRestrictCode,
        ShortName = EXCLUDED.ShortName, Verify1LetterCode = EXCLUDED.Verify1LetterCode, Verify1Data = EXCLUDED.Verify1Data,
        Verify2LetterCode = EXCLUDED.Verify2LetterCode, Verify2Data = EXCLUDED.Verify2Data,
        Verify3LetterCode = EXCLUDED.Verify3LetterCode, Verify3Data = EXCLUDED.Verify3Data, PromptSeq = EXCLUDED.PromptSeq;
$$;

-- Whether 150 products are enabled (more than the 99 of older site controllers).
CREATE OR REPLACE FUNCTION GetIs150ProductEnabled() RETURNS TABLE ("Is150ProductEnabled" boolean)
LANGUAGE sql AS $$ SELECT count(*) > 99 FROM Products; $$;

-- Cards and accounts as site controller records: the number, then the parts of the status field
-- (status bits, miscellaneous and odometer entry, type), then one column per field letter of the
-- controller's card code (b: the whole status field, d: MMDDYY, t: lower/upper odometer,
-- v: chip key, w x y: verify letter and data), then Moved.
CREATE OR REPLACE FUNCTION card_records(vSiteId integer, vDeleted boolean, vCardTypes varchar)
RETURNS TABLE ("Number" varchar, "1" text, "2" text, "3" integer, "4" integer, "5" text, a text, b text, c text, d text,
    g text, h text, i text, j text, k text, l text, m text, n text, o text, p text, q text, r text, s text, t text, u text,
    v text, w text, x text, y text, z text, "Moved" text)
LANGUAGE sql AS $$
    SELECT c.CardNumber, f.s1, f.s2, c.AllowMiscEntry::integer, c.AllowOdomEntry::integer, f.tail, c.CardNumber,
        f.s1 || f.s2 || c.AllowMiscEntry::integer || c.AllowOdomEntry::integer || f.tail, c.AcctNum, to_char(c.ExpDate, 'MMDDYY'),
        c.MonthAlloc, c.DailyAlloc, c.Pin, c.Odometer, c.ReasonCode, c.ProdRestrictCode, c.QtyRestrictCode, c.ShortName, '', '',
        c.CKWarningOdom, c.CKNoFuelOdom, c.CKDailyLimit, coalesce(c.CKLowerOdom, '') || '/' || coalesce(c.CKUpperOdom, ''),
        c.CKMethod, CASE WHEN c.IsChipKey THEN '00111111' ELSE '00000000' END,
        coalesce(c.Verify1LetterCode, '') || coalesce(c.Verify1Data, ''), coalesce(c.Verify2LetterCode, '') || coalesce(c.Verify2Data, ''),
        coalesce(c.Verify3LetterCode, '') || coalesce(c.Verify3Data, ''), c.PromptSeq, 'false'
    FROM CardSites cs JOIN Cards c ON c.CardNumber = cs.CardNumber,
        LATERAL (SELECT CASE WHEN c.StatCode = '04' THEN '1' ELSE '0' END AS s1, CASE WHEN c.StatCode = '02' THEN '1' ELSE '0' END AS s2,
            CASE upper(c.CardType) WHEN 'D' THEN c.SecondLanguage::integer || '010' WHEN 'V' THEN '0011'
                ELSE c.SecondLanguage::integer || '001' END AS tail) f
    WHERE cs.SiteId = vSiteId AND (vDeleted IS NULL OR (cs.UpdateFsc AND (cs.Deleted OR c.Deleted) = vDeleted))
        AND position(upper(coalesce(c.CardType, 'S')) IN vCardTypes) > 0
    ORDER BY c.CardNumber;
$$;

CREATE OR REPLACE FUNCTION account_records(vSiteId integer, vWhich varchar)
RETURNS TABLE ("Number" varchar, "1" text, "2" text, "3" text, "4" text, a text, b text, c text, d text, g text, h text,
    i text, j text, k text, l text, m text, n text, o text, p text, q text, r text, s text, t text, u text, v text, w text,
    x text, y text, z text, "Moved" text)
LANGUAGE sql AS $$
    SELECT a.AcctNum, a.Name, f.st, '00', '0100', a.AcctNum, f.st || '000100', a.Sys2Acct, to_char(a.ExpDate, 'MMDDYY'),
        a.MonthAlloc, a.DailyAlloc, '', '', '', a.ProdRestrictCode, a.QtyRestrictCode, a.ShortName, '', '', '', '', '', '', '',
        '', coalesce(a.Verify1LetterCode, '') || coalesce(a.Verify1Data, ''),
        coalesce(a.Verify2LetterCode, '') || coalesce(a.Verify2Data, ''),
        coalesce(a.Verify3LetterCode, '') || coalesce(a.Verify3Data, ''), a.PromptSeq, 'false'
    FROM Accounts a,
        LATERAL (SELECT CASE a.StatCode WHEN '04' THEN '10' WHEN '02' THEN '01' ELSE '00' END AS st) f
    WHERE EXISTS (SELECT 1 FROM CardSites cs JOIN Cards c ON c.CardNumber = cs.CardNumber
                  WHERE cs.SiteId = vSiteId AND c.AcctNum = a.AcctNum)
        AND CASE vWhich WHEN 'all' THEN NOT a.Deleted WHEN 'deleted' THEN a.UpdateFsc AND a.Deleted
            WHEN 'new' THEN a.UpdateFsc AND NOT a.Deleted AND a.IsNew ELSE a.UpdateFsc AND NOT a.Deleted AND NOT a.IsNew END
        AND (vWhich = 'all' OR NOT EXISTS (SELECT 1 FROM AccountSites s WHERE s.AcctNum = a.AcctNum AND s.SiteId = vSiteId
            AND s.TimeStamp = a.TimeStamp))
    ORDER BY a.AcctNum;
$$;

-- What a card update sends the site: its connection settings; accounts and single cards to restore;
-- accounts and driver and vehicle cards to update; accounts and cards to delete.
CREATE OR REPLACE FUNCTION stp_UpdateCardIntoFSC(vSiteId varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE id integer := vSiteId::integer;
    c0 refcursor := 'c0'; c1 refcursor := 'c1'; c2 refcursor := 'c2'; c3 refcursor := 'c3'; c4 refcursor := 'c4';
    c5 refcursor := 'c5'; c6 refcursor := 'c6';
BEGIN
    OPEN c0 FOR SELECT * FROM stp_GetSiteConnectInfo(vSiteId); RETURN NEXT c0;
    OPEN c1 FOR SELECT * FROM account_records(id, 'new'); RETURN NEXT c1;
    OPEN c2 FOR SELECT * FROM card_records(id, false, 'S'); RETURN NEXT c2;
    OPEN c3 FOR SELECT * FROM account_records(id, 'changed'); RETURN NEXT c3;
    OPEN c4 FOR SELECT * FROM card_records(id, false, 'DV'); RETURN NEXT c4;
    OPEN c5 FOR SELECT * FROM account_records(id, 'deleted'); RETURN NEXT c5;
    OPEN c6 FOR SELECT * FROM card_records(id, true, 'SDV'); RETURN NEXT c6;
END $$;

-- What a resend sends the site: its connection settings, all its cards and their accounts.
CREATE OR REPLACE FUNCTION stp_ResendCardsIntoFsc(vSiteId varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c0 refcursor := 'c0'; c1 refcursor := 'c1'; c2 refcursor := 'c2';
BEGIN
    OPEN c0 FOR SELECT * FROM stp_GetSiteConnectInfo(vSiteId); RETURN NEXT c0;
    OPEN c1 FOR SELECT * FROM card_records(vSiteId::integer, NULL, 'SDV') r WHERE NOT EXISTS
        (SELECT 1 FROM CardSites cs JOIN Cards c ON c.CardNumber = cs.CardNumber WHERE cs.SiteId = vSiteId::integer
         AND cs.CardNumber = r."Number" AND (cs.Deleted OR c.Deleted)); RETURN NEXT c1;
    OPEN c2 FOR SELECT * FROM account_records(vSiteId::integer, 'all'); RETURN NEXT c2;
END $$;

-- Reprices the transactions of the sites (comma-separated) between two dates (either may be NULL) with
-- the price of each product (vProduct[N], sent as vProductN: the price of product N; empty for none):
-- the count repriced.
CREATE OR REPLACE FUNCTION stp_SiteTransactionReprice(vProduct varchar[],
    dFromDate timestamp, dToDate timestamp, vSiteId varchar, loginname varchar)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE
    vPrices text := (SELECT string_agg(n || '=' || v, ',' ORDER BY n) FROM unnest(vProduct) WITH ORDINALITY AS x(v, n)
                    WHERE coalesce(v, '') <> '');
    cnt integer;
BEGIN
    UPDATE Transactions SET Prices = vPrices, RepricedAt = localtimestamp(0), RepricedBy = loginname
    WHERE SiteId::varchar = ANY (string_to_array(vSiteId, ',')) AND (dFromDate IS NULL OR TransDate >= dFromDate::date)
        AND (dToDate IS NULL OR TransDate <= dToDate::date);
    GET DIAGNOSTICS cnt = ROW_COUNT;
    PERFORM audit_log(loginname, 'Cards', cnt || ' transactions of sites ' || vSiteId || ' repriced');
    RETURN cnt;
END $$;

-- One page of the transactions with their reprice state (vStatus Repriced or NotRepriced; all for
-- another value).
CREATE OR REPLACE FUNCTION GetCardRepriceInfo(vGroupId varchar, vSortBy varchar, vSortDirection varchar, vStatus varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT t.TransId AS transid, t.SiteId AS siteid, s.Name AS sitename,
            t.SequenceNumber AS sequencenumber, t.TransDate AS transdate, t.Record AS record,
            CASE WHEN t.RepricedAt IS NULL THEN %L ELSE %L END AS status, t.Prices AS prices, t.RepricedAt AS repricedat
        FROM Transactions t LEFT JOIN Site s ON s.SiteId = t.SiteId
        WHERE (%L <> %L OR t.RepricedAt IS NOT NULL) AND (%L <> %L OR t.RepricedAt IS NULL) AND in_group(%L, s.GroupID)',
        'NotRepriced', 'Repriced', lower(coalesce(vStatus, '')), 'repriced', lower(coalesce(vStatus, '')), 'notrepriced', vGroupId),
        coalesce(nullif(vSortBy, ''), 'transid'), vSortDirection, Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetCardRepriceInfo(vGroupId varchar, vSortBy varchar, vSortDirection varchar,
    vStatus varchar, Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$ SELECT * FROM GetCardRepriceInfo(vGroupId, vSortBy, vSortDirection, vStatus, Start_Record, End_Record); $$;
