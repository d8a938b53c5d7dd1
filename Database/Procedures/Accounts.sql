-- Procedures that Accounts calls.

-- Adds (vOPMode Insert) or updates (Update, when the time stamp is still inChgTimeStamp) an account.
-- The return status is the account's new time stamp, 0 when the account exists (Insert) or changed
-- meanwhile (Update), -1 when there is none to update.
CREATE OR REPLACE FUNCTION stp_InsertActInformation(nvAcctNum varchar, nvName varchar, nvContName varchar, nvPhone varchar,
    smIntNumberOfCards smallint, nvLastDate timestamp, nvSys2Acct varchar, nvShortName varchar, nvAddress1 varchar,
    nvAddress2 varchar, nvCity varchar, nvState varchar, nvZipCode varchar, nvFax varchar, smDtOpenDate timestamp,
    btUser1 varchar, btUser2 varchar, btUser3 varchar, btUser4 varchar, ntMemo text, nvEMail varchar, btDeleted boolean,
    nvAlphaSort varchar, tintDelType smallint, nvPRCLV varchar, tintNoSys2Status smallint, UserName varchar,
    StatCode varchar, ProdRestrictCode varchar, QtyRest varchar, DailyAlloc varchar, MonthAlloc varchar, ExpDate timestamp,
    "Update" boolean, PromptSeq varchar, Verify1LetterCode varchar, Verify1Data varchar, Verify2LetterCode varchar,
    Verify2Data varchar, Verify3LetterCode varchar, Verify3Data varchar, V1InvalidateBadData varchar,
    V2InvalidateBadData varchar, V3InvalidateBadData varchar, Modified varchar, "New" varchar, IsNew varchar, vMobile varchar,
    inChgTimeStamp bigint, vOPMode varchar, vchkExp boolean, vGroupID varchar, OUT return_value bigint)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE stamp bigint;
BEGIN
    IF upper(coalesce(vOPMode, 'INSERT')) = 'INSERT' THEN
        IF EXISTS (SELECT 1 FROM Accounts a WHERE a.AcctNum = nvAcctNum) THEN
            return_value := 0;
            RETURN;
        END IF;
        INSERT INTO Accounts (AcctNum) VALUES (nvAcctNum);
    ELSE
        SELECT a.TimeStamp INTO stamp FROM Accounts a WHERE a.AcctNum = nvAcctNum;
        IF NOT FOUND THEN
            return_value := -1;
            RETURN;
        END IF;
        IF inChgTimeStamp IS NOT NULL AND inChgTimeStamp <> 0 AND stamp <> inChgTimeStamp THEN
            return_value := 0;
            RETURN;
        END IF;
    END IF;
    UPDATE Accounts a SET Name = nvName, ContName = nvContName, Phone = nvPhone, Mobile = vMobile,
        NumberOfCards = smIntNumberOfCards, LastDate = nvLastDate, Sys2Acct = nvSys2Acct, ShortName = nvShortName,
        Address1 = nvAddress1, Address2 = nvAddress2, City = nvCity, State = nvState, ZipCode = nvZipCode, Fax = nvFax,
        OpenDate = coalesce(smDtOpenDate, a.OpenDate, localtimestamp(0)), User1 = btUser1, User2 = btUser2, User3 = btUser3,
        User4 = btUser4, Memo = ntMemo, EMail = nvEMail, Deleted = coalesce(btDeleted, false), AlphaSort = nvAlphaSort,
        DelType = tintDelType, PRCLV = nvPRCLV, NoSys2Status = tintNoSys2Status, StatCode = StatCode,
        ProdRestrictCode = ProdRestrictCode, QtyRestrictCode = QtyRest, DailyAlloc = DailyAlloc, MonthAlloc = MonthAlloc,
        ExpDate = CASE WHEN vchkExp IS NOT FALSE THEN ExpDate END, PromptSeq = PromptSeq,
        Verify1LetterCode = Verify1LetterCode, Verify1Data = Verify1Data, Verify2LetterCode = Verify2LetterCode,
        Verify2Data = Verify2Data, Verify3LetterCode = Verify3LetterCode, Verify3Data = Verify3Data,
        V1InvalidateBadData = V1InvalidateBadData::boolean, V2InvalidateBadData = V2InvalidateBadData::boolean,
        V3InvalidateBadData = V3InvalidateBadData::boolean, Modified = coalesce(Modified::boolean, upper(vOPMode) <> 'INSERT'),
        IsNew = coalesce(IsNew::boolean, "New"::boolean, upper(coalesce(vOPMode, 'INSERT')) = 'INSERT'),
        UpdateFsc = coalesce("Update", false), GroupID = nullif(vGroupID, '')::integer, TimeStamp = a.TimeStamp + 1
    WHERE a.AcctNum = nvAcctNum
    RETURNING a.TimeStamp INTO return_value;
    PERFORM audit_log(UserName, 'Accounts', 'Account ' || nvAcctNum || CASE WHEN upper(coalesce(vOPMode, 'INSERT')) = 'INSERT' THEN ' added' ELSE ' updated' END);
