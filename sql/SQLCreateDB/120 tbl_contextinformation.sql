-- Context information (images, HTML, ...) and its links to texts (tid -> cid).
CREATE TABLE tbl_contextinformation
(
  id integer NOT NULL,
  datatype text,
  title text DEFAULT '',
  description text DEFAULT '',
  content bytea,
  createusr text,
  createdate timestamp without time zone,
  changeusr text,
  changedate timestamp without time zone,
  CONSTRAINT pk_tbl_contextinformation PRIMARY KEY (id)
);
CREATE TABLE tbl_translation_contextinfo
(
  tid integer,
  cid integer
);
