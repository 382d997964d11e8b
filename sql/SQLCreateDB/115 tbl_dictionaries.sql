-- Connected translation memories and terminologies: 'name@host:port', 'PGTM' | 'PGTerm'.
-- Filled by a positional insert, so keep the column order.
CREATE TABLE tbl_dictionaries
(
  dictionary text NOT NULL,
  dictionarytype text NOT NULL,
  CONSTRAINT pk_tbl_dictionaries PRIMARY KEY (dictionary, dictionarytype)
);
