#!/bin/sh
# Stands in for the SQL Server, MS Access and Visual FoxPro ODBC data sources: psqlodbc registered
# under those driver names in <folder>/odbcinst.ini, and a throwaway PostgreSQL cluster on
# 127.0.0.1:1433 holding one database for each stubs/odbc/*.sql (named after the file, or by a first
# line "-- databases: NAME ..."; each listed database gets the file), search_path dbo, public.
# Rerunning reloads them.
# Run as root: sh stubs/odbc/start.sh [folder, default /tmp/sync-pg]; then ". stubs/odbc/env.sh".
set -e
D=${1:-/tmp/sync-pg}
HERE=$(cd "$(dirname "$0")" && pwd)
BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
DRV=$(dpkg -L odbc-postgresql | grep '/psqlodbcw\.so$' | head -n 1)
mkdir -p "$D"
for n in "SQL Server" "Microsoft Access Driver (*.mdb)" "Microsoft Visual FoxPro Driver"; do
  printf '[%s]\nDriver=%s\n' "$n" "$DRV"
done > "$D/odbcinst.ini"
if [ ! -f "$D/pgdata/PG_VERSION" ]; then
  install -d -o postgres -g postgres -m 700 "$D/pgdata"
  runuser -u postgres -- "$BIN/initdb" -D "$D/pgdata" -U postgres --auth-local=trust --auth-host=scram-sha-256 -E UTF8 --locale=C.UTF-8 >/dev/null
fi
install -d -o postgres -g postgres "$D/sock"
[ -f "$D/pg.log" ] || install -o postgres -g postgres -m 644 /dev/null "$D/pg.log"
runuser -u postgres -- "$BIN/pg_ctl" -D "$D/pgdata" status >/dev/null 2>&1 ||
  runuser -u postgres -- "$BIN/pg_ctl" -D "$D/pgdata" -l "$D/pg.log" -w -o "-c listen_addresses=127.0.0.1 -c port=1433 -c unix_socket_directories=$D/sock" start >/dev/null
export PGOPTIONS="-c client_min_messages=warning"
PSQL="$BIN/psql -h $D/sock -p 1433 -v ON_ERROR_STOP=1 -q"
$PSQL -U postgres -d postgres -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'sync'" | grep -q 1 ||
  $PSQL -U postgres -d postgres -c "CREATE ROLE sync LOGIN PASSWORD 'sync'"
for f in "$HERE"/*.sql; do
  names=$(sed -n '1s/^-- databases: *//p' "$f")
  for db in ${names:-$(basename "$f" .sql)}; do
    $PSQL -U postgres -d postgres -c "DROP DATABASE IF EXISTS \"$db\" WITH (FORCE)" -c "CREATE DATABASE \"$db\" OWNER sync" \
      -c "ALTER DATABASE \"$db\" SET search_path = dbo, public"
    $PSQL -U sync -d "$db" -f "$f"
    echo "loaded $db from $(basename "$f")"
  done
done
