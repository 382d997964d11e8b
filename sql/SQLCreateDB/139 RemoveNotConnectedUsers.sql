-- removenotconnectedusers(): drops the clients whose polling connection is gone,
-- with their cell locks and queued changes.
CREATE OR REPLACE FUNCTION removenotconnectedusers()
RETURNS void AS
$BODY$
BEGIN
  DELETE FROM tbl_connectedclients c
   WHERE c.clientconnectionid IS NULL
      OR NOT EXISTS (SELECT 1 FROM pg_stat_activity a WHERE a.pid = c.clientconnectionid);
  DELETE FROM tbl_rowlock r
   WHERE NOT EXISTS (SELECT 1 FROM tbl_connectedclients c WHERE c.clientconnectionid = r.usersessionid);
  DELETE FROM tbl_changelog l
   WHERE NOT EXISTS (SELECT 1 FROM tbl_connectedclients c WHERE c.clientconnectionid = l.clientid);
END;
$BODY$
LANGUAGE plpgsql VOLATILE;
