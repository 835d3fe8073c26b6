#!/bin/bash
# Starts the API stand-in on 127.0.0.1:<port> over a fresh copy of data/ in <run folder>, adding the
# update files the program fetches, built from this checkout (run `dotnet build sync.sln` first):
# ApplicationUpdate/exeUpdate/v1/syncUpdater.zip (stubs/updater's syncUpdater.exe) and
# ApplicationUpdate/exeUpdate/sync.zip (bin/Debug/net48's sync.exe and dlls). The server runs in the
# background (pid in <run folder>/server.pid, log in server.log).
# Usage: bash stubs/api-server/start.sh <port> <run folder>
set -euo pipefail
HERE=$(cd "$(dirname "$0")" && pwd)
rm -rf "$2" && cp -r "$HERE/data" "$2"
python3 - "$HERE/../.." "$2/ApplicationUpdate/exeUpdate" <<'PY'
import glob, os, sys, zipfile
repo, out = sys.argv[1:]
def pack(name, files):
    os.makedirs(os.path.dirname(out + name), exist_ok=True)
    with zipfile.ZipFile(out + name, "w", zipfile.ZIP_DEFLATED) as z:
        for f in files: z.write(f, os.path.basename(f))
pack("/v1/syncUpdater.zip", [repo + "/stubs/updater/bin/Debug/net48/syncUpdater.exe"])
pack("/sync.zip", [repo + "/bin/Debug/net48/sync.exe"] + glob.glob(repo + "/bin/Debug/net48/*.dll"))
PY
mono "$HERE/bin/Debug/net48/api-server.exe" "$1" "$2" > "$2/server.log" 2>&1 &
echo $! > "$2/server.pid"
