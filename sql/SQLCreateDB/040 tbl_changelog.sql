-- Changes made by one client, queued for each other connected client (clientid =
-- its clientconnectionid); old and new value as UTF-8 text, dtype = pg_type.typname.
CREATE TABLE tbl_changelog
(
  changelogid serial NOT NULL,
  clientid integer,
  tablename text,
  refid integer,
  columnname text,
  dtype text,
  oldvalue bytea,
  newvalue bytea,
  CONSTRAINT pk_tbl_changelog PRIMARY KEY (changelogid)
);
