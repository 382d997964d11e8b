-- One row per text (tid = tbl_translation_header.id) and culture.
CREATE TABLE tbl_translation
(
  id serial NOT NULL,
  tid integer,
  culture text,
  txt text DEFAULT '',
  createdate timestamp without time zone,
  createusr text,
  changedate timestamp without time zone,
  changeusr text,
  editstate character varying(50) DEFAULT 'NotEdited',
  customflags integer NOT NULL DEFAULT 0,
  CONSTRAINT pk_tbl_translation PRIMARY KEY (id)
);
