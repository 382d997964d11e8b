-- Terminology database (term_<name>), schema version 7.
-- Run in name order by PostgresDBTerminology.PrepareTerminology, which then writes the
-- one tbl_info row (version 7); UpgradeDBTrmPG takes the database to 10 (contains_term,
-- the rel/trm tables that replace tbl_term/tbl_subterm/tbl_termrelation, trm.pri).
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
  sourcelanguage character varying(10) NOT NULL,
  createdate timestamp with time zone,
  createusr character varying(255),
  changedate timestamp with time zone,
  changeusr character varying(255),
  dailyexportto character varying(255),
  CONSTRAINT pk_tbl_info PRIMARY KEY (infoid)
);