END $$;

-- Updates an account's details (the values come by position).
CREATE OR REPLACE FUNCTION stp_UpdateAccount(AcctNum varchar, Name varchar, ContName varchar, Phone varchar, NumberOfCards smallint,
    LastDate timestamp, Sys2Acct varchar, ShortName varchar, Address1 varchar, Address2 varchar, City varchar, State varchar,
    ZipCode varchar, Fax varchar, OpenDate timestamp, User1 varchar, User2 varchar, User3 varchar, User4 varchar, Memo text,
    EMail varchar, MonthAlloc varchar, DailyAlloc varchar, ExpDate timestamp, StatCode varchar, ProdRestrictCode varchar,
    QtyRestrictCode varchar)
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE Accounts a SET Name = Name, ContName = ContName, Phone = Phone, NumberOfCards = NumberOfCards, LastDate = LastDate,
        Sys2Acct = Sys2Acct, ShortName = ShortName, Address1 = Address1, Address2 = Address2, City = City, State = State,
        ZipCode = ZipCode, Fax = Fax, OpenDate = OpenDate, User1 = User1, User2 = User2, User3 = User3, User4 = User4,
        Memo = Memo, EMail = EMail, MonthAlloc = MonthAlloc, DailyAlloc = DailyAlloc, ExpDate = ExpDate, StatCode = StatCode,
        ProdRestrictCode = ProdRestrictCode, QtyRestrictCode = QtyRestrictCode, Modified = true, UpdateFsc = true,
        TimeStamp = a.TimeStamp + 1
    WHERE a.AcctNum = AcctNum;
END $$;

-- One account, all its columns.
CREATE OR REPLACE FUNCTION stp_GetAccountInformation(vAccountNum varchar)
RETURNS SETOF Accounts LANGUAGE sql AS $$
    SELECT * FROM Accounts WHERE AcctNum = vAccountNum;
$$;

CREATE OR REPLACE FUNCTION stp_GetAccountInformationForEdit(vAccountNum varchar)
RETURNS SETOF Accounts LANGUAGE sql AS $$
    SELECT * FROM Accounts WHERE AcctNum = vAccountNum AND NOT Deleted;
$$;

-- Accounts whose number starts with the text given.
CREATE OR REPLACE FUNCTION stp_GetAccountNumber(vAccountNum varchar)
RETURNS TABLE ("AcctNum" varchar, "Name" varchar) LANGUAGE sql AS $$
    SELECT AcctNum, Name FROM Accounts WHERE NOT Deleted AND AcctNum LIKE coalesce(vAccountNum, '') || '%' ORDER BY AcctNum;
$$;

-- The accounts that are not deleted and have a card at the site that is not deleted, for a site's lists.
CREATE OR REPLACE FUNCTION stp_GetAccountNumberForSite(vSiteID varchar)
RETURNS TABLE ("AcctNum" varchar, "Name" varchar) LANGUAGE sql AS $$
    SELECT a.AcctNum, a.Name FROM Accounts a WHERE NOT a.Deleted AND EXISTS (SELECT 1 FROM Cards c
        JOIN CardSites cs ON cs.CardNumber = c.CardNumber WHERE c.AcctNum = a.AcctNum AND cs.SiteId::varchar = vSiteID
        AND NOT c.Deleted AND NOT cs.Deleted)
    ORDER BY a.AcctNum;
