-- Procedures that UserBL calls: users, the address book, security groups.

-- A user with the address book entry and group rights, for logging on (the caller checks the password).
CREATE OR REPLACE FUNCTION stp_AuthenticateUser(vUserName varchar)
RETURNS TABLE ("UserName" varchar, "GroupID" integer, "FirstName" varchar, "LastName" varchar, "Password" varchar,
    "SiteId" integer, "EmpID" varchar, "SiteAdmin" boolean, "UserType" varchar, "SMS" varchar, "Fax" varchar,
    "Email" varchar, "Phone" varchar, "CellPhone" varchar, "Address1" varchar, "Address2" varchar, "Status" boolean,
    "TimeStamp" bigint, "udPageSize" integer, "AccountAccess" varchar, "SiteAccess" varchar, "LanguageId" integer,
    "SessionTime" integer)
LANGUAGE sql AS $$
    SELECT u.UserName, u.GroupID, a.FirstName, a.LastName, u.Password, u.SiteId, a.EmpID, u.SiteAdmin, u.UserType,
        a.SMS, a.Fax, a.Email, a.Phone, a.CellPhone, a.Address1, a.Address2, u.Status, u.TimeStamp, u.udPageSize,
        g.AccountPermission, g.SitePermission, u.LanguageId, u.SessionTime
    FROM Users u JOIN AddressBook a ON a.UserId = u.UserId LEFT JOIN SecurityGroups g ON g.GroupID = u.GroupID
    WHERE u.UserName = vUserName;
$$;

-- A user, for editing.
CREATE OR REPLACE FUNCTION stp_GetUserToEdit(vUserName varchar)
RETURNS TABLE ("UserName" varchar, "GroupID" integer, "FirstName" varchar, "LastName" varchar, "Password" varchar,
    "SiteId" integer, "EmpID" varchar, "SiteAdmin" boolean, "UserType" varchar, "SMS" varchar, "Fax" varchar,
    "Email" varchar, "Phone" varchar, "CellPhone" varchar, "Address1" varchar, "Address2" varchar, "Status" boolean,
    "TimeStamp" bigint, "udPageSize" integer, "LanguageId" integer, "SessionTime" integer)
LANGUAGE sql AS $$
    SELECT "UserName", "GroupID", "FirstName", "LastName", "Password", "SiteId", "EmpID", "SiteAdmin", "UserType",
        "SMS", "Fax", "Email", "Phone", "CellPhone", "Address1", "Address2", "Status", "TimeStamp", "udPageSize",
        "LanguageId", "SessionTime"
    FROM stp_AuthenticateUser(vUserName);
$$;

-- The address book, for filtering: each entry's id, name and whether it is a user.
CREATE OR REPLACE FUNCTION stp_GetAddressBookFilterData()
RETURNS TABLE ("UserId" uuid, "FirstName" varchar, "LastName" varchar, "EmpID" varchar, "Company" varchar, "IsUser" boolean)
LANGUAGE sql AS $$
    SELECT a.UserId, a.FirstName, a.LastName, a.EmpID, a.Company, EXISTS (SELECT 1 FROM Users u WHERE u.UserId = a.UserId)
    FROM AddressBook a ORDER BY a.LastName, a.FirstName;
$$;

-- One address book entry.
CREATE OR REPLACE FUNCTION stp_GetAddressBookUserDetail(nvUserID text)
RETURNS TABLE ("FirstName" varchar, "LastName" varchar, "EmpID" varchar, "SMS" varchar, "Fax" varchar, "Email" varchar,
    "Phone" varchar, "CellPhone" varchar, "Address1" varchar, "Address2" varchar, "City" varchar, "State" varchar, "ZipCode" varchar)
LANGUAGE sql AS $$
    SELECT FirstName, LastName, EmpID, SMS, Fax, Email, Phone, CellPhone, Address1, Address2, City, State, ZipCode
    FROM AddressBook WHERE UserId = nvUserID::uuid;
