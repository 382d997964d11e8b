-- Revisions: each keeps a copy of these 11 tables, tagged with rev_id.
CREATE TABLE tbl_revisions (
  id uuid NOT NULL PRIMARY KEY,
  revision integer NOT NULL,
  parent_rev uuid,
  comment text,
  createusr text,
  createdate timestamp with time zone,
  changeusr text,
  changedate timestamp with time zone
);
CREATE TABLE tbl_column_definitions_rev (LIKE tbl_column_definitions);
ALTER TABLE tbl_column_definitions_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
CREATE TABLE tbl_contextinformation_rev (LIKE tbl_contextinformation);
ALTER TABLE tbl_contextinformation_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
CREATE TABLE tbl_cultures_rev (LIKE tbl_cultures);
ALTER TABLE tbl_cultures_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
CREATE TABLE tbl_datasource_rev (LIKE tbl_datasource);
ALTER TABLE tbl_datasource_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
CREATE TABLE tbl_datasource_files_rev (LIKE tbl_datasource_files);
ALTER TABLE tbl_datasource_files_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
CREATE TABLE tbl_expand_rev (LIKE tbl_expand);
ALTER TABLE tbl_expand_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
CREATE TABLE tbl_fontinfo_rev (LIKE tbl_fontinfo);
ALTER TABLE tbl_fontinfo_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
CREATE TABLE tbl_lengthinfo_rev (LIKE tbl_lengthinfo);
ALTER TABLE tbl_lengthinfo_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
CREATE TABLE tbl_translation_rev (LIKE tbl_translation);
ALTER TABLE tbl_translation_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
CREATE TABLE tbl_translation_contextinfo_rev (LIKE tbl_translation_contextinfo);
ALTER TABLE tbl_translation_contextinfo_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
CREATE TABLE tbl_translation_header_rev (LIKE tbl_translation_header);
ALTER TABLE tbl_translation_header_rev ADD rev_id uuid NOT NULL REFERENCES tbl_revisions ON DELETE CASCADE;
