-- Grid columns: one row per column of tbl_translation_header and tbl_translation.
CREATE TABLE tbl_column_definitions
(
  columnname text,
  sourcetable text,
  readonly boolean,
  visible boolean,
  columntype text,
  displayname text,
  xmlexportfield text,
  defaultvalue text,
  isunique boolean
);
