CREATE TABLE tbl_datasource_files
(
  id serial NOT NULL,
  datasource_id integer NOT NULL,
  sourcefiledata bytea,
  filename character varying(1000),
  sourcefilecrc bigint,
  CONSTRAINT pk_tbl_datasource_files PRIMARY KEY (id)
);
