-- Translation database 11 -> 12 (UpgradeDBTrn, which then recreates the change-log
-- triggers): per-culture custom flags on tbl_translation, in the grid as "customflags|<culture>".
ALTER TABLE tbl_translation ADD COLUMN IF NOT EXISTS customflags integer NOT NULL DEFAULT 0;
ALTER TABLE tbl_translation_rev ADD COLUMN IF NOT EXISTS customflags integer NOT NULL DEFAULT 0;
INSERT INTO tbl_column_definitions (columnname, sourcetable, readonly, visible, columntype, displayname, xmlexportfield, defaultvalue, isunique)
SELECT 'customflags', 'tbl_translation', false, true, 'Int64', 'Custom Flags', 'customflags', '0', false
 WHERE NOT EXISTS (SELECT 1 FROM tbl_column_definitions WHERE columnname = 'customflags' AND sourcetable = 'tbl_translation');
INSERT INTO tbl_column_definitions_rev (columnname, sourcetable, readonly, visible, columntype, displayname, xmlexportfield, defaultvalue, isunique, rev_id)
SELECT 'customflags', 'tbl_translation', false, true, 'Int64', 'Custom Flags', 'customflags', '0', false, r.id
  FROM tbl_revisions r
 WHERE NOT EXISTS (SELECT 1 FROM tbl_column_definitions_rev d
                    WHERE d.rev_id = r.id AND d.columnname = 'customflags' AND d.sourcetable = 'tbl_translation');
