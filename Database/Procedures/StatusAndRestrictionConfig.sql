-- Procedures for the lookup codes (StatusAndRestrictionConfig; Accounts reads them too). The insert
-- and update procedures take the code, its description and the user; each returns Result 1, or 0
-- when the code exists (insert) or is unknown (update). A delete returns 1, or 0 when the code is in
-- use or unknown.

-- The rows of a lookup table by its name (the module name).
CREATE OR REPLACE FUNCTION stp_GetTableDatas(vTableName varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    c refcursor := 'tabledata';
    t text := CASE lower(vTableName)
        WHEN 'cardstatus' THEN 'CardStatus' WHEN 'products' THEN 'Products' WHEN 'prodrestrictions' THEN 'ProdRestrictions'
        WHEN 'prodrestriction' THEN 'ProdRestrictions' WHEN 'qtyrestrictions' THEN 'QtyRestrictions'
        WHEN 'qtyrestriction' THEN 'QtyRestrictions' WHEN 'reasonability' THEN 'Reasonability'
        WHEN 'chipkeydailylimits' THEN 'ChipKeyDailyLimits' WHEN 'prompts' THEN 'Prompts' WHEN 'accounts' THEN 'Accounts'
        WHEN 'site' THEN 'Site' WHEN 'transactions' THEN 'Transactions' WHEN 'sitetanks' THEN 'SiteTanks'
        WHEN 'sitepumps' THEN 'SitePumps' WHEN 'sitegauge' THEN 'SiteGauge' WHEN 'gaugetypes' THEN 'GaugeTypes' END;
BEGIN
    IF t IS NULL THEN
        RAISE EXCEPTION 'Invalid table name %', vTableName;
    END IF;
    OPEN c FOR EXECUTE 'SELECT * FROM ' || t;
    RETURN NEXT c;
END $$;

CREATE OR REPLACE FUNCTION stp_InsertCardStatus(StatCode varchar, Description varchar, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO CardStatus VALUES (StatCode, Description) ON CONFLICT DO NOTHING;
    IF FOUND THEN PERFORM audit_log(UserName, 'Card Status', 'Card status ' || StatCode || ' added'); END IF;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_UpdateCardStatus(StatCode varchar, Description varchar, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE CardStatus s SET Description = stp_UpdateCardStatus.Description WHERE s.StatCode = stp_UpdateCardStatus.StatCode;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_DeleteCardStatus(vStatCode varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Accounts WHERE StatCode = vStatCode) OR EXISTS (SELECT 1 FROM Cards WHERE StatCode = vStatCode) THEN
        RETURN 0;
    END IF;
    DELETE FROM CardStatus WHERE StatCode = vStatCode;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_GetAllProducts()
RETURNS TABLE ("ProdCode" varchar, "Description" varchar, "ShortName" varchar, "AffectsMPG" boolean, "Price" numeric)
LANGUAGE sql AS $$
    SELECT ProdCode, Description, ShortName, AffectsMPG, Price FROM Products ORDER BY ProdCode;
$$;

CREATE OR REPLACE FUNCTION stp_InsertProduct(ProdCode varchar, Description varchar, ShortName varchar DEFAULT NULL,
    AffectsMPG boolean DEFAULT false, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO Products (ProdCode, Description, ShortName, AffectsMPG) VALUES (ProdCode, Description, ShortName, coalesce(AffectsMPG, false))
    ON CONFLICT DO NOTHING;
    IF FOUND THEN PERFORM audit_log(UserName, 'Products', 'Product ' || ProdCode || ' added'); END IF;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_UpdateProducts(ProdCode varchar, Description varchar, ShortName varchar DEFAULT NULL,
    AffectsMPG boolean DEFAULT false, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Products p SET Description = stp_UpdateProducts.Description, ShortName = stp_UpdateProducts.ShortName,
        AffectsMPG = coalesce(stp_UpdateProducts.AffectsMPG, false)
    WHERE p.ProdCode = stp_UpdateProducts.ProdCode;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_DeleteProducts(vProdId varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM Products WHERE ProdCode = vProdId;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_InsertProdRestrict(ProdRestrictCode varchar, Description varchar, Products varchar DEFAULT NULL, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO ProdRestrictions VALUES (ProdRestrictCode, Description, Products) ON CONFLICT DO NOTHING;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_UpdateProdRestrict(ProdRestrictCode varchar, Description varchar, Products varchar DEFAULT NULL, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE ProdRestrictions r SET Description = stp_UpdateProdRestrict.Description, Products = stp_UpdateProdRestrict.Products
    WHERE r.ProdRestrictCode = stp_UpdateProdRestrict.ProdRestrictCode;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_DeleteProdRestriction(vProdRestrictCode varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Accounts WHERE ProdRestrictCode = vProdRestrictCode) THEN
        RETURN 0;
    END IF;
    DELETE FROM ProdRestrictions WHERE ProdRestrictCode = vProdRestrictCode;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_InsertQtyRestrictions(QtyRestrictCode varchar, Description varchar, Quantity numeric DEFAULT NULL, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO QtyRestrictions VALUES (QtyRestrictCode, Description, Quantity) ON CONFLICT DO NOTHING;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_UpdateQtyRestrict(QtyRestrictCode varchar, Description varchar, Quantity numeric DEFAULT NULL, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE QtyRestrictions q SET Description = stp_UpdateQtyRestrict.Description, Quantity = stp_UpdateQtyRestrict.Quantity
    WHERE q.QtyRestrictCode = stp_UpdateQtyRestrict.QtyRestrictCode;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_DeleteQtyRestriction(vQtyRestrictCode varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Accounts WHERE QtyRestrictCode = vQtyRestrictCode) THEN
        RETURN 0;
    END IF;
    DELETE FROM QtyRestrictions WHERE QtyRestrictCode = vQtyRestrictCode;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_InsertReasonability(ReasonCode varchar, Description varchar, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO Reasonability VALUES (ReasonCode, Description) ON CONFLICT DO NOTHING;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_UpdateReasonability(ReasonCode varchar, Description varchar, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Reasonability r SET Description = stp_UpdateReasonability.Description WHERE r.ReasonCode = stp_UpdateReasonability.ReasonCode;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_DeleteReasonability(vReasonCode varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM Reasonability WHERE ReasonCode = vReasonCode;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_InsertChipKeyDailyLimits(Code varchar, Description varchar, DailyLimit numeric DEFAULT NULL, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO ChipKeyDailyLimits VALUES (Code, Description, DailyLimit) ON CONFLICT DO NOTHING;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_UpdateChipKeyDailyLimits(Code varchar, Description varchar, DailyLimit numeric DEFAULT NULL, UserName varchar DEFAULT NULL)
RETURNS TABLE ("Result" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE ChipKeyDailyLimits l SET Description = stp_UpdateChipKeyDailyLimits.Description, DailyLimit = stp_UpdateChipKeyDailyLimits.DailyLimit
    WHERE l.Code = stp_UpdateChipKeyDailyLimits.Code;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION stp_DeleteChipKeyDaily(vCode varchar)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM ChipKeyDailyLimits WHERE Code = vCode;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

-- The lists the account and card pages offer.
CREATE OR REPLACE FUNCTION stp_GetCardStatus() RETURNS TABLE ("Code" varchar, "Description" varchar)
LANGUAGE sql AS $$ SELECT StatCode, Description FROM CardStatus ORDER BY StatCode; $$;
CREATE OR REPLACE FUNCTION stp_AccStatus() RETURNS TABLE ("Code" varchar, "Description" varchar)
LANGUAGE sql AS $$ SELECT * FROM stp_GetCardStatus(); $$;
CREATE OR REPLACE FUNCTION stp_GetProducts() RETURNS TABLE ("ProdCode" varchar, "Description" varchar, "ShortName" varchar, "AffectsMPG" boolean, "Price" numeric)
LANGUAGE sql AS $$ SELECT * FROM stp_GetAllProducts(); $$;
CREATE OR REPLACE FUNCTION stp_GetProRestriction() RETURNS TABLE ("ProdRestrictCode" varchar, "Description" varchar, "Products" varchar)
LANGUAGE sql AS $$ SELECT ProdRestrictCode, Description, Products FROM ProdRestrictions ORDER BY ProdRestrictCode; $$;
CREATE OR REPLACE FUNCTION stp_ProductionResCode() RETURNS TABLE ("ProdRestrictCode" varchar, "Description" varchar, "Products" varchar)
LANGUAGE sql AS $$ SELECT * FROM stp_GetProRestriction(); $$;
CREATE OR REPLACE FUNCTION stp_GetQtyRestriction() RETURNS TABLE ("Code" varchar, "Description" varchar, "Quantity" numeric)
LANGUAGE sql AS $$ SELECT QtyRestrictCode, Description, Quantity FROM QtyRestrictions ORDER BY QtyRestrictCode; $$;
CREATE OR REPLACE FUNCTION stp_QtyResCode() RETURNS TABLE ("Code" varchar, "Description" varchar, "Quantity" numeric)
LANGUAGE sql AS $$ SELECT * FROM stp_GetQtyRestriction(); $$;
CREATE OR REPLACE FUNCTION stp_GetReasonability() RETURNS TABLE ("Code" varchar, "Description" varchar)
LANGUAGE sql AS $$ SELECT ReasonCode, Description FROM Reasonability ORDER BY ReasonCode; $$;
CREATE OR REPLACE FUNCTION stp_AllReasonabilityDatas() RETURNS TABLE ("Code" varchar, "Description" varchar)
LANGUAGE sql AS $$ SELECT * FROM stp_GetReasonability(); $$;
CREATE OR REPLACE FUNCTION stp_GetChipKeyDailyLimits() RETURNS TABLE ("Code" varchar, "Description" varchar, "DailyLimit" numeric)
LANGUAGE sql AS $$ SELECT Code, Description, DailyLimit FROM ChipKeyDailyLimits ORDER BY Code; $$;
CREATE OR REPLACE FUNCTION stp_GetChipKeyOdoLOW() RETURNS TABLE ("Code" varchar, "Description" varchar)
LANGUAGE sql AS $$ SELECT Code, Description FROM ChipKeyCodes WHERE Kind = 'L' ORDER BY Code; $$;
CREATE OR REPLACE FUNCTION stp_GetChipKeyOdoHigh() RETURNS TABLE ("Code" varchar, "Description" varchar)
LANGUAGE sql AS $$ SELECT Code, Description FROM ChipKeyCodes WHERE Kind = 'H' ORDER BY Code; $$;
CREATE OR REPLACE FUNCTION stp_GetChipKeyOdoLimits() RETURNS TABLE ("Kind" char, "Code" varchar, "Description" varchar)
LANGUAGE sql AS $$ SELECT Kind, Code, Description FROM ChipKeyCodes WHERE Kind IN ('L', 'H') ORDER BY Kind, Code; $$;
CREATE OR REPLACE FUNCTION stp_GetChipKeyMethod() RETURNS TABLE ("Code" varchar, "Description" varchar)
LANGUAGE sql AS $$ SELECT Code, Description FROM ChipKeyCodes WHERE Kind = 'M' ORDER BY Code; $$;
