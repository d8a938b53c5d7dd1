-- Procedures for the report catalogue (Reports; Accounts and Cards list a module's reports too).

-- A module's reports.
CREATE OR REPLACE FUNCTION stp_Reports(vModuleName varchar)
RETURNS TABLE ("ReportId" integer, "ReportName" varchar, "ReportFile" varchar, "Type" integer, "CardFilter" varchar)
LANGUAGE sql AS $$
    SELECT ReportId, ReportName, ReportFile, Type, CardFilter FROM Reports WHERE ModuleName = vModuleName ORDER BY ReportName;
$$;
