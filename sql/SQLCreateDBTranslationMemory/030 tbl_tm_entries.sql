-- One translation unit: source text, target text; entries of one group share groupid.
CREATE TABLE tbl_tm_entries
(
  id uuid NOT NULL PRIMARY KEY,
  sourceid uuid NOT NULL REFERENCES tbl_tm_texts(id) ON DELETE CASCADE,
  targetid uuid NOT NULL REFERENCES tbl_tm_texts(id) ON DELETE CASCADE,
  groupid uuid NOT NULL,
  projectname text,
  istemporary boolean NOT NULL,
  createdate timestamp with time zone,
  createid text,
  changedate timestamp with time zone,
  changeid text,
  contenttype text
);
