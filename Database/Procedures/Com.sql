-- Procedures that Com calls (site communication settings).

-- A site's connection settings (the caller sends the values by position).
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
        defaultConn, phoneport, UserName, ModemInitString);
$$;

-- The site's connection settings row, if the site already has one.
CREATE OR REPLACE FUNCTION stp_CheckForSiteConnectInfoIdDup(SiteId varchar)
RETURNS TABLE ("SiteId" integer) LANGUAGE sql AS $$
    SELECT c.SiteId FROM SiteConnectInfo c WHERE c.SiteId = stp_CheckForSiteConnectInfoIdDup.SiteId::integer;
$$;
