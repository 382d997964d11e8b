-- Length limits of the imported texts; fontid refers to tbl_fontinfo.id.
CREATE TABLE tbl_lengthinfo
(
  id uuid NOT NULL,
  lengthref text,
  maxwidth integer,
  maxheight integer,
  maxchars integer,
  maxlines integer,
  fontid uuid,
  CONSTRAINT pk_tbl_lengthinfo PRIMARY KEY (id)
);
