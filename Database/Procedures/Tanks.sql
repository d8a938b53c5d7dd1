-- Procedures that Tanks calls.

-- iResult: 1 when the site has the tank, else 0.
CREATE OR REPLACE FUNCTION stp_CheckTanks(vSiteId varchar, vTankId varchar, OUT iResult integer)
LANGUAGE sql AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM SiteTanks WHERE SiteId = vSiteId::integer AND TankId = vTankId) THEN 1 ELSE 0 END;
$$;
