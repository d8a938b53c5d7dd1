-- Procedures that the service engine's CommonClass calls.

-- Stores the transactions of a poll: <TransData><TransSite/><TransHeader/><TransBody><Trans/>...
-- The header's field letters give the date's field: 2 when they start with 'b', else 5 (MMDDYYYY);
-- the sequence number is field 0. A record the site already has stored (a site that keeps its
-- transactions hands them over at each poll) is not stored again.
CREATE OR REPLACE FUNCTION stp_InsertPollTransData(TransXML text, SiteID varchar, "DateTime" timestamp)
RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    doc xml := xmlparse(DOCUMENT regexp_replace(TransXML, '^\s*<\?xml[^>]*\?>', ''));
    header text := (xpath('/TransData/TransHeader/text()', doc))[1]::text;
    letters text := split_part(header, '/', 1);
    dateIndex integer := CASE WHEN left(letters, 1) = 'b' THEN 3 ELSE 6 END;
    rec text;
    datePart text;
BEGIN
    FOR rec IN SELECT unnest(xpath('/TransData/TransBody/Trans/text()', doc))::text LOOP
        datePart := split_part(rec, '/', dateIndex);
        INSERT INTO Transactions (SiteId, SequenceNumber, TransDate, Record, Header, PollDate)
        SELECT stp_InsertPollTransData.SiteID::integer, split_part(rec, '/', 1),
                CASE WHEN datePart ~ '^\d{8}$' THEN to_date(datePart, 'MMDDYYYY') END, rec, header, "DateTime"
        WHERE NOT EXISTS (SELECT 1 FROM Transactions t WHERE t.SiteId = stp_InsertPollTransData.SiteID::integer AND t.Record = rec);
    END LOOP;
END $$;

-- Ends the site's requests still marked taken once its session is over.
CREATE OR REPLACE FUNCTION Sp_DeadlockCardUpdate(SiteID varchar)
RETURNS void LANGUAGE sql AS $$
    UPDATE PollRequest SET Status = 'Done' WHERE PollRequest.SiteId = Sp_DeadlockCardUpdate.SiteID::integer AND Status = 'InProgress';
$$;
