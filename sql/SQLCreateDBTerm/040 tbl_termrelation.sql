CREATE TABLE tbl_termrelation
(
  id uuid NOT NULL,
  termid uuid NOT NULL,
  PRIMARY KEY (id, termid),
  CONSTRAINT tbl_termrelation_termid_fkey FOREIGN KEY (termid) REFERENCES tbl_term (id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE
);
