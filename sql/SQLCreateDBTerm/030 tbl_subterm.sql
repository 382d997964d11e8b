CREATE TABLE tbl_subterm
(
  id uuid NOT NULL PRIMARY KEY,
  termid uuid NOT NULL,
  type text NOT NULL,
  txt text NOT NULL default '',
  createdate timestamp with time zone default current_timestamp,
  createusr text,
  changedate timestamp with time zone,
  changeusr text,
  CONSTRAINT tbl_subterm_termid_fkey FOREIGN KEY (termid) REFERENCES tbl_term (id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE
);
