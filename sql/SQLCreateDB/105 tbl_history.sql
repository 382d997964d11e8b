-- Undo/redo log of text edits, per session (usersessionid).
CREATE TABLE tbl_history
(
  idx serial NOT NULL,
  tid integer,
  culture text,
  columnname text,
  sourcetable text,
  oldvalue text,
  newvalue text,
  usersessionid integer,
  createdate timestamp without time zone,
  createusr text,
  CONSTRAINT pk_tbl_history PRIMARY KEY (idx)
);
