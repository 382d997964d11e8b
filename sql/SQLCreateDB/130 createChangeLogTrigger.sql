-- createtrigger(<table>): (re)creates the trigger function <table>_tup() and its
-- AFTER UPDATE trigger. For every column an update changes, the trigger queues one
-- tbl_changelog row for each other connected client (tbl_connectedclients); the
-- client's polling thread reads and deletes its rows. The table needs an "id" column.
CREATE OR REPLACE FUNCTION createtrigger(tablename text)
RETURNS void AS
$BODY$
BEGIN
  EXECUTE format($f$
CREATE OR REPLACE FUNCTION %I() RETURNS trigger AS
$t$
DECLARE
  col record;
  oldrow jsonb;
  newrow jsonb;
BEGIN
  IF NOT EXISTS (SELECT 1 FROM tbl_connectedclients
                  WHERE currentconnectionid IS DISTINCT FROM pg_backend_pid()) THEN
    RETURN NEW;
  END IF;
  oldrow := to_jsonb(OLD);
  newrow := to_jsonb(NEW);
  FOR col IN
    SELECT a.attname::text AS name, t.typname::text AS typ
      FROM pg_attribute a JOIN pg_type t ON t.oid = a.atttypid
     WHERE a.attrelid = TG_RELID AND a.attnum > 0 AND NOT a.attisdropped
  LOOP
    IF (oldrow -> col.name) IS DISTINCT FROM (newrow -> col.name) THEN
      INSERT INTO tbl_changelog (clientid, tablename, refid, columnname, dtype, oldvalue, newvalue)
      SELECT c.clientconnectionid, TG_TABLE_NAME, NEW.id, col.name, col.typ,
             convert_to(coalesce(oldrow ->> col.name, ''), 'UTF8'),
             convert_to(coalesce(newrow ->> col.name, ''), 'UTF8')
        FROM tbl_connectedclients c
       WHERE c.currentconnectionid IS DISTINCT FROM pg_backend_pid();
    END IF;
  END LOOP;
  RETURN NEW;
END;
$t$ LANGUAGE plpgsql$f$, tablename || '_tup');
  EXECUTE format('DROP TRIGGER IF EXISTS %I ON %I', tablename || '_tup', tablename);
  EXECUTE format('CREATE TRIGGER %I AFTER UPDATE ON %I FOR EACH ROW EXECUTE PROCEDURE %I()',
                 tablename || '_tup', tablename, tablename || '_tup');
END;
$BODY$
LANGUAGE plpgsql VOLATILE;
