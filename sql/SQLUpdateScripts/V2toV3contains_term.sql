-- Translation database 2 -> 3 (UpgradeDBTrn): contains_term(sentence, term), used by
-- the term searches (same as SQLCreateDB/135 contains_term.sql).
CREATE OR REPLACE FUNCTION contains_term(sentence text, term text)
RETURNS boolean AS
$BODY$
BEGIN
IF term ~ E'[\]\[,.;:#+*~?$%&/()}{]' THEN
   RETURN lower(sentence) LIKE '%'||lower(replace(term, '%', E'\\%'))||'%';
ELSE
   RETURN lower(sentence) ~ (E'\\y\\d*'||lower(term)||E'\\d*\\y');
END IF;
END;
$BODY$
LANGUAGE plpgsql VOLATILE
COST 100;
