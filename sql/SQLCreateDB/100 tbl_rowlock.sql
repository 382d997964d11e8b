-- Cells being edited; usersessionid = the editing client's clientconnectionid.
CREATE TABLE tbl_rowlock
(
  sourcetable text,
  tid integer,
  culture text,
  columnname text,
  username text,
  usersessionid integer
);
