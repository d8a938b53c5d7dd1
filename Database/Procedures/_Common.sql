-- Helpers that the procedures share (loaded before the other procedure files).

-- Appends to the audit trail.
CREATE OR REPLACE FUNCTION audit_log(vUser varchar, vModule varchar, vDescription varchar)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO AuditTrail (UserName, Module, Description) VALUES (vUser, vModule, vDescription);
$$;

-- A varchar id as SQL Server converts it to int: blank is 0.
CREATE OR REPLACE FUNCTION sql_int(v varchar) RETURNS integer
LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN trim(v) = '' THEN 0 ELSE v::integer END; $$;

-- Whether group vGroupId sees a row of group iGroupId: group 1 (Administrators) and no group see every row.
CREATE OR REPLACE FUNCTION in_group(vGroupId varchar, iGroupId integer) RETURNS boolean
LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce(vGroupId, '') IN ('', '1') OR iGroupId::varchar = vGroupId; $$;

-- Opens a cursor on one page of a query: rows iStart to iEnd (1-based; 0 or NULL for all), sorted by
-- the named output column (lower-case name) and direction; the total row count comes back too.
CREATE OR REPLACE FUNCTION page_open(query text, vSortBy varchar, vSortDirection varchar, iStart integer, iEnd integer,
    OUT c refcursor, OUT total integer)
LANGUAGE plpgsql AS $$
DECLARE
    orderBy text := CASE WHEN coalesce(trim(vSortBy), '') = '' THEN '1' ELSE quote_ident(lower(trim(vSortBy))) END
        || CASE WHEN upper(trim(coalesce(vSortDirection, ''))) IN ('DESC', 'DESCENDING') THEN ' DESC' ELSE ' ASC' END;
BEGIN
    EXECUTE 'SELECT count(*) FROM (' || query || ') q' INTO total;
    OPEN c FOR EXECUTE 'SELECT * FROM (' || query || ') q ORDER BY ' || orderBy
        || CASE WHEN coalesce(iStart, 0) > 0 AND coalesce(iEnd, 0) >= iStart
                THEN ' LIMIT ' || (iEnd - iStart + 1) || ' OFFSET ' || (iStart - 1) ELSE '' END;
END $$;

-- PHOENIXSQL or PHOENIXSQLLITE: which procedures the libraries use where the two differ.
CREATE OR REPLACE FUNCTION stp_getSystemType()
RETURNS TABLE ("SYSTEM_TYPE" varchar) LANGUAGE sql AS $$
    SELECT SystemType FROM SystemSettings LIMIT 1;
$$;
