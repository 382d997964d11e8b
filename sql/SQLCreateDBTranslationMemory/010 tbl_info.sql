-- Translation memory database (tm_<name>), schema version 5.
-- Run in name order by PostgresDBTranslationMemory.PrepareTranslationMemory, which then
-- writes the one tbl_info row (version 5, languages = source culture).
CREATE TABLE tbl_info
(
  infoid serial NOT NULL,
  kundennr character varying(6),
  orgname character varying(255),
  statefinished boolean DEFAULT false,
  art character varying(255),
  projektnr character varying(20),
  languages character varying(1024),
  projecttype character varying(1024),
  version integer,
  createdate timestamp with time zone,
  createusr character varying(255),
  changedate timestamp with time zone,
  changeusr character varying(255),
  dailyexportto character varying(255),
  CONSTRAINT pk_tbl_info PRIMARY KEY (infoid)
);
