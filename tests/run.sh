#!/bin/bash
# The README's test command: builds, starts the stand-ins (ODBC over PostgreSQL, the vendor's API
# on 127.0.0.1:8090 over a copy of its data) and runs the tests under Xvfb and Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build sync.sln
bash stubs/odbc/start.sh /tmp/sync-pg
. stubs/odbc/env.sh empire /tmp/sync-pg
bash stubs/api-server/start.sh 8090 /tmp/sync-api
trap 'kill $(cat /tmp/sync-api/server.pid)' EXIT
export MONO_IOMAP=all LANG=en_US.UTF-8 SYNC_API_DATA=/tmp/sync-api
xvfb-run -a dotnet test tests/tests.csproj --no-build "$@"
