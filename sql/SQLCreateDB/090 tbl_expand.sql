-- Compression: every text (fullid) points at the text that stands for it (compressid).
CREATE TABLE tbl_expand
(
  fullid integer NOT NULL,
  compressid integer NOT NULL,
  isambiguous boolean NOT NULL DEFAULT false,
  createdate timestamp without time zone,
  createusr text,
  changedate timestamp without time zone,
  changeusr text,
  CONSTRAINT pk_tbl_expand PRIMARY KEY (fullid)
);
