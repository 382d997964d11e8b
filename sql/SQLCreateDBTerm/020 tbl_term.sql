CREATE TABLE tbl_term
(
  id uuid NOT NULL PRIMARY KEY,
  type text NOT NULL,
  txt text NOT NULL default '',
  culture text NOT NULL,
  category text,
  partofspeech text,
  createdate timestamp with time zone default current_timestamp,
  createusr text,
  changedate timestamp with time zone,
  changeusr text
);