$$;

-- The security groups a group may give: all of them for the administrators' group, else all but it.
CREATE OR REPLACE FUNCTION stp_GroupTypeNames(vGroupID varchar)
RETURNS TABLE ("GroupID" integer, "Name" varchar)
LANGUAGE sql AS $$
    SELECT GroupID, Name FROM SecurityGroups
    WHERE vGroupID = '1' OR GroupID <> 1 ORDER BY Name;
$$;

CREATE OR REPLACE FUNCTION stp_GetCompanyName()
RETURNS varchar LANGUAGE sql AS $$
    SELECT coalesce(CompanyName, '') FROM SystemSettings LIMIT 1;
$$;

-- User names starting with the text given (all for an empty one).
CREATE OR REPLACE FUNCTION stp_GetUserNames(UserName varchar)
RETURNS TABLE ("UserName" varchar, "FirstName" varchar, "LastName" varchar)
LANGUAGE sql AS $$
    SELECT u.UserName, a.FirstName, a.LastName FROM Users u JOIN AddressBook a ON a.UserId = u.UserId
    WHERE u.UserName ILIKE coalesce(stp_GetUserNames.UserName, '') || '%' ORDER BY u.UserName;
$$;

-- Gives the address book entry UserId a log-on; IsUserCreated is false when the user name is taken.
CREATE OR REPLACE FUNCTION stp_createnewuser(Password varchar, GroupId integer, UserName varchar, UserType varchar,
    Status boolean, vName varchar, UserId uuid, OUT IsUserCreated boolean, LoginName varchar DEFAULT NULL,
    PageSize integer DEFAULT 50, LanguageId integer DEFAULT 0, SessionTime integer DEFAULT 20)
LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Users u WHERE u.UserName = stp_createnewuser.UserName) THEN
        IsUserCreated := false;
        RETURN;
    END IF;
    INSERT INTO Users (UserName, UserId, Password, GroupID, UserType, Status, udPageSize, LanguageId, SessionTime)
    VALUES (stp_createnewuser.UserName, stp_createnewuser.UserId, stp_createnewuser.Password, stp_createnewuser.GroupId,
        stp_createnewuser.UserType, stp_createnewuser.Status, coalesce(PageSize, 50), coalesce(stp_createnewuser.LanguageId, 0),
        coalesce(stp_createnewuser.SessionTime, 20));
    PERFORM audit_log(LoginName, 'Users', 'User ' || stp_createnewuser.UserName || ' (' || coalesce(vName, '') || ') created');
    IsUserCreated := true;
END $$;

-- Updates a user when its time stamp is still inChgTimeStamp: 1, else 0 (changed meanwhile).
CREATE OR REPLACE FUNCTION stp_updateuser(Password varchar, GroupId integer, Status varchar, UserName varchar,
    LoginName varchar, inChgTimeStamp bigint, PageSize integer DEFAULT 50, LanguageId integer DEFAULT 0,
    SessionTime integer DEFAULT 20, OUT c refcursor, OUT return_value integer)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Users u SET Password = coalesce(nullif(stp_updateuser.Password, ''), u.Password), GroupID = stp_updateuser.GroupId,
        Status = stp_updateuser.Status IN ('1', 'True', 'true'), udPageSize = PageSize, LanguageId = stp_updateuser.LanguageId,
        SessionTime = stp_updateuser.SessionTime, TimeStamp = u.TimeStamp + 1
    WHERE u.UserName = stp_updateuser.UserName AND u.TimeStamp = inChgTimeStamp;
    return_value := CASE WHEN FOUND THEN 1 ELSE 0 END;
    IF FOUND THEN
        PERFORM audit_log(LoginName, 'Users', 'User ' || stp_updateuser.UserName || ' updated');
    END IF;
    OPEN c FOR SELECT return_value AS "Result";
END $$;

