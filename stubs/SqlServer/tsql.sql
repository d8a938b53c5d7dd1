-- Part of the SQL Server stand-in: the T-SQL functions and operators that the code's literal
-- statements use, as PostgreSQL functions and operators. Loaded by setup.sh before Database/.
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql AS 'SELECT localtimestamp(3)';
CREATE OR REPLACE FUNCTION len(text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim($1))';
CREATE OR REPLACE FUNCTION replicate(text, integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT repeat($1, $2)';
CREATE OR REPLACE FUNCTION serverproperty(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower($1) WHEN 'productversion' THEN '11.0.2100.60' WHEN 'productlevel' THEN 'RTM'
                        WHEN 'edition' THEN 'Express Edition' END $$;
-- CONVERT(varchar, date, style): 101 mm/dd/yyyy, 103 dd/mm/yyyy, 112 yyyymmdd; other values as text.
CREATE OR REPLACE FUNCTION tsql_convert(anyelement, integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN pg_typeof($1)::text NOT LIKE 'timestamp%' AND pg_typeof($1)::text <> 'date' THEN $1::text
              WHEN $2 = 101 THEN to_char($1::timestamp, 'MM/DD/YYYY')
              WHEN $2 = 103 THEN to_char($1::timestamp, 'DD/MM/YYYY')
              WHEN $2 = 112 THEN to_char($1::timestamp, 'YYYYMMDD')
              ELSE to_char($1::timestamp, 'YYYY-MM-DD HH24:MI:SS') END $$;
-- String concatenation with +.
CREATE OR REPLACE FUNCTION tsql_concat(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1 || $2';
DO $$ BEGIN
  CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql_concat);
EXCEPTION WHEN duplicate_function THEN NULL; END $$;
