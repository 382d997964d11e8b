-- Translation database (trans_<name>), schema version 15.
-- Run in name order by AdaDBDS.PrepareDatabase; it then calls createtrigger() for
-- tbl_translation and tbl_translation_header, fills tbl_column_definitions and writes
-- the one tbl_info row (version 15). UpgradeDBTrn then takes the database to 16.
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
  changedate timestamp with time zone,
  createusr character varying(255),
  changeusr character varying(255),
  currentrevision integer,
  changed_from_currentrevision boolean NOT NULL DEFAULT true,
  dailyexportto character varying(255),
  CONSTRAINT pk_tbl_info PRIMARY KEY (infoid)
);
