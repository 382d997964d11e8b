-- Per-user settings; filled by a positional insert, so keep the column order.
CREATE TABLE tbl_userconfig
(
  username text,
  configsection text,
  configkey text,
  configvalue text
);