$$;

-- An account's cards.
CREATE OR REPLACE FUNCTION stp_GetCardNumber(vAccNum varchar)
RETURNS TABLE ("CardNumber" varchar, "Name" varchar, "CardType" varchar, "StatCode" varchar, "Deleted" boolean)
LANGUAGE sql AS $$
    SELECT CardNumber, Name, CardType, StatCode, Deleted FROM Cards WHERE AcctNum = vAccNum ORDER BY CardNumber;
$$;

-- The user-defined titles of the account and card fields, and the company name.
CREATE OR REPLACE FUNCTION stp_InsertUserStrings(AcctUser1 varchar, AcctUser2 varchar, AcctUser3 varchar, AcctUser4 varchar,
    CrdUser1 varchar, CrdUser2 varchar, Crd1Title varchar, Crd2Title varchar, MiscKBTitle varchar, CompanyName varchar,
    TranCrd1Short varchar, TranCrd2Short varchar, UserName varchar)
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE SystemSettings SET AcctUser1 = AcctUser1, AcctUser2 = AcctUser2, AcctUser3 = AcctUser3, AcctUser4 = AcctUser4,
        CrdUser1 = CrdUser1, CrdUser2 = CrdUser2, Crd1Title = Crd1Title, Crd2Title = Crd2Title, MiscKBTitle = MiscKBTitle,
        CompanyName = CompanyName, TranCrd1Short = TranCrd1Short, TranCrd2Short = TranCrd2Short;
    PERFORM audit_log(UserName, 'System Setup', 'User strings saved');
END $$;

-- The card and account pages' settings.
CREATE OR REPLACE FUNCTION stp_UpdateSystemSettings(UOM boolean, Distance boolean, AutoPin boolean, UseAcctsOnSys boolean,
    K800CrdUsedInSys2 boolean, UpdateAnyModifiedCard boolean, UpdateCards boolean, AutoImportAfterDwnld boolean, LogCom boolean,
    Days2SaveTrans varchar, BadOd_SingleDigit boolean, BadOd_SameSeq boolean, BadOd_Incremental boolean, BadOd_EstMPG boolean)
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE SystemSettings SET UOM = UOM, Distance = Distance, AutoPin = AutoPin, UseAcctsOnSys = UseAcctsOnSys,
        K800CrdUsedInSys2 = K800CrdUsedInSys2, UpdateAnyModifiedCard = UpdateAnyModifiedCard, UpdateCards = UpdateCards,
        AutoImportAfterDwnld = AutoImportAfterDwnld, LogCom = LogCom, Days2SaveTrans = Days2SaveTrans,
        BadOd_SingleDigit = BadOd_SingleDigit, BadOd_SameSeq = BadOd_SameSeq, BadOd_Incremental = BadOd_Incremental,
        BadOd_EstMPG = BadOd_EstMPG;
END $$;

-- A page's setting: the calculated MPG page reads BadOd_EstMPG, the card pages AutoPin, the account
-- pages UseAcctsOnSys (the site controllers use account cards).
CREATE OR REPLACE FUNCTION stp_CheckSystemSettings(vPageName varchar)
RETURNS boolean LANGUAGE sql AS $$
    SELECT CASE WHEN lower(vPageName) LIKE '%mpg%' THEN BadOd_EstMPG WHEN lower(vPageName) LIKE '%card%' THEN AutoPin
        ELSE UseAcctsOnSys END FROM SystemSettings LIMIT 1;
$$;

-- Restores a deleted account with its cards.
CREATE OR REPLACE FUNCTION stp_RestoreDelAcctCards(AcctNum varchar, LoginName varchar)
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE Accounts a SET Deleted = false, UpdateFsc = true, TimeStamp = a.TimeStamp + 1 WHERE a.AcctNum = AcctNum;
    UPDATE Cards c SET Deleted = false, UpdateFsc = true WHERE c.AcctNum = AcctNum;
    PERFORM audit_log(LoginName, 'Accounts', 'Account ' || AcctNum || ' restored');
END $$;