-- A new address book entry; returns 1, or 0 when the id is taken.
CREATE OR REPLACE FUNCTION stp_addressbookuser(FirstName varchar, LastName varchar, Address1 varchar, Address2 varchar,
    City varchar, State varchar, Zip varchar, Country varchar, Company varchar, EmpId varchar, Email varchar,
    HireDate varchar, Phone varchar, Cell varchar, Fax varchar, Sms varchar, UserId uuid, LoginName varchar,
    Title varchar DEFAULT NULL, TitleForAuditTrail varchar DEFAULT NULL, OUT return_value integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM AddressBook a WHERE a.UserId = stp_addressbookuser.UserId) THEN
        return_value := 0;
        RETURN;
    END IF;
    INSERT INTO AddressBook (UserId, FirstName, LastName, Title, Address1, Address2, City, State, ZipCode, Country, Company,
        EmpID, Email, HireDate, Phone, CellPhone, Fax, SMS)
    VALUES (UserId, FirstName, LastName, Title, Address1, Address2, City, State, Zip, Country, Company, EmpId, Email,
        HireDate, Phone, Cell, Fax, Sms);
    PERFORM audit_log(LoginName, 'Address Book', coalesce(TitleForAuditTrail, 'Entry') || ' ' || coalesce(FirstName, '') || ' ' || coalesce(LastName, '') || ' added');
    return_value := 1;
END $$;

-- A row when the user's password is OldPassword.
CREATE OR REPLACE FUNCTION stp_RetrievePassword(UserName text, OldPassword text)
RETURNS TABLE ("UserName" varchar) LANGUAGE sql AS $$
    SELECT u.UserName FROM Users u WHERE u.UserName = stp_RetrievePassword.UserName AND u.Password = OldPassword;
$$;

