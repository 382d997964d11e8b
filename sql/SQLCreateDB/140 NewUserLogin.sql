-- newuserlogin(username, clientid): registers the calling connection as the polling
-- connection of client clientid and returns its session id (the backend pid).
CREATE OR REPLACE FUNCTION newuserlogin(username text, clientid text)
RETURNS integer AS
$BODY$
BEGIN
  PERFORM removenotconnectedusers();
  DELETE FROM tbl_connectedclients c WHERE c.clientid = newuserlogin.clientid;
  INSERT INTO tbl_connectedclients (clientconnectionid, username, clientid, currentconnectionid, logindate)
  VALUES (pg_backend_pid(), newuserlogin.username, newuserlogin.clientid, pg_backend_pid(), now());
  RETURN pg_backend_pid();
END;
$BODY$
LANGUAGE plpgsql VOLATILE;