-- Deletes (Deleted true) or restores an account and its cards.
CREATE OR REPLACE FUNCTION stp_DeleteRestoreAccount(AcctNum varchar, Deleted boolean, UserName varchar)
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE Accounts a SET Deleted = Deleted, UpdateFsc = true, TimeStamp = a.TimeStamp + 1 WHERE a.AcctNum = AcctNum;
    UPDATE Cards c SET Deleted = Deleted, UpdateFsc = true WHERE c.AcctNum = AcctNum;
    PERFORM audit_log(UserName, 'Accounts', 'Account ' || AcctNum || CASE WHEN Deleted THEN ' deleted' ELSE ' restored' END);
END $$;

-- The same for PhoenixSQL Lite; IsDeleted "1" keeps the account's cards as they are.
CREATE OR REPLACE FUNCTION stp_PLite_DeleteRestoreAccount(AcctNum varchar, Deleted boolean, UserName varchar, IsDeleted varchar)
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE Accounts a SET Deleted = Deleted, UpdateFsc = true, TimeStamp = a.TimeStamp + 1 WHERE a.AcctNum = AcctNum;
    IF coalesce(IsDeleted, '') <> '1' THEN
        UPDATE Cards c SET Deleted = Deleted, UpdateFsc = true WHERE c.AcctNum = AcctNum;
    END IF;
    PERFORM audit_log(UserName, 'Accounts', 'Account ' || AcctNum || CASE WHEN Deleted THEN ' deleted' ELSE ' restored' END);
END $$;

-- Deletes an account after moving a card (or all its cards, for an empty CardNumber) to another.
CREATE OR REPLACE FUNCTION stp_RestoreSelectedAccttoCard(AcctNum varchar, AcctNumSelected varchar, CardNumber varchar,
    Deleted boolean, "Update" boolean, LoginName varchar)
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE Cards c SET AcctNum = AcctNumSelected, UpdateFsc = "Update"
    WHERE c.AcctNum = AcctNum AND (coalesce(CardNumber, '') = '' OR c.CardNumber = CardNumber);
    UPDATE Accounts a SET Deleted = Deleted, UpdateFsc = true, TimeStamp = a.TimeStamp + 1 WHERE a.AcctNum = AcctNum;
    PERFORM audit_log(LoginName, 'Accounts', 'Account ' || AcctNum || ' deleted, cards moved to ' || AcctNumSelected);
END $$;

-- Deleted accounts, for restoring.
CREATE OR REPLACE FUNCTION stp_GetRestoreAccountData()
RETURNS TABLE ("AcctNum" varchar, "Name" varchar, "ShortName" varchar) LANGUAGE sql AS $$
    SELECT AcctNum, Name, ShortName FROM Accounts WHERE Deleted ORDER BY AcctNum;
$$;

-- An account's deleted cards.
CREATE OR REPLACE FUNCTION STP_GetDeletedRestoreCard(AcctNum varchar)
RETURNS TABLE ("CardNumber" varchar, "Name" varchar, "CardType" varchar) LANGUAGE sql AS $$
    SELECT c.CardNumber, c.Name, c.CardType FROM Cards c WHERE c.AcctNum = STP_GetDeletedRestoreCard.AcctNum AND c.Deleted ORDER BY c.CardNumber;
$$;

-- Accounts for the reprice page.
CREATE OR REPLACE FUNCTION stp_AccountReprice()
RETURNS TABLE ("AcctNum" varchar, "Name" varchar) LANGUAGE sql AS $$
    SELECT AcctNum, Name FROM Accounts WHERE NOT Deleted ORDER BY AcctNum;
$$;

-- Deletes an account that has no cards: 1, else 0.
CREATE OR REPLACE FUNCTION stp_DeleteAccount(vAccNum varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Cards WHERE AcctNum = vAccNum) THEN
        RETURN 0;
    END IF;
    DELETE FROM Accounts WHERE AcctNum = vAccNum;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- One page of the accounts of a group (all for group 1 or none given) in a state: Active, Deleted,
