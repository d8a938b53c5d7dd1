-- Procedures that ImportExport calls (custom exports).

-- The columns an export of a kind can hold.
CREATE OR REPLACE FUNCTION stp_GetColumnName(ExportTypeId varchar) RETURNS TABLE ("ColumnName" varchar)
LANGUAGE sql AS $$ SELECT ColumnName FROM ExportColumns e WHERE e.ExportTypeId = stp_GetColumnName.ExportTypeId ORDER BY ColumnName; $$;
CREATE OR REPLACE FUNCTION stp_GetColumnlistInfo() RETURNS SETOF ExportColumns
LANGUAGE sql AS $$ SELECT * FROM ExportColumns ORDER BY ExportTypeId, ColumnName; $$;

-- The kinds of data to export, and the file types.
CREATE OR REPLACE FUNCTION SP_GetDropDownBind() RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE k refcursor := 'kinds'; f refcursor := 'filetypes';
BEGIN
    OPEN k FOR SELECT DISTINCT ExportTypeId AS "ExportTypeId" FROM ExportColumns ORDER BY 1; RETURN NEXT k;
    OPEN f FOR SELECT FileType AS "FileType" FROM ExportFileTypes ORDER BY 1; RETURN NEXT f;
END $$;

CREATE OR REPLACE FUNCTION stp_GetCustomExportInfo()
RETURNS TABLE ("ID" integer, "FileName" varchar, "FieldColumn" text, "FileType" varchar, "CreatedAt" timestamp)
LANGUAGE sql AS $$ SELECT ID, FileName, FieldColumn::text, FileType, CreatedAt FROM CustomExports ORDER BY FileName; $$;

-- One page of the export definitions.
CREATE OR REPLACE FUNCTION stp_GetCustomExportData(vGroupId varchar, vSortBy varchar, vSortDirection varchar, vStatus varchar,
    Start_Record integer, End_Record integer, OUT c refcursor, OUT no_results_total integer)
LANGUAGE sql AS $$
    SELECT * FROM page_open('SELECT ID AS id, FileName AS filename, FieldColumn::text AS fieldcolumn, FileType AS filetype,
            CreatedAt AS createdat FROM CustomExports', coalesce(nullif(vSortBy, ''), 'filename'), vSortDirection, Start_Record, End_Record);
$$;

-- How many export definitions have this file name.
CREATE OR REPLACE FUNCTION stp_GetFileNameCount(FileName varchar) RETURNS TABLE ("FileCount" integer)
LANGUAGE sql AS $$ SELECT count(*)::integer FROM CustomExports c WHERE lower(c.FileName) = lower(stp_GetFileNameCount.FileName); $$;

-- Adds (Mode Insert), changes (Update) or deletes (Delete) export definition ID: the count written.
CREATE OR REPLACE FUNCTION stp_InsertCustomExport(FileName varchar, FieldColumn xml, FileType varchar, ID varchar, Mode varchar,
    OUT rows_affected integer)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    CASE upper(coalesce(Mode, ''))
        WHEN 'UPDATE' THEN
            UPDATE CustomExports c SET FileName = FileName, FieldColumn = FieldColumn, FileType = FileType WHERE c.ID::varchar = ID;
        WHEN 'DELETE' THEN
            DELETE FROM CustomExports c WHERE c.ID::varchar = ID;
        ELSE
            INSERT INTO CustomExports (FileName, FieldColumn, FileType) VALUES (FileName, FieldColumn, FileType);
    END CASE;
    GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;

-- Card numbers, and a card's time stamp.
CREATE OR REPLACE FUNCTION stp_GetCardNoInfo() RETURNS TABLE ("CardNumber" varchar)
LANGUAGE sql AS $$ SELECT CardNumber FROM Cards WHERE NOT Deleted ORDER BY CardNumber; $$;
CREATE OR REPLACE FUNCTION stp_GetCardNoTimeStampInfo(CardNumber varchar) RETURNS TABLE ("CardNumber" varchar, "TimeStamp" bigint)
LANGUAGE sql AS $$ SELECT c.CardNumber, c.TimeStamp FROM Cards c WHERE c.CardNumber = stp_GetCardNoTimeStampInfo.CardNumber; $$;
