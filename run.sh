#!/usr/bin/env bash
# Starts one program of the product from a run folder (./run) that holds its shipped files.
#   ./run.sh LoadDBExec <data file>
set -eu
here=$(cd "$(dirname "$0")" && pwd)
run="$here/run"
bin=bin/Debug/net48
[ -f "$here/002_LoadDBExec/$bin/LoadDBExec" ] || dotnet build "$here/RENVILOR.sln" >/dev/null
mkdir -p "$run"
cp -p "$here/002_LoadDBExec/$bin/"LoadDBExec* "$here/002_LoadDBExec/$bin/"*.dll "$run/"
cd "$run"
case "${1:-}" in
  LoadDBExec) shift; exec mono LoadDBExec.exe "$@" ;;
  *) echo "usage: $0 LoadDBExec <data file>" >&2; exit 2 ;;
esac