-- Invalid, or all.
CREATE OR REPLACE FUNCTION stp_GetAccountData(vGroupId varchar, vSortBy varchar, vSortDirection varchar, vStatus varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open(format('SELECT AcctNum AS acctnum, Name AS name, ShortName AS shortname, ContName AS contname,
        Phone AS phone, City AS city, State AS state, StatCode AS statcode, Deleted AS deleted, Invalid AS invalid,
        TimeStamp AS timestamp FROM Accounts WHERE in_group(%L, GroupID)
        AND CASE lower(%L) WHEN %L THEN NOT Deleted AND NOT Invalid WHEN %L THEN Deleted WHEN %L THEN Invalid ELSE true END',
        vGroupId, coalesce(vStatus, ''), 'active', 'deleted', 'invalid'),
        vSortBy, vSortDirection, Start_Record, End_Record);
$$;

CREATE OR REPLACE FUNCTION stp_PLite_GetAccountData(vGroupId varchar, vSortBy varchar, vSortDirection varchar, vStatus varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM stp_GetAccountData(vGroupId, vSortBy, vSortDirection, vStatus, Start_Record, End_Record);
$$;

-- Marks an account invalid (its cards stop working at the sites).
CREATE OR REPLACE FUNCTION stp_InvalidateAccount(vAcctID varchar)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Accounts a SET Invalid = true, UpdateFsc = true, TimeStamp = a.TimeStamp + 1 WHERE a.AcctNum = vAcctID;
    UPDATE Cards SET UpdateFsc = true WHERE AcctNum = vAcctID;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_GetAccountDataForGroups()
RETURNS TABLE ("AcctNum" varchar, "Name" varchar) LANGUAGE sql AS $$
    SELECT AcctNum, Name FROM Accounts WHERE NOT Deleted ORDER BY AcctNum;
$$;

CREATE OR REPLACE FUNCTION stp_AccountInformation()
RETURNS SETOF Accounts LANGUAGE sql AS $$
    SELECT * FROM Accounts WHERE NOT Deleted ORDER BY AcctNum;
$$;

-- An account's card status, product and quantity restrictions.
CREATE OR REPLACE FUNCTION stp_GetCardStatusProdAndQtyRestrictionCode(vAcctNum varchar)
RETURNS TABLE ("StatCode" varchar, "ProdRestrictCode" varchar, "QtyRestrictCode" varchar, "DailyAlloc" varchar,
    "MonthAlloc" varchar, "ExpDate" timestamp)
LANGUAGE sql AS $$
    SELECT StatCode, ProdRestrictCode, QtyRestrictCode, DailyAlloc, MonthAlloc, ExpDate FROM Accounts WHERE AcctNum = vAcctNum;
$$;

-- The site controller's copy of an account's limits; bUpdateAcc queues it for the card update.
CREATE OR REPLACE FUNCTION stp_SaveFSCAccount(vAccountNum varchar, vStatCode varchar, vProdRestrictCode varchar,
    vQtyRestrictCode varchar, vDailyAllocation varchar, vMonthlyAllocation varchar, dExpDate timestamp, bUpdateAcc boolean,
    OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Accounts a SET StatCode = vStatCode, ProdRestrictCode = vProdRestrictCode, QtyRestrictCode = vQtyRestrictCode,
        DailyAlloc = vDailyAllocation, MonthAlloc = vMonthlyAllocation, ExpDate = dExpDate, UpdateFsc = bUpdateAcc,
        TimeStamp = a.TimeStamp + 1
    WHERE a.AcctNum = vAccountNum;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;

-- 1 when the account exists, else 0.
CREATE OR REPLACE FUNCTION stp_CheckAccount(vAccountId varchar, OUT iResult integer)
LANGUAGE sql AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM Accounts WHERE AcctNum = vAccountId) THEN 1 ELSE 0 END;
$$;

-- 1 when the account number is free and well formed (digits only), else 0.
CREATE OR REPLACE FUNCTION stp_ValidateAccountID(nvAcctNum varchar, OUT iResult integer)
LANGUAGE sql AS $$
    SELECT CASE WHEN nvAcctNum ~ '^[0-9]+$' AND NOT EXISTS (SELECT 1 FROM Accounts WHERE AcctNum = nvAcctNum) THEN 1 ELSE 0 END;
$$;
