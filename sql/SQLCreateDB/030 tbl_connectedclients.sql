-- One row per client that has the database open (newuserlogin).
-- clientconnectionid: backend pid of the client's polling connection, its session id;
-- currentconnectionid: backend pid of the connection the client last edited through.
CREATE TABLE tbl_connectedclients
(
  clientconnectionid integer,
  username text,
  clientid text,
  currentconnectionid integer,
  logindate timestamp without time zone
);
