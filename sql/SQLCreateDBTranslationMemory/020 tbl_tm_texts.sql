CREATE TABLE tbl_tm_texts
(
  id uuid NOT NULL PRIMARY KEY,
  txt text NOT NULL,
  culture character varying(15) NOT NULL
);
