-- Translation database 12 -> 13 (UpgradeDBTrn): tbl_connectedclients records the
-- connection a client edits through (currentconnectionid), so that the change-log
-- trigger does not queue a client's own changes for it.
ALTER TABLE tbl_connectedclients ADD COLUMN IF NOT EXISTS currentconnectionid integer;
