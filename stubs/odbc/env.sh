# Environment for the ODBC stand-in started by stubs/odbc/start.sh (source it; the Access and FoxPro
# connection strings carry no server, so psqlodbc takes these): . stubs/odbc/env.sh [database, default empire] [folder]
export ODBCSYSINI=${2:-/tmp/sync-pg} PGHOST=127.0.0.1 PGPORT=1433 PGUSER=sync PGPASSWORD=sync PGDATABASE=${1:-empire}
