-- Procedures for the report catalogue (Reports; Accounts and Cards list a module's reports too).

-- A module's reports.
CREATE OR REPLACE FUNCTION stp_Reports(vModuleName varchar)
RETURNS TABLE ("ReportId" integer, "ReportName" varchar, "ReportFile" varchar, "Type" integer, "CardFilter" varchar)
LANGUAGE sql AS $$
    SELECT ReportId, ReportName, ReportFile, Type, CardFilter FROM Reports WHERE ModuleName = vModuleName ORDER BY ReportName;
$$;

-- Adds a report to the catalogue: return status 1, or 0 when the module has a report of that name.
CREATE OR REPLACE FUNCTION stp_rptInsertReport(ReportName varchar, ModuleName varchar, ReportFile varchar, Type integer,
    vLoginName varchar, CardFilter varchar DEFAULT NULL, OUT return_value integer)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF EXISTS (SELECT 1 FROM Reports r WHERE r.ModuleName = ModuleName AND lower(r.ReportName) = lower(ReportName)) THEN
        return_value := 0;
        RETURN;
    END IF;
    INSERT INTO Reports (ReportName, ModuleName, ReportFile, Type, CardFilter, CreatedBy)
    VALUES (ReportName, ModuleName, ReportFile, Type, CardFilter, vLoginName);
    PERFORM audit_log(vLoginName, 'Reports', 'Report ' || ReportName || ' added');
    return_value := 1;
END $$;

-- The reports of a module, sorted by a column.
CREATE OR REPLACE FUNCTION stp_LoadReports(ModuleName varchar, SortBy varchar, SortDirection varchar, vGroupID varchar DEFAULT NULL)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c refcursor := 'reports';
BEGIN
    OPEN c FOR EXECUTE format('SELECT ReportId AS "ReportId", ReportName AS "ReportName", ModuleName AS "ModuleName",
            ReportFile AS "ReportFile", Type AS "Type", CardFilter AS "CardFilter" FROM Reports
        WHERE %L = %L OR ModuleName = %L ORDER BY %I %s', coalesce(ModuleName, ''), '', ModuleName,
        coalesce(nullif(SortBy, ''), 'ReportName'), CASE WHEN upper(SortDirection) LIKE 'DESC%' THEN 'DESC' ELSE 'ASC' END);
    RETURN NEXT c;
END $$;

-- Every report, for choosing one a scheduled event prints.
CREATE OR REPLACE FUNCTION stp_LoadReportsForScheduler(SortBy varchar, SortDirection varchar)
RETURNS SETOF refcursor LANGUAGE sql AS $$ SELECT * FROM stp_LoadReports('', SortBy, SortDirection); $$;
