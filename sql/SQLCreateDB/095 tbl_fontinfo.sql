-- Fonts of the imported files (fonttype 'csv' or 'ttf').
CREATE TABLE tbl_fontinfo
(
  id uuid NOT NULL,
  fontref text,
  fontdata bytea,
  fonttype text,
  CONSTRAINT pk_tbl_fontinfo PRIMARY KEY (id)
);
