-- Imported source files; their contents are in tbl_datasource_files.
CREATE TABLE tbl_datasource
(
  id serial NOT NULL,
  sourcefilename text,
  sourcefiletype text,
  applicationtype text,
  CONSTRAINT pk_tbl_datasource PRIMARY KEY (id)
);
