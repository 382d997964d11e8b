-- One row per text. Import adds a column here (and in tbl_translation_header_rev)
-- for every further column of the imported file.
CREATE TABLE tbl_translation_header
(
  id integer NOT NULL,
  lineno integer,
  sourcefileid integer,
  translatable boolean DEFAULT true,
  contenttype text,
  createdate timestamp without time zone,
  createusr text,
  changedate timestamp without time zone,
  changeusr text,
  CONSTRAINT pk_tbl_translation_header PRIMARY KEY (id)
);
