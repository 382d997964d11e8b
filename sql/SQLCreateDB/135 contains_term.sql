-- contains_term(sentence, term): whether the sentence holds the term as a word
-- (case-insensitive; terms with punctuation are matched as plain substrings).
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
