#!/bin/bash
# The README's test command: builds, starts the stand-ins (ODBC over PostgreSQL, the vendor's API
# on 127.0.0.1:8090 over a copy of its data) and runs the tests under Xvfb and Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build sync.sln
bash stubs/odbc/start.sh /tmp/sync-pg
. stubs/odbc/env.sh empire /tmp/sync-pg
rm -rf /tmp/sync-api && cp -r stubs/api-server/data /tmp/sync-api
mono stubs/api-server/bin/Debug/net48/api-server.exe 8090 /tmp/sync-api &
API=$!
trap 'kill $API' EXIT
export MONO_IOMAP=all LANG=en_US.UTF-8 SYNC_API_DATA=/tmp/sync-api
xvfb-run -a dotnet test tests/tests.csproj --no-build
