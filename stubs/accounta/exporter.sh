#!/bin/sh
# Stands in for ACCOUNTA's exporter, the program the ACCOUNTA pass starts (home.syncStart: the path in
# Auser\exePathForDbCreateReady.txt, working directory = its folder) and whose "true" in fileIsReady.txt
# of the sync.exe folder lets the pass read the DBF tables. Those are already in the ODBC stand-in
# (stubs/odbc/accounta.sql), so it only writes the flag: into folder $1, or else into the folder of the
# sync.exe that started it (its parent process, "mono sync.exe").
DIR=$1
if [ -z "$DIR" ]; then
  cd "/proc/$PPID/cwd" || exit 1
  DIR=$(dirname "$(tr '\0' '\n' < "/proc/$PPID/cmdline" | grep -m 1 'sync\.exe$')")
fi
printf true > "$DIR/fileIsReady.txt"
