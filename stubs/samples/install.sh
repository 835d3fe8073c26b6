#!/bin/sh
# Copies a sample installation (user.json, year files, Auser settings, the MDB placeholders) into the
# exe folder, replacing the settings of an earlier one; in Auser\ files "{EXE}" becomes the exe folder
# and "{REPO}" the checkout, both absolute. Usage: sh stubs/samples/install.sh <sample> <exe folder>
set -e
SRC=$(cd "$(dirname "$0")/$1" && pwd)
REPO=$(cd "$(dirname "$0")/../.." && pwd)
EXE=$(cd "$2" && pwd)
rm -rf "$EXE/Auser"
cp -r "$SRC/." "$EXE/"
find "$EXE/Auser" -type f -exec sed -i "s|{EXE}|$EXE|g; s|{REPO}|$REPO|g" {} +
echo "installed $1 in $EXE"