-- Updates an address book entry when its time stamp is still inChgTimeStamp: 1, else 0.
CREATE OR REPLACE FUNCTION stp_UpdateAddressBook(FirstName varchar, LastName varchar, Address1 text, Address2 text, City text,
    State text, ZipCode text, Country varchar, Company varchar, EmpId varchar, HireDate varchar, Email varchar, Phone varchar,
    CellPhone text, Fax varchar, SMS varchar, UserId uuid, LoginName varchar, inChgTimeStamp bigint, Title varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    UPDATE AddressBook a SET FirstName = stp_UpdateAddressBook.FirstName, LastName = stp_UpdateAddressBook.LastName,
        Address1 = stp_UpdateAddressBook.Address1, Address2 = stp_UpdateAddressBook.Address2, City = stp_UpdateAddressBook.City,
        State = stp_UpdateAddressBook.State, ZipCode = stp_UpdateAddressBook.ZipCode, Country = stp_UpdateAddressBook.Country,
        Company = stp_UpdateAddressBook.Company, EmpID = stp_UpdateAddressBook.EmpId, HireDate = stp_UpdateAddressBook.HireDate,
        Email = stp_UpdateAddressBook.Email, Phone = stp_UpdateAddressBook.Phone, CellPhone = stp_UpdateAddressBook.CellPhone,
        Fax = stp_UpdateAddressBook.Fax, SMS = stp_UpdateAddressBook.SMS, Title = coalesce(stp_UpdateAddressBook.Title, a.Title),
        TimeStamp = a.TimeStamp + 1
    WHERE a.UserId = stp_UpdateAddressBook.UserId AND (inChgTimeStamp IS NULL OR a.TimeStamp = inChgTimeStamp);
    IF NOT FOUND THEN
        RETURN 0;
    END IF;
    PERFORM audit_log(LoginName, 'Address Book', 'Entry ' || coalesce(stp_UpdateAddressBook.FirstName, '') || ' ' || coalesce(stp_UpdateAddressBook.LastName, '') || ' updated');
    RETURN 1;
END $$;

-- The same, for PhoenixSQL Lite, with the result as the return status.
CREATE OR REPLACE FUNCTION stp_PLite_UpdateAddressBook(FirstName varchar, LastName varchar, Address1 text, Address2 text,
    City text, State text, ZipCode text, Country varchar, Company varchar, EmpId varchar, HireDate varchar, Email varchar,
    Phone varchar, CellPhone text, Fax varchar, SMS varchar, UserId uuid, LoginName varchar, inChgTimeStamp bigint,
    Title varchar DEFAULT NULL, OUT return_value integer)
LANGUAGE sql AS $$
    SELECT stp_UpdateAddressBook(FirstName, LastName, Address1, Address2, City, State, ZipCode, Country, Company, EmpId,
        HireDate, Email, Phone, CellPhone, Fax, SMS, UserId, LoginName, inChgTimeStamp, Title);
$$;

-- Sets a user's password, page size and session time.
CREATE OR REPLACE FUNCTION stp_UpdatePassword(UserId text, NewPassword text, PageSize integer, SessionTime integer, OUT rows_affected integer)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Users u SET Password = NewPassword, udPageSize = PageSize, SessionTime = stp_UpdatePassword.SessionTime, TimeStamp = u.TimeStamp + 1
    WHERE u.UserName = stp_UpdatePassword.UserId;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;

-- One page of the users.
CREATE OR REPLACE FUNCTION stp_GetAllUsersList(vSortBy varchar, vSortDirection varchar, start_Record integer,
    End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open('SELECT u.UserName AS username, a.FirstName AS firstname, a.LastName AS lastname, g.Name AS groupname,
        u.GroupID AS groupid, u.UserType AS usertype, u.Status AS status, a.Email AS email
        FROM Users u JOIN AddressBook a ON a.UserId = u.UserId LEFT JOIN SecurityGroups g ON g.GroupID = u.GroupID',
        vSortBy, vSortDirection, start_Record, End_Record);
$$;

-- 1 when the user is in the group (so may not change it), else 0.
CREATE OR REPLACE FUNCTION stp_CheckGroupsToEdit(vUserName varchar, vGroupID varchar, OUT iResult integer)
LANGUAGE sql AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM Users WHERE UserName = vUserName AND GroupID::varchar = vGroupID) THEN 1 ELSE 0 END;
$$;

-- Deletes the user nvUserName (not oneself): return status 1, else 0.
CREATE OR REPLACE FUNCTION stp_DeleteNewUsers(nvUserName varchar, UserName varchar, vGroupID varchar DEFAULT NULL, OUT return_value integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF nvUserName = stp_DeleteNewUsers.UserName THEN
        return_value := 0;
        RETURN;
    END IF;
    DELETE FROM Users u WHERE u.UserName = nvUserName;
    return_value := CASE WHEN FOUND THEN 1 ELSE 0 END;
    IF FOUND THEN
        PERFORM audit_log(stp_DeleteNewUsers.UserName, 'Users', 'User ' || nvUserName || ' deleted');
    END IF;
END $$;

-- Deletes one polled transaction of a site (or all the site's when TransID is empty); the count deleted.
CREATE OR REPLACE FUNCTION stp_DeleteTransactions(SiteId varchar, bIsIncomplete boolean, TransID varchar)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    DELETE FROM Transactions t WHERE t.SiteId = stp_DeleteTransactions.SiteId::integer
        AND (coalesce(stp_DeleteTransactions.TransID, '') = '' OR t.TransId::varchar = stp_DeleteTransactions.TransID
            OR t.SequenceNumber = stp_DeleteTransactions.TransID);
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN n;
END $$;

-- Deletes a site's communication settings: 1, or 0 when it has none.
CREATE OR REPLACE FUNCTION stp_DeleteCom(vSiteId varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM SiteConnectInfo WHERE SiteId = vSiteId::integer;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- Deletes a fuel provider by id: 1, or 0 when there is none.
CREATE OR REPLACE FUNCTION stp_DeleteFuelProvider(FProvId varchar, LoginName varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM FuelProviders f WHERE f.FProvId::varchar = stp_DeleteFuelProvider.FProvId;
    IF NOT FOUND THEN
        RETURN 0;
    END IF;
    PERFORM audit_log(LoginName, 'Fuel Providers', 'Fuel provider ' || stp_DeleteFuelProvider.FProvId || ' deleted');
    RETURN 1;
END $$;

-- Deletes a security group that no user is in: 1, else 0.
CREATE OR REPLACE FUNCTION stp_DeleteGroups(vID varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Users WHERE GroupID::varchar = vID) THEN
        RETURN 0;
    END IF;
    DELETE FROM SecurityGroups WHERE GroupID::varchar = vID AND GroupID <> 1;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- A new user with its address book entry: 1, or 0 when the user name is taken.
CREATE OR REPLACE FUNCTION stp_InsertNewUser(nvUserName varchar, nvEmpID varchar, nvSSN varchar, nvFirstName varchar,
    nvLastName varchar, nvPassword varchar, nvAddress1 varchar, nvAddress2 varchar, nvCity varchar, nvState varchar,
    nvZipCode varchar, nvPhone varchar, nvCellPhone varchar, dtHireDate varchar, btManager boolean, btMainCont boolean,
    btMemo boolean, nvupdateUserName varchar)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE id uuid := gen_random_uuid();
BEGIN
    IF EXISTS (SELECT 1 FROM Users WHERE UserName = nvUserName) THEN
        RETURN 0;
    END IF;
    INSERT INTO AddressBook (UserId, FirstName, LastName, Address1, Address2, City, State, ZipCode, EmpID, SSN, HireDate,
        Phone, CellPhone, Manager, MainCont, Memo)
    VALUES (id, nvFirstName, nvLastName, nvAddress1, nvAddress2, nvCity, nvState, nvZipCode, nvEmpID, nvSSN, dtHireDate,
        nvPhone, nvCellPhone, btManager, btMainCont, btMemo);
    INSERT INTO Users (UserName, UserId, Password) VALUES (nvUserName, id, nvPassword);
    RETURN 1;
END $$;

-- Updates the user nvupdateUserName (its name becomes nvUserName; an empty password keeps it): 1, else 0.
CREATE OR REPLACE FUNCTION stp_UpdateNewUsers(nvUserName varchar, nvEmpID varchar, nvSSN varchar, nvFirstName varchar,
    nvLastName varchar, nvPassword varchar, nvAddress1 varchar, nvAddress2 varchar, nvCity varchar, nvState varchar,
    nvZipCode varchar, nvPhone varchar, nvCellPhone varchar, dtHireDate varchar, btManager boolean, btMainCont boolean,
    btMemo boolean, nvupdateUserName varchar)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE id uuid;
BEGIN
    SELECT UserId INTO id FROM Users WHERE UserName = nvupdateUserName;
    IF NOT FOUND OR (nvUserName <> nvupdateUserName AND EXISTS (SELECT 1 FROM Users WHERE UserName = nvUserName)) THEN
        RETURN 0;
    END IF;
    UPDATE AddressBook SET FirstName = nvFirstName, LastName = nvLastName, Address1 = nvAddress1, Address2 = nvAddress2,
        City = nvCity, State = nvState, ZipCode = nvZipCode, EmpID = nvEmpID, SSN = nvSSN, HireDate = dtHireDate,
        Phone = nvPhone, CellPhone = nvCellPhone, Manager = btManager, MainCont = btMainCont, Memo = btMemo,
        TimeStamp = TimeStamp + 1
    WHERE UserId = id;
    UPDATE Users SET UserName = nvUserName, Password = coalesce(nullif(nvPassword, ''), Password), TimeStamp = TimeStamp + 1
    WHERE UserName = nvupdateUserName;
    RETURN 1;
END $$;
